using UnityEngine;
using UnityEngine.Networking;
using System;

namespace Obfuscator.Attribute
{
    /// <summary>
    /// Marker only; it carries no data and can go on classes alone.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DoNotObfuscateClassAttribute : System.Attribute
    { }
}

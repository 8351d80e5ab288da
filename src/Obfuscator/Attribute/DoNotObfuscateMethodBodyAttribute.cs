using UnityEngine;
using UnityEngine.Networking;
using System;

namespace Obfuscator.Attribute
{
    /// <summary>
    /// Marker only; it can go on both classes and methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class DoNotObfuscateMethodBodyAttribute : System.Attribute
    { }
}

using UnityEngine;
using UnityEngine.Networking;
using System;

namespace Obfuscator.Attribute
{
    // "DoNotObfuscate"をSerializeable化して、指定した定義のみRenameから除外する
    [AttributeUsage(AttributeTargets.All)]
    public class DoNotRenameAttribute : System.Attribute
    { }
}

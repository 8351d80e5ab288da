// Stand-in for the Unity engine: the old networking (UNet) names the scripts use, and the PlayerLoop namespace.
namespace UnityEngine.Networking
{
    // No network here: a Command method called directly simply runs on this machine.
    public class NetworkBehaviour : MonoBehaviour { }

    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class CommandAttribute : System.Attribute { }
}

namespace UnityEngine.PlayerLoop
{
    // One of Unity's player loop phase markers; only here so the namespace exists.
    public struct Update { }
}

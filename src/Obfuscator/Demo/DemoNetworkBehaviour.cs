using UnityEngine;
using UnityEngine.Networking;

namespace Obfuscator.Demo
{
    // 難読化Demo用のネットワークアプリの動作でよく使うクラス
    public class DemoNetworkBehaviour : NetworkBehaviour
    {
        // NetworkBehaviourの親クラスがMonoBehaviourなので、MonoBehaviourのテストは確認しています。
        // NetworkBehaviour自体はImpMapの確認でClientRPC, ServerRPC, SyncVariableで確認しています。
        // NetworkBehaviourはMonoBehaviourと違ってNetworkProxyと依存関係が強いためか、
        // Obfuscatorのみでは正常動作しないのでかなり使用にはシビアになります。
        void Awake()
        {
            // Calls the command straight from Awake before the object is spawned on the network.
            Cmd_NetworkMethod();
            ServerMethod();
        }

        [Command]
        void Cmd_NetworkMethod()
        {

        }

        void ServerMethod()
        {
            
        }

        void ClientMethod()
        {
            
        }
    }
}

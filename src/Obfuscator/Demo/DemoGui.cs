using UnityEngine;

using Obfuscator.Attribute;

namespace Obfuscator.Demo
{
    // GUIでのRenameテスト用
    public class DemoGui : MonoBehaviour
    {

        /// <summary>
        /// ゲームスタート処理.
        /// </summary>
        [DoNotRename]
        public void GameStart_OnClick()
        {
            Debug.Log("Start GAME!");
            // The scene is loaded by name, so the scene must be in the build list under this exact
            // name.
            Application.LoadLevel("Demo_Gui_GameScene");
        }
        /// <summary>
        /// Same action without the attribute, for comparing a renamed method against one that keeps
        /// its name.
        /// </summary>
        public void GameStart_WithoutAttribute_OnClick()
        {
            Debug.Log("Start GAME without Attribute!");
            Application.LoadLevel("Demo_Gui_GameScene");
        }

        /// <summary>
        /// ゲーム終了処理.
        /// </summary>
        [DoNotRename]
        public void EndGame_OnClick()
        {
            Debug.Log("End GAME!");
            Application.Quit();
        }
        public void EndGame_WithoutAttribute_OnClick()
        {
            Debug.Log("End GAME without Attribute!");
            Application.Quit();
        }
    }
}

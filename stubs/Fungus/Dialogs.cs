// Stand-in for Fungus: the SayDialog, MenuDialog and Localization components.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fungus
{
    /// <summary>
    /// Active while talking. Writes the character into a child Text "NameText" and the story into a
    /// child Text "StoryText"; any Button under it (e.g. "ContinueButton") goes on, as does Continue().
    /// </summary>
    public class SayDialog : MonoBehaviour
    {
        internal bool waiting;
        bool hooked;

        public static SayDialog GetSayDialog() => DialogFinder.Find<SayDialog>();

        void Awake()
        {
            if (hooked) return;
            hooked = true;
            foreach (Button b in GetComponentsInChildren<Button>(true)) b.onClick.AddListener(Continue);
        }

        internal void Show(string character, string text)
        {
            gameObject.SetActive(true);
            Awake();
            SetText("NameText", character ?? "");
            SetText("StoryText", text);
            waiting = true;
        }

        /// <summary>The player goes on to the next command.</summary>
        public void Continue() => waiting = false;

        void SetText(string name, string value)
        {
            foreach (Text t in GetComponentsInChildren<Text>(true))
                if (t.name == name) t.text = value;
        }
    }

    /// <summary>The choice menu; this game never shows one, so it stays as the scene built it.</summary>
    public class MenuDialog : MonoBehaviour
    {
        public static MenuDialog GetMenuDialog() => DialogFinder.Find<MenuDialog>();
    }

    /// <summary>Picks the language whose texts the Say commands show.</summary>
    public class Localization : MonoBehaviour
    {
        string activeLanguage = "";

        public void SetActiveLanguage(string languageName) => activeLanguage = languageName ?? "";

        // The active scene's language ("" until set: the standard texts).
        internal static string Current
        {
            get
            {
                var l = (Localization)FindObjectOfType(typeof(Localization));
                return l != null ? l.activeLanguage : "";
            }
        }
    }

    static class DialogFinder
    {
        // An active dialog first, else an inactive one in the scene, else a new hidden one.
        internal static T Find<T>() where T : Component
        {
            var found = (T)Object.FindObjectOfType(typeof(T));
            if (found != null) return found;
            foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                found = root.GetComponentInChildren<T>(true);
                if (found != null) return found;
            }
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace GameToolkit.Localization
{
    /// <summary>
    /// Shows its asset's text for the current language on a Text, and again on each change.
    /// </summary>
    public class LocalizedTextBehaviour : MonoBehaviour
    {
        [SerializeField]
        private LocalizedText m_LocalizedAsset;

        [SerializeField]
        private Text m_Text;

        public LocalizedText LocalizedAsset
        {
            get => m_LocalizedAsset;
            set
            {
                m_LocalizedAsset = value;
                UpdateText();
            }
        }

        private void OnEnable()
        {
            Localization.Instance.LocaleChanged += OnLocaleChanged;
            UpdateText();
        }

        private void OnDisable()
        {
            Localization.Instance.LocaleChanged -= OnLocaleChanged;
        }

        private void OnLocaleChanged(object sender, LocaleChangedEventArgs e)
        {
            UpdateText();
        }

        private void UpdateText()
        {
            if (m_Text == null) m_Text = GetComponent<Text>();
            if (m_LocalizedAsset != null && m_Text != null)
            {
                m_Text.text = m_LocalizedAsset.GetLocaleValue(Localization.Instance.CurrentLanguage);
            }
        }
    }
}

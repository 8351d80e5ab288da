/*
 * Pairs a language from LocaleItemBase with a serialized value of type T. ObjectValue exposes the
 * same field untyped.
 */
using UnityEngine;

namespace GameToolkit.Localization
{
    public class LocaleItem<T> : LocaleItemBase
    {
        [SerializeField, Tooltip("Locale value.")]
        private T m_Value;

        public LocaleItem() {}

        public LocaleItem(SystemLanguage language, T value)
        {
            Language = language;
            Value = value;
        }

        public T Value
        {
            get => m_Value;
            set => m_Value = value;
        }

        public override object ObjectValue
        {
            get => m_Value;
            // The cast throws if the object passed in is not a T.
            set => Value = (T)value;
        }
    }
}

/*
 * Carries the language before a locale change and the language after it; both values can be set
 * only through the constructor.
 */
using System;
using UnityEngine;

namespace GameToolkit.Localization
{
    public class LocaleChangedEventArgs : EventArgs
    {
        public LocaleChangedEventArgs(SystemLanguage previousLanguage, SystemLanguage currentLanguage)
        {
            PreviousLanguage = previousLanguage;
            CurrentLanguage = currentLanguage;
        }

        public SystemLanguage PreviousLanguage { get; private set; }

        public SystemLanguage CurrentLanguage { get; private set; }
    }
}

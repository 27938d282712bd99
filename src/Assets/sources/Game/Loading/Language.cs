/*
 * Chooses one of two fixed string tables by language code and looks texts up by index. "en"
 * selects English and any other code Chinese; getText returns an empty string until setLanguage
 * has run.
 */
using System;

namespace Assets.sources.Game.Loading
{
    public static class Language
    {
        private static iLanguage instance;

        public static void setLanguage(string lang)
        {
            if (lang == "en")
            {
                instance = new enLanguage();
            }
            else
            {
                instance = new cnLanguage();
            }
        }

        public static string getText(int index)
        {
            if (instance != null)
            {
                return instance.getText(index);
            }
            return String.Empty;
        }
    }
}

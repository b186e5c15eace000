// Stand-in for the SmartLocalization library, which no registry serves: the texts of one language
// at a time, read from Resources/Localization/<code>.txt as key=value lines; it starts in en.
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class LanguageManager
    {
        public static readonly LanguageManager Instance = new LanguageManager();
        public event ChangeLanguageEventHandler OnChangeLanguage;
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        LanguageManager() { Load("en"); }

        public void ChangeLanguage(string languageCode)
        {
            Load(languageCode);
            if (OnChangeLanguage != null) OnChangeLanguage(this);
        }

        public string GetTextValue(string key)
        {
            string value;
            return texts.TryGetValue(key, out value) ? value : null;
        }

        void Load(string languageCode)
        {
            TextAsset file = Resources.Load<TextAsset>("Localization/" + languageCode);
            if (file == null)
            {
                Debug.LogError("No texts for language " + languageCode);
                return;
            }
            texts.Clear();
            foreach (string line in file.text.Split('\n'))
                if (line.Contains("=")) texts[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1).Trim();
        }
    }
}

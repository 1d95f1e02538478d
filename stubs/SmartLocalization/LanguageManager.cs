// Stands in for SmartLocalization's LanguageManager: the texts of one language at a time, read from
// the data files of src/Languages copied beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public class LanguageManager
    {
        static LanguageManager instance;

        Dictionary<string, string> texts = new Dictionary<string, string>();

        public static LanguageManager Instance => instance ??= new LanguageManager();

        public static bool HasInstance => instance != null;

        public event Action<LanguageManager> OnChangeLanguage;

        public void ChangeLanguage(string languageCode)
        {
            texts = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Languages", languageCode + ".txt"))
                .Select(line => line.Split('=', 2))
                .ToDictionary(pair => pair[0], pair => pair[1]);
            OnChangeLanguage?.Invoke(this);
        }

        public string GetTextValue(string key) => texts.GetValueOrDefault(key);
    }
}

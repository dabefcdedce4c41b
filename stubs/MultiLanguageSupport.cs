// Replacement written for this project: the framework's localisation, which is not to be had. It
// reads Content/Strings/<language>.txt (lines of id=text) of the current language, else English.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;

namespace RENNONEX.Core.Localization
{
    public static class MultiLanguageSupport
    {
        private static Dictionary<string, string> strings;

        public static string Language { get; private set; }

        public static string GetLocalizedString(string id)
        {
            if (strings == null)
                Load();
            string text;
            return strings.TryGetValue(id, out text) ? text : id;
        }

        /// <summary>
        /// The asset name of the current language's texture, for example Localized/en/name.
        /// </summary>
        public static string FormatLocalizedTexture(string folder, string name)
        {
            if (strings == null)
                Load();
            return folder + "Localized/" + Language + "/" + name;
        }

        private static void Load()
        {
            Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Content", "Strings", Language + ".txt")))
                Language = "en";
            Dictionary<string, string> result = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content/Strings/" + Language + ".txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                        result[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            strings = result;
        }
    }
}

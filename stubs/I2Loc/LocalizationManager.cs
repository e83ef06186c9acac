// Stand-in for the I2 Localization library (not available here): terms read from the
// Resources/I2Languages.csv text (header "Key,English,<language>..."), the current language
// (kept in PlayerPrefs), {[NAME]} parameters and re-localizing the Localize components.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Gives the values of {[NAME]} parameters; null for a name it does not know.
    /// </summary>
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public static class LocalizationManager
    {
        const string LanguageKey = "I2 Language";

        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        static List<string> _languages;
        static Dictionary<string, List<string>> _terms;

        /// <summary>
        /// English until another language is chosen; setting it re-localizes everything.
        /// </summary>
        public static string CurrentLanguage
        {
            get { return PlayerPrefs.GetString(LanguageKey, "English"); }
            set
            {
                PlayerPrefs.SetString(LanguageKey, value);
                LocalizeAll(true);
            }
        }

        public static void LocalizeAll(bool Force = false)
        {
            foreach (Localize localize in (Localize[])Object.FindObjectsOfType(typeof(Localize)))
                localize.OnLocalize();
        }

        /// <summary>
        /// The term's text in the current (or override) language, English when that language has
        /// none, null for an unknown term. The right-to-left options and the local root are unused:
        /// no right-to-left language is shipped.
        /// </summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            if (_terms == null)
                Load();
            if (Term == null || !_terms.TryGetValue(Term, out List<string> row))
                return null;
            int column = _languages.IndexOf(overrideLanguage ?? CurrentLanguage);
            string text = column > 0 && column < row.Count && row[column] != "" ? row[column] : row[1];
            return applyParameters ? Regex.Replace(text, @"\{\[(.*?)\]\}", m => Parameter(m.Groups[1].Value) ?? m.Value) : text;
        }

        static string Parameter(string name)
        {
            foreach (ILocalizationParamsManager manager in ParamManagers)
            {
                string value = manager.GetParameterValue(name);
                if (value != null)
                    return value;
            }
            return null;
        }

        /// <summary>
        /// Reads the CSV: comma separated, fields with commas, quotes or line breaks in quotes,
        /// a quote inside doubled.
        /// </summary>
        static void Load()
        {
            string csv = Resources.Load<TextAsset>("I2Languages").text;
            List<List<string>> rows = new List<List<string>> { new List<string>() };
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < csv.Length && csv[i + 1] == '"')
                        field.Append(csv[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',' || c == '\n')
                {
                    rows[rows.Count - 1].Add(field.ToString());
                    field.Clear();
                    if (c == '\n')
                        rows.Add(new List<string>());
                }
                else if (c != '\r')
                    field.Append(c);
            }
            rows[rows.Count - 1].Add(field.ToString());
            _languages = rows[0];
            _terms = new Dictionary<string, List<string>>();
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > 1)
                    _terms[rows[i][0]] = rows[i];
            }
        }
    }
}

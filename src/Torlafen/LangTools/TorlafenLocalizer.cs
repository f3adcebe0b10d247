using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Torlafen.LangTools
{
    /// <summary>
    /// Texts of the user interface by key, from the language files (*.lng) of one directory. A file
    /// holds one language:
    /// &lt;localizer&gt;&lt;language name="Polish" code="pl"&gt;&lt;module name="Messages"&gt;&lt;label id="Info"&gt;...
    /// The key of a label is "module.id" ("Messages.Info"); a label straight under language has
    /// its id as key. "\r\n" in a text stands for a line break. A key given twice in the file
    /// of the language loaded throws ArgumentException.
    /// </summary>
    public class TorlafenLocalizer
    {
        /// <summary>What the indexer does with a key the language does not hold.</summary>
        public enum OnErrorActions
        {
            /// <summary>Returns the key in brackets.</summary>
            ReturnKey,
            /// <summary>Throws KeyNotFoundException.</summary>
            Throw,
        }

        /// <summary>One language file: its language name and code.</summary>
        public class LocalizeFile
        {
            public string FileName { get; private set; }
            public string LangName { get; private set; }
            public string LangCode { get; private set; }

            public LocalizeFile(string fileName, string langName, string langCode)
            {
                FileName = fileName;
                LangName = langName;
                LangCode = langCode;
            }

            public override string ToString()
            {
                return LangName;
            }
        }

        private readonly List<LocalizeFile> mLangFiles = new List<LocalizeFile>();
        private Dictionary<string, string> mTexts = new Dictionary<string, string>();
        private LocalizeFile mCurrent;

        public OnErrorActions ActionOnEntryNotFound { get; set; }

        /// <summary>
        /// Reads the names of all language files in langDir and loads the given language. Throws
        /// when the directory holds no file of that language.
        /// </summary>
        public TorlafenLocalizer(string langDir, string language)
        {
            ActionOnEntryNotFound = OnErrorActions.ReturnKey;
            foreach (string file in Directory.GetFiles(langDir, "*.lng"))
            {
                XmlNode lang = ReadLanguageNode(file);
                if (lang == null)
                    continue;
                mLangFiles.Add(new LocalizeFile(file, Attr(lang, "name"), Attr(lang, "code")));
            }
            Language = language;
        }

        public IEnumerable<LocalizeFile> LangFiles
        {
            get { return mLangFiles; }
        }

        /// <summary>Name of the language loaded; setting it loads that language's file.</summary>
        public string Language
        {
            get { return mCurrent != null ? mCurrent.LangName : null; }
            set
            {
                LocalizeFile file = mLangFiles.Find(f => String.Equals(f.LangName, value, StringComparison.OrdinalIgnoreCase));
                if (file == null)
                    throw new FileNotFoundException("No language file for language " + value);
                mTexts = Load(file.FileName);
                mCurrent = file;
            }
        }

        /// <summary>Short code of the language loaded ("pl").</summary>
        public string LangCode
        {
            get { return mCurrent != null ? mCurrent.LangCode : null; }
        }

        public string this[string key]
        {
            get
            {
                string text;
                if (mTexts.TryGetValue(key, out text))
                    return text;
                if (ActionOnEntryNotFound == OnErrorActions.Throw)
                    throw new KeyNotFoundException("Language entry not found: " + key);
                return "[" + key + "]";
            }
        }

        private static string Attr(XmlNode node, string name)
        {
            XmlAttribute attr = node.Attributes[name];
            return attr != null ? attr.Value : "";
        }

        private static XmlNode ReadLanguageNode(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.SelectSingleNode("/localizer/language");
        }

        private static Dictionary<string, string> Load(string file)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            XmlNode lang = ReadLanguageNode(file);
            foreach (XmlNode node in lang.ChildNodes)
            {
                if (node.Name == "module")
                {
                    string module = Attr(node, "name");
                    foreach (XmlNode label in node.SelectNodes("label"))
                        texts.Add(module + "." + Attr(label, "id"), Text(label));
                }
                else if (node.Name == "label")
                {
                    texts.Add(Attr(node, "id"), Text(node));
                }
            }
            return texts;
        }

        private static string Text(XmlNode label)
        {
            return label.InnerText.Replace("\\r\\n", "\r\n");
        }
    }
}

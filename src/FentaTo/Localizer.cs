/*
 * Loads UI label texts for several languages from XML files and serves the active language's texts
 * through one shared instance. Initialize reads every file into per-language dictionaries and
 * picks a starting language. ChangeLanguage switches the active dictionary and notifies
 * subscribers, and the indexer looks labels up in it. All state is static, so every user of LC
 * sees the same language, and lookups return null until a language is active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using FentaTo.Log;

namespace FentaTo
{
    public class Localizer
    {
        #region Delegates
        public delegate void LanguageChangeDelegate();
        #endregion
        #region Static members
        /// <summary>
        /// Language names in the order they are first met across the files, without repeats.
        /// </summary>
        private static List<string>    LangsList = new List<string>();
        /// <summary>
        /// Per-language label tables keyed by language name. A language spread over several files
        /// shares one table through GetLabels.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> Labels    = new Dictionary<string, Dictionary<string, string>>(); 
        /// <summary>
        /// Table of the active language. It stays null until Initialize or ChangeLanguage sets it.
        /// </summary>
        private static Dictionary<string, string> CurrLabels    = null;
        private static Localizer _LC = new Localizer();
        #endregion
        #region Public properties
        public static IEnumerable<string> Languages { get { return LangsList; } }
        public static string CurrentLanguage { get; private set; }
        #endregion

        #region Constructors
        protected Localizer()
        {
        }
        #endregion
        #region Public Singleton
        public static Localizer LC
        {
            get
            {
                return _LC;
            }
        }
        /// <summary>
        /// Returns null before any language is active. A missing label returns its id in brackets,
        /// e.g. "[Save]" for "Save", so gaps show on screen instead of failing.
        /// </summary>
        public string this[ string varName ]
        {
            get
            {
                if (CurrLabels == null)
                {
                    return null;
                }

                string result = null;
                if (!CurrLabels.TryGetValue(varName, out result))
                {
                    return "["+ varName +"]";
                }
                return result;
            }
        }
        #endregion

        /// <summary>
        /// Each *.lng file needs a localizer root holding language elements (name attribute), which
        /// hold module elements (name), which hold label elements (id) whose inner text is the
        /// label. With withModules true, label "Ok" in module "Main" is stored as "Main.Ok";
        /// otherwise it is stored as "Ok". Any exception, such as from a malformed file, is logged
        /// and returns false, and whatever was already loaded stays in place.
        /// </summary>
        public static bool Initialize(string langDir, bool withModules)
        {
            try
            {
                int duplicates = 0;
                LangsList.Clear();
                Labels.Clear();

                string[] files = Directory.GetFiles(langDir, "*.lng");
                if (files.Length == 0)
                {
                    Logs.Log(Logs.LogLevel.Error, "No language files in path {0}", langDir);
                    return false;
                }

                for (int i = 0; i < files.Length; i++)
                {
                    XmlDocument doc = new XmlDocument();

                    doc.Load(files[i]);
                    XmlHelper netXml = new XmlHelper(doc);

                    XmlNode nroot = netXml.SelectSingleNode("localizer");
                    if (nroot == null)
                    {
                        throw new IOException("Invalid localizer file format: \"" + files[i] + "\""+ ". Root node must be 'localizer'.");
                    }
                    // Node is moved down to each element before the next SelectNodes, so each
                    // selection runs relative to the element just entered.
                    netXml.Node = nroot;

                    foreach (XmlNode language in netXml.SelectNodes("language"))
                    {
                        netXml.Node = language;
                        string name = netXml.GetAttrValue("", "name");
                        if (!string.IsNullOrEmpty(name))
                        {
                            if (!LangsList.Contains(name))
                            {
                                LangsList.Add(name);
                            }

                            var labels = GetLabels(name);
                            // The first language met becomes current. A language named English, in
                            // any letter case, overrides it whenever it is met.
                            if (CurrentLanguage == null || name.Equals("English", StringComparison.CurrentCultureIgnoreCase))
                            {
                                CurrentLanguage = name;
                                CurrLabels = labels;
                            }

                            foreach (XmlNode module in netXml.SelectNodes("module"))
                            {
                                netXml.Node = module;
                                string modName = netXml.GetAttrValue("", "name");

                                if (!string.IsNullOrEmpty(modName))
                                {
                                    foreach (XmlNode label in netXml.SelectNodes("label"))
                                    {
                                        netXml.Node = label;
                                        string labelname = netXml.GetAttrValue("", "id");

                                        if (labelname != null)
                                        {
                                            // Turns the four-character sequence
                                            // backslash-r-backslash-n written in the file into a
                                            // real line break.
                                            string text = label.InnerText.Replace("\\r\\n", "\r\n");
                                            string fullname = withModules ? string.Format("{0}.{1}", modName, labelname) : labelname;
                                            // On a duplicate key the first text loaded wins. The
                                            // later one is only counted for the warning below.
                                            if (!labels.ContainsKey(fullname))
                                            {
                                                labels.Add(fullname, text);
                                            }
                                            else
                                            {
                                                duplicates++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (duplicates > 0)
                {
                    Logs.Log(Logs.LogLevel.Warning, "Language library found a few duplicated labels: {0}", duplicates);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            return true;
        }
        private static Dictionary<string, string> GetLabels(string langName)
        {
            Dictionary<string, string> labels = null;
            if (!Labels.TryGetValue(langName, out labels))
            {
                labels = new Dictionary<string, string>();
                Labels.Add(langName, labels);
            }
            return labels;
        }
        /// <summary>
        /// The name must match a loaded language exactly, because the dictionary's key comparison
        /// is case-sensitive. On success, LanguageChangeEvent subscribers are raised after the
        /// switch.
        /// </summary>
        public static bool ChangeLanguage(string langName)
        {
            Dictionary<string, string> langLabels = null;
            if (!Labels.TryGetValue(langName, out langLabels))
            {
                Logs.Log(Logs.LogLevel.Error, "Language {0} not found", langName);
                return false;
            }

            Logs.Log(Logs.LogLevel.Information, "Language was changed to {0}", langName);

            CurrentLanguage = langName;
            CurrLabels = langLabels;
            RaiseEvent();
            return true;
        }
        #region LanguageChangeEvent
        /// <summary>
        /// Handlers are kept in this WeakEvent object instead of a plain delegate field, and the
        /// event accessors forward to it.
        /// </summary>
        private static WeakEvent<LanguageChangeDelegate> mLangChangeEvent = new WeakEvent<LanguageChangeDelegate>();

        public static event LanguageChangeDelegate LanguageChangeEvent
        {
            add
            {
                mLangChangeEvent.AddHandler(value);
            }
            remove
            {
                mLangChangeEvent.RemoveHandler(value);
            }
        }
        private static void RaiseEvent()
        {
            mLangChangeEvent.Raise();
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;

namespace Torlafen.Utils
{
    /// <summary>
    /// Program arguments: "name=value" pairs (lic=License.alk, cfg=Galtavan.cfg, form=...) and
    /// bare mode words (naruto, hideconfig...). Names are matched without regard to case.
    /// </summary>
    public class Arguments
    {
        private readonly string[] mArgs;
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> mModes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public Arguments(string[] args)
        {
            mArgs = args ?? new string[0];
            foreach (string arg in mArgs)
            {
                if (String.IsNullOrEmpty(arg))
                    continue;
                int eq = arg.IndexOf('=');
                if (eq > 0)
                    mValues[arg.Substring(0, eq).Trim()] = arg.Substring(eq + 1).Trim();
                else
                    mModes.Add(arg.Trim());
            }
        }

        /// <summary>
        /// The value given as name=value; "" for a bare mode word of that name; null when absent.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string value;
                if (mValues.TryGetValue(name, out value))
                    return value;
                return mModes.Contains(name) ? "" : null;
            }
        }

        /// <summary>True when the bare word mode was given.</summary>
        public bool IsInMode(string mode)
        {
            return mModes.Contains(mode);
        }

        /// <summary>The arguments as the program got them (passed on when it restarts itself).</summary>
        public string[] ArgumentsValues
        {
            get { return mArgs; }
        }
    }
}

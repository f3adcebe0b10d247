/*
 * Turns a command-line array into a map from option ids to values. An id is any argument whose
 * first character matches the one given at construction, and the non-id argument after it becomes
 * its value. Parse fills the map, and Exists, GetValue, the indexer and ArgumentsDefined then read
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FentaTo
{
    public class ArgumentsParser
    {
        #region Variables
        private char ArgumentIdFirstChar;
        #endregion
        #region Properties
        public int ArgumentsCount
        {
            get
            {
                return ArgumentValues.Count;
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Filled only by Parse. Ids without a value map to an empty string, so Exists can tell a
        /// bare flag apart from an absent one.
        /// </summary>
        private Dictionary <string, string> ArgumentValues = new Dictionary <string, string>();
        #endregion
        #region Public
        public ArgumentsParser(char idFirstChar)
        {
            ArgumentIdFirstChar = idFirstChar;
        }
        /// <summary>
        /// With '-' as the id char, {"-a","1","-b","-c","x"} yields a=1, b="" and c=x. If an id
        /// repeats in args, or appears again on a second Parse call, Dictionary.Add throws.
        /// </summary>
        public void Parse( string[] args )
        {
            string id = null;
            
            foreach (string value in args)
            {
                if (IsArgumentId(value))
                {
                    if (!String.IsNullOrEmpty(id))
                    {
                        ArgumentValues.Add(id, String.Empty);
                    }
                    id = value;
                }
                else
                {
                    // A value with no pending id is rejected, for example a first argument that
                    // lacks the id char or a second value in a row.
                    if (String.IsNullOrEmpty(id))
                    {
                        throw new Exception("Incorect program arguments list");
                    }
                    ArgumentValues.Add(id, value);
                    id = null;
                }
            }

            if (!String.IsNullOrEmpty(id))
            {
                ArgumentValues.Add(id, String.Empty);
            }
        }
        /// <summary>
        /// An empty string argument makes the [0] index throw IndexOutOfRangeException.
        /// </summary>
        private bool IsArgumentId( string argument )
        {
            return argument[0] == ArgumentIdFirstChar;
        }

        public bool Exists( string argId )
        {
            return ArgumentValues.ContainsKey( argId );
        }

        public string this[ string argId ]
        {
            get
            {
                return GetValue( argId );
            }
        }
        
        /// <summary>
        /// Throws KeyNotFoundException for an id that Parse never saw. Use the two-argument
        /// overload or Exists to avoid that.
        /// </summary>
        public string GetValue( string argId )
        {
            return ArgumentValues[argId];
        }
        public string GetValue(string argId, string defaultValue)
        {
            if (ArgumentValues.ContainsKey(argId))
            {
                return ArgumentValues[argId];
            }
            return defaultValue;
        }

        public bool ArgumentsDefined(string[] arguments)
        {
            return arguments.All(x => Exists(x));
        }
        #endregion
    }
}

/*
 * Pairs a tree object with its depth and turns a list of such pairs into semicolon-separated text,
 * one line per object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Torlafen.CommonComp.TreeControls
{
    public class TreeObjectLevel
    {
        public int Level { get; private set; }
        public ITreeObject Object { get; private set; }

        public TreeObjectLevel(ITreeObject obj, int level)
        {
            Object = obj;
            Level = level;
        }

        public static string BuildCSV(IEnumerable<TreeObjectLevel> objectsLevels)
        {
            // An empty list throws here, since Min on an empty sequence of int raises
            // InvalidOperationException.
            var minLevel = objectsLevels.Min(x => x.Level);
            var maxLevel = objectsLevels.Max(x => x.Level);

            var output = new StringBuilder();
            var outputLine = new StringBuilder();
            foreach (var item in objectsLevels)
            {
                outputLine.Length = 0;
                // Each level from min to max adds one field: the name at the object's own level
                // and ";" at the others. With levels 0 to 2, an object at level 1 yields ";Name;".
                for (var level = minLevel; level <= maxLevel; level++)
                {
                    if (item.Level == level)
                        outputLine.Append(item.Object.DisplayName);
                    else
                        outputLine.Append(";");
                }
                outputLine.AppendLine();

                output.Append(outputLine.ToString());
            }

            return output.ToString();
        }
    }
}

/*
 * Stores one value per integer priority and resolves to the value under the highest key present.
 * Setting replaces any value already at that key, removing an absent key does nothing, and reading
 * with no values at all throws ValueByPriorityEmptyException.
 */
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Kernel
{
    internal class ValueByPriority<T>
    {
        protected Dictionary<int, T> Values = new Dictionary<int,T>();

        public ValueByPriority()
        {
        }

        public void SetValue(int priority, T value)
        {
            Values[priority] = value;
        }

        public void RemoveValue(int priority)
        {
            if(Values.ContainsKey(priority))
                Values.Remove(priority);
        }

        public T GetValue()
        {
            if (Values.Count > 0)
            {
                // For keys 0 and 5 the maximum is 5, so the value set at priority 5 wins. This
                // scans all keys on each call.
                int max = Values.Max(x => x.Key);
                return Values[max];
            }

            throw new ValueByPriorityEmptyException();
        }
    }
}

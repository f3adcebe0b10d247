/*
 * Keeps a process-wide registry of observers keyed by ID and renders their state as JSON text.
 * Every read or write of the dictionary happens inside lock(Locker), so registration and state
 * dumps can run from several threads. Add stores an observer, CreateListWithObserver registers a
 * new ListObserver and hands back its List, and GetObserversState or GetObserverState(id) turn
 * registered observers into JSON objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FentaTo.Log;
using static FentaTo.Log.Logs;

namespace FentaTo.Observer
{
    public class ObserverManager
    {
        private static object Locker= new object();
        private static Dictionary<int, IObserver> Observers = new Dictionary<int, IObserver>();

        internal static void Add(IObserver observer)
        {
            lock(Locker)
            {
                // A duplicate ID replaces the earlier observer, so the last one registered wins.
                if(Observers.ContainsKey(observer.ID))
                {
                    Observers[observer.ID] = observer;
                } else
                {
                    Observers.Add(observer.ID, observer);
                }
            }
        }

        /// <summary>
        /// Concur list creation
        /// </summary>
        public static List<T> CreateListWithObserver<T>(int id, string name, int owner)
        {
            var observer = new ListObserver<T>(id, name, owner);
            Add(observer);

            return observer.List;
        }

        public static void AddObjectObserver(object obj, int id, string name, int owner)
        {
            new ObjectObserver(id, name, owner)
            {
                Value =  obj
            };
        }

        public static string GetObserversState()
        {
            var result = new StringBuilder();
            // With no observers the result is {"observators":[]}; with two it is
            // {"observators":[{...},{...}]}, the counter i putting a comma before every entry but
            // the first.
            result.Append("{\"observators\":[");
            lock (Locker)
            {
                int i = 0;
                foreach (var observer in Observers.Values)
                {
                    if (i > 0) result.Append(",");
                    result.Append(GetObserverState(observer));
                    i++;
                }
                result.Append("]}");
            }
            return result.ToString();
        }

        public static string GetObserverState(int id)
        {
            lock(Locker)
            {
                // An unknown id returns null rather than an error object.
                if (Observers.TryGetValue(id, out IObserver observer))
                {
                    return GetObserverState(observer);
                }
                else return null;
            }
        }

        private static string GetObserverState(IObserver o)
        {
            try
            {
                var result = new StringBuilder();
                result.Append("{");
                result.AppendFormat("\"ID\":{0}", o.ID);
                result.AppendFormat(",\"Name\":\"{0}\"", o.Name);
                // Format "D" writes the enum as its number, not its name.
                result.AppendFormat(",\"Type\":{0}", o.Type.ToString("D"));
                result.AppendFormat(",\"Owner\":{0}", o.Owner.ToString());
                // Variable observers add Value from ToString, List observers add item count and
                // object type only if they implement IListObserver, and any other type gets just
                // the four base fields.
                switch (o.Type)
                {
                    case ObserverTypes.Variable:
                        result.AppendFormat(",\"Value\":\"{0}\"", o.ToString());
                        break;
                    case ObserverTypes.List:
                        var lo = o as IListObserver;
                        if (lo != null)
                        {
                            result.Append(",\"List\":{");
                            result.AppendFormat("\"ItemCount\":{0}", lo.ObjectCount);
                            result.AppendFormat(",\"ObjectType\":\"{0}\"", lo.TypeOfObject);
                            result.Append("}");
                        }
                        break;
                }
                result.Append("}");
                return result.ToString();
            }
            catch (Exception e)
            {
                Logs.Log(LogLevel.Error, e);
                // A failure in one observer is logged and becomes {"Error":"message"}, the doubled
                // braces being format escapes, so the surrounding array still builds.
                return string.Format("{{\"Error\":\"{0}\"}}", e.Message);
            }
        }
    }
}

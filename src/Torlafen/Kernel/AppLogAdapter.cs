using System.Collections.Generic;
using System.Linq;
using static FentaTo.Log.Logs;

namespace Torlafen.Kernel
{    
    /// <summary>
    /// Keeps only the last 50 messages, dropping the oldest first. Every access takes the lock, so
    /// writers and readers on different threads see a consistent list.
    /// </summary>
    public class AppLogAdapter
    {
        private const int mCount = 50;        

        private object mLocker = new object();
        List<string> mLst = new List<string>();

        /// <summary>
        /// Pobiera i zwraca ostatnie wiadomosci w postaci tablicy stringow
        /// </summary>
        public string[] MsgList
        {
            // Returns a copy, so callers can enumerate it while writes continue.
            get { lock (mLocker) { return mLst.ToArray(); } }
        }

        public AppLogAdapter()
        { }

        /// <summary>
        /// Metoda pozwala zapisac ostatnie wiadomosci w pamiesci aplikacji.
        /// Dzieki temu mozna dolaczyc te informacje podczas tworzenia raportu o bledzie
        /// </summary>
        /// <param name="message">Wiadomosc</param>
        public void WriteMessage(string message)
        {
            lock (mLocker)
            {
                mLst.Add(message);
                if (mLst.Count > mCount)
                    mLst.RemoveAt(0);
            }
        }
    }
}

using System;
using System.Threading;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Detects whether another copy of the client already holds the named mutex.
    /// </summary>
    public class SingleInstance
    {
        private bool firstInstance;

        //Member variable to hold the mutex reference
        Mutex mutex;

        //Accesor for the first instance of this application
        public bool FirstInstance
        {
            get
            {
                return firstInstance;
            }
        }

        //Constructor for SingleInstance
        public SingleInstance()
        {
            // Only the named mutex's existence matters; it is never acquired.
            try
            {
                //Try to open the existing mutex.
                mutex = Mutex.OpenExisting("Torlafen2009-NagatoInstance");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                //First instance of the application,
                //open the mutex
                firstInstance = true;
            }

            if (mutex == null)
            {
                mutex = new Mutex(false, "Torlafen2009-NagatoInstance");
                // The mutex is also held in a field, so it lives as long as this object does.
                GC.KeepAlive(mutex);
            }
        }
    }
}

/*
 * Permission checks exposed as a lazy singleton that delegates each single check to
 * BradeZaApiConnector.Instance. The array overloads require every item, and the Try overloads turn
 * any exception into false.
 */
using System.Linq;
using WebApiLibrary.Common;

namespace WebApiLibrary.Permissions
{
    public sealed class BradeZaPermissions : IBradeZaPermissions
    {
        private static object Lock = new object();
        private IBradeZaApiConnector ApiConnector;
        static BradeZaPermissions()
        {
        }

        private BradeZaPermissions()
        {
        }

        private static bool isInitialized = false;

        private static readonly BradeZaPermissions instance = new BradeZaPermissions();

        public static IBradeZaPermissions Instance
        {
            get
            {
                // The flag is read without the lock; Initialize checks it again under the lock, so
                // the connector is assigned once.
                if (!isInitialized)
                    instance.Initialize();
                return instance;
            }
        }

        private void Initialize()
        {
            lock (Lock)
            {
                if (isInitialized)
                    return;

                ApiConnector = BradeZaApiConnector.Instance;
                isInitialized = true;
            }
        }

        public bool IsPermitted(ClientPermission permission)
        {
            return ApiConnector.IsPermitted(permission);
        }

        /// <summary>
        /// All returns true for an empty list, so calling it with no arguments yields true.
        /// </summary>
        public bool IsPermitted(params ClientPermission[] list)
        {
            return list.All(p => IsPermitted(p));
        }

        /// <summary>
        /// Any exception from the check gives false, so a failed check cannot be told apart from a
        /// denied permission.
        /// </summary>
        public bool TryIsPermitted(ClientPermission permission)
        {
            try
            {
                return IsPermitted(permission);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// One exception anywhere in the list makes the whole result false.
        /// </summary>
        public bool TryIsPermitted(params ClientPermission[] list)
        {
            try
            {
                return IsPermitted(list);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool IsPermitted(UserPermission permission)
        {
            return ApiConnector.IsPermitted(permission);
        }

        public bool IsPermitted(params UserPermission[] list)
        {
            return list.All(p => IsPermitted(p));
        }

        public bool TryIsPermitted(UserPermission permission)
        {
            try
            {
                return IsPermitted(permission);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public bool TryIsPermitted(params UserPermission[] list)
        {
            try
            {
                return IsPermitted(list);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public string LogClientPermissions()
        {
            return ApiConnector.LogClientPermissions();
        }
    }
}

/*
 * Declares three exception types, each derived from ApplicationException, so callers can catch
 * each case separately. Each type adds no state and offers the three usual constructors, which
 * pass straight to the base class.
 */
using System;

namespace FentaTo
{
    public class CacheNotExistException : ApplicationException
    {
        public CacheNotExistException() 
        {
        }

        public CacheNotExistException(string message) : base(message)
        {
        }

        /// <summary>
        /// The base constructor keeps innerExp as InnerException, so the underlying failure stays
        /// attached.
        /// </summary>
        public CacheNotExistException(string message, Exception innerExp) : base(message, innerExp)
        {
        }
    }

    /// <summary>
    /// Separate from CacheNotExistException, so a catch for one does not catch the other.
    /// </summary>
    public class CacheInitException : ApplicationException
    {
        public CacheInitException()
        {
        }

        public CacheInitException(string message)
            : base(message)
        {
        }

        public CacheInitException(string message, Exception innerExp)
            : base(message, innerExp)
        {
        }
    }

    /// <summary>
    /// Separate from the other two types, so a catch for one does not catch the others.
    /// </summary>
    public class CacheRefreshException : ApplicationException
    {
        public CacheRefreshException()
        {
        }

        public CacheRefreshException(string message)
            : base(message)
        {
        }

        public CacheRefreshException(string message, Exception innerExp)
            : base(message, innerExp)
        {
        }
    }
}

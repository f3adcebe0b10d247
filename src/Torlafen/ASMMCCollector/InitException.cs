/*
 * Exception for objects that are not configured correctly, with a default message and the usual
 * message and inner-exception constructors.
 */
using System;

namespace Torlafen.ASMMCCollector
{
	class InitException : Exception
	{
		public InitException()
			: base("Object is not configured correctly.")
		{
		}

		public InitException(string message)
			: base(message)
		{
		}

		public InitException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

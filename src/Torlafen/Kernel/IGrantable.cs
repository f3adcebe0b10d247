namespace Torlafen.Kernel
{
	/// <summary>
	/// Interface for Gant Configuration
	/// </summary>
	public interface IGrantable
	{
        /// <summary>
        /// Vraci typ membership entity ze kterého se získávaji práva.
        /// </summary>
        EGrantObjType ObjectType { get; }
        /// <summary>
        /// Vraci Membership.Id
        /// entity ze kterého se získávaji práva.
        /// </summary>
        ushort IdObject { get; }
        /// <summary>
        /// Jednoznacne jmeno které který má asociovano právo.
        /// </summary>
        string UniqName { get; }
	}
}

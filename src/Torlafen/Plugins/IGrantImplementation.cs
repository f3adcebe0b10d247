using Torlafen.DataTypes;

namespace Torlafen.Plugins
{
	/// <summary>
	/// Interface pro implementaci prav v rozhrani
	/// </summary>
	public interface IGrantImplementation
	{
		/// <summary>
		/// specifikace uziv. role, ke ktere se najdou prava
		/// </summary>
		/// <param name="level">uziv. urov</param>		
		bool SetGrants(EUserRightLevel level);
	}
}

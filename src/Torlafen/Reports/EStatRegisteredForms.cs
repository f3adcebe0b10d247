/*
 * Gives four statistical report forms ushort codes from 9701 to 9704.
 */
namespace Torlafen.Reports {
	public enum EStatRegisteredForms : ushort {
		RURA_U = 9701,
		RURA_R = 9702,
		RURASZ_U = 9703,
		RURASZ_UR = 9704
	}
}

/*
 * Callback passing the sender and whether shifts are to be used.
 */
namespace Torlafen.Reports {
	public delegate void UseShiftsDelegate(object sender
													, bool useShifts);
}

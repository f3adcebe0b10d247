/*
 * Callback signature passing the sender and two flags, twenty and vehicles.
 */
namespace Torlafen.Reports {
	public delegate void RepCfgChangedDelegate(object sender
													, bool twenty
													, bool vehicles);
}

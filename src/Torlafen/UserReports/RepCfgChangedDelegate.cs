/*
 * Callback signature that passes the sender and a percentage flag and returns nothing.
 */
namespace Torlafen.UserReports
{
    public delegate void RepCfgChangedDelegate(object sender, bool percentage);
}

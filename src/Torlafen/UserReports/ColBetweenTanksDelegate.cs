/*
 * Declares a callback that takes one flag, calcBTCols, and returns nothing.
 */
namespace Torlafen.UserReports
{
    public delegate void ColBetweenTanksDelegate(bool calcBTCols);
}

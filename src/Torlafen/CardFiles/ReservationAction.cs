/*
 * Reservation actions numbered 1 to 3, so the default value 0 matches none.
 */
namespace Torlafen.CardFiles
{
    public enum ReservationAction
    {
        Added = 1,
        Accepted = 2,
        Removed = 3
    }
}

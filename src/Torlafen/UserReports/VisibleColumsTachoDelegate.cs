/*
 * Callback signature that takes a single visibility flag and returns nothing.
 */
namespace Torlafen.UserReports
{
    public delegate void VisibleColumsTachoDelegate(bool isVisible);
}

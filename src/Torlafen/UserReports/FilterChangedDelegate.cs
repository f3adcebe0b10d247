/*
 * Callback signature that passes the sender object and a text value and returns nothing.
 */
namespace Torlafen.UserReports
{
    public delegate void FilterChangedDelegate(object sender, string txt);
}

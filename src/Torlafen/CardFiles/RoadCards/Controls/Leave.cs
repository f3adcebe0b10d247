/*
 * Delegate signature named Leave, taking a sender and CellValueEventArgs.
 */
namespace Torlafen.CardFiles.RoadCards.Controls
{
    public delegate void Leave(object sender, CellValueEventArgs e);
}

using System;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    /// <summary>
    /// Arguments of Leave: the value of the cell whose edit was left.
    /// </summary>
    public class CellValueEventArgs : EventArgs
    {
        public object Value { get; private set; }

        public CellValueEventArgs(object value)
        {
            Value = value;
        }
    }
}

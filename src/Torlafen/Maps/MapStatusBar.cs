using System.Windows.Forms;

namespace Torlafen.Maps
{
    /// <summary>
    /// Status line under a map: cursor longitude and latitude, the map generation time, a status
    /// text and the progress of the map being generated.
    /// </summary>
    public class MapStatusBar : StatusStrip
    {
        public ToolStripStatusLabel LabelLon = new ToolStripStatusLabel();
        public ToolStripStatusLabel LabelLat = new ToolStripStatusLabel();
        public ToolStripStatusLabel LabelTime = new ToolStripStatusLabel();
        public ToolStripStatusLabel LabelStatus = new ToolStripStatusLabel();
        public ToolStripProgressBar ProgressBar = new ToolStripProgressBar();

        public MapStatusBar()
        {
            LabelLon.AutoSize = false;
            LabelLon.Width = 110;
            LabelLat.AutoSize = false;
            LabelLat.Width = 110;
            LabelTime.AutoSize = false;
            LabelTime.Width = 90;
            LabelStatus.Spring = true;
            LabelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;
            Items.AddRange(new ToolStripItem[] { LabelLon, LabelLat, LabelTime, LabelStatus, ProgressBar });
        }
    }
}

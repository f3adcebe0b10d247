using System;
using System.Drawing;
using Torlafen.CardFiles;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Pictures of the ECO_CUP report: the workers' photos and the small rating bars of the five
    /// driving criteria (ratings 0-100).
    /// </summary>
    public class EcoCupTools
    {
        private const int ChartWidth = 100;
        private const int ChartHeight = 12;

        /// <summary>
        /// The worker's photo (or the default picture made from the name) for the place the worker
        /// holds in the ranking.
        /// </summary>
        public Bitmap GetWorkerPhoto(int idWorker, int place)
        {
            return BasePersonalRead.GetImagePersonPhoto(idWorker);
        }

        /// <summary>
        /// The photo of a leader; null when nobody holds the place (idWorker -1).
        /// </summary>
        public Bitmap GetBestWorker(int idWorker, LeaderPlace place)
        {
            if (idWorker < 0)
                return null;
            return GetWorkerPhoto(idWorker, (int)place);
        }

        /// <summary>
        /// A bar as long as the rating (a missing rating draws an empty bar): green from 80, yellow
        /// from 50, red below.
        /// </summary>
        public Bitmap GetMiniChart(double? rating)
        {
            Bitmap bmp = new Bitmap(ChartWidth, ChartHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                double value = rating.HasValue ? Math.Max(0, Math.Min(100, rating.Value)) : 0;
                int width = (int)Math.Round(value * (ChartWidth - 1) / 100);
                Color color = value >= 80 ? Color.ForestGreen : (value >= 50 ? Color.Gold : Color.Firebrick);
                using (Brush brush = new SolidBrush(color))
                    g.FillRectangle(brush, 0, 0, width, ChartHeight - 1);
                g.DrawRectangle(Pens.Gray, 0, 0, ChartWidth - 1, ChartHeight - 1);
            }
            return bmp;
        }
    }
}

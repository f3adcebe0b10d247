/*
 * Static helpers for console timing output, colour conversion and generation, and
 * kilometre-to-degree arithmetic. ColorScale is the shared speed palette: GetSpeedColor maps km/h
 * onto it and ColorScaleBar paints it, so changing it changes both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.MapControl
{
    public static class MyTools
    {
        public static void GetTimeStamp(DateTime start)
        {
            TimeSpan ts = DateTime.Now - start;
            // Prints minutes, seconds and milliseconds without padding or hours, e.g. 1:5:30 for
            // 65.03 s.
            Console.WriteLine(ts.Minutes.ToString() + ":" + ts.Seconds.ToString() + ":" + ts.Milliseconds.ToString());
        }

        public static void GetTimeStamp(string desc, DateTime start)
        {
            TimeSpan ts = DateTime.Now - start;
            Console.WriteLine(desc + " " + ts.Minutes.ToString() + ":" + ts.Seconds.ToString() + ":" + ts.Milliseconds.ToString());
        }

        public static Color GetRandomColor()
        {
            // Seeded from the current millisecond, so calls within the same millisecond return the
            // same colour.
            Random random = new Random(DateTime.Now.Millisecond);
            // The upper bound is exclusive, so each channel lies in 0–254.
            int rR = random.Next(0, 255);
            int rG = random.Next(0, 255);
            int rB = random.Next(0, 255);
            // Very light colours, with a channel sum above 500, get one randomly chosen channel
            // set to 0; Next(1,4) yields 1–3.
            if (rR+rG+rB>500)
            {
                int i = random.Next(1, 4);
                if (i == 1) rR = 0;
                if (i == 2) rG = 0;
                if (i == 3) rB = 0;
            }
            return Color.FromArgb(rR, rG, rB);
        }

        public static void ColorToHSV(Color color, out double hue, out double saturation, out double value)
        {
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            hue = color.GetHue();
            saturation = (max == 0) ? 0 : 1d - (1d * min / max);
            value = max / 255d;
        }
    
        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            // hi is the 60° hue sector and f the position within it. Example: hue 90, saturation
            // 1, value 1 gives hi 1, f 0.5, v 255, p 0 and q 128, so the colour is (128, 255, 0).
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value = value * 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);
        }

        public static double GetLonDiff(LonLat center, double km)
        {
            double deg2rad = 0.01745329251994329500;
            double centerLat = center.Latitude * deg2rad;
            // Same inversion as LonLat.GetHorizonLongidude: the cosine of the central angle for
            // km, then the longitude difference at this latitude, returned in degrees.
            double a = Math.Cos(Math.PI * km / 20015.4009600);
            double b = Math.Acos((-1.0 * Math.Sin(centerLat) * Math.Sin(centerLat) + a) / (Math.Cos(centerLat) * Math.Cos(centerLat)));
            double val = center.Longitude - b / deg2rad;

            return Math.Abs(center.Longitude - val);
        }

        public static double GetLatDiff(double km)
        {
            // Example: 111.196672 km gives 1°.
            return km / Def.KmPerDegree;
        }

        public static double GetAvgSpeed(PointInfo p1, PointInfo p2)
        {
            // Returns km/h, or -1 when either time is missing or both times are equal. Abs makes
            // the point order irrelevant; e.g. 111.196672 km over 2 h gives 55.598336.
            if (p1.EvtTime.HasValue && p2.EvtTime.HasValue)
            {
                TimeSpan ts = p2.EvtTime.Value - p1.EvtTime.Value;
                if (ts.TotalHours != 0)
                {
                    return LonLat.GetLen(p1, p2) / Math.Abs(ts.TotalHours);
                }
            }
            return -1;
        }

        public static Color GetSpeedColor(double speed)
        {
            // Negative speeds, including GetAvgSpeed's -1, are black; speeds above 100 are clamped
            // to the top of the scale.
            if (speed < 0)
                return Color.Black;
            else if (speed > 100)
                return ColorScale(1.0);
            else
                return ColorScale(speed / 100.0);
        }

        /// <remarks>
        /// Modified and original from:
        /// wiki.gis-lab.info/w/Color_scale#.D0.A6.D0.B2.D0.B5.D1.82.D0.BE.D0.B2.D0.B0.D1.8F_.D1.88.D0.BA.D0.B0.D0.BB.D0.B0_.D1.81_.D0.BA.D0.BE.D0.BD.D1.81.D1.82.D0.B0.D0.BD.D1.82.D0.BD.D1.8B.D0.BC_.D1.86.D0.B2.D0.B5.D1.82.D0.BE.D0.BC_.28.D0.B4.D0.BB.D0.B8.D0.BD.D1.8B_.D0.B2.D0.BE.D0.BB.D0.BD.29
        /// </remarks>
        public static Color ColorScale(double val)
        {
            double r = 0, g = 0, b = 0;

            // Hue runs from 0.75 at val 0 down through 0 and wraps round to 0.93 at val 1.
            // Examples: val 0 gives (128, 0, 255), val 0.5 gives (0, 255, 10), and val 1 gives
            // (255, 0, 107).
            double h = (1 - val * 0.82 + 0.75) % 1;

            int i = (int)(h * 6);
            double f = h * 6 - i;

            // Hue-to-RGB sector selection at full saturation and value, with f ramping the channel
            // that changes within the sector.
            switch (i % 6)
            {
                case 0:
                    r = 1; b = 0; g = f; break;
                case 1:
                    r = 1 - f; g = 1; b = 0; break;
                case 2:
                    r = 0; g = 1; b = f; break;
                case 3:
                    r = 0; g = 1 - f; b = 1; break;
                case 4:
                    r = f; g = 0; b = 1; break;
                case 5:
                    r = 1; g = 0; b = 1 - f; break;
            }
            // Adding 0.5 before truncating rounds each channel to the nearest integer.
            return Color.FromArgb((int)(r * 255 + 0.5), (int)(g * 255 + 0.5), (int)(b * 255 + 0.5));
        }
    }
}

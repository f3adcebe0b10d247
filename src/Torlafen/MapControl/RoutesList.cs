using System;
using System.Collections.Generic;
using System.Drawing;

namespace Torlafen.MapControl
{
    /// <summary>
    /// список рутов - с реализацией свойства добавления.
    /// </summary>
    public class RoutesList:List<Route>
    {
        private int mIndexColor = 0;
        private List<Color> mColors = new List<Color>() { Color.Brown, Color.Navy, Color.Green, Color.Red,Color.Black };
        private DateTime mActualDay = DateTime.MinValue;

        /// <summary>
        /// Реализует вставку в список.
        /// </summary>
        public new void Add(Route item)
        {
            int count = Count;
            // Numbers are 1-based positions: the third route added gets 3.
            item.NumberRoute = ++count;
            item.NumberColor = mColors[mIndexColor];
            //Начинается коллизия - маршруты на один и тот же диапазон дат должны иметь
            //разные цвет.
            DateTime? dd = item.GetStopRouteDate();
            // A route with no stop date keeps the current colour and does not change the tracked
            // day.
            if (dd != null)
            {
                // The colour advances whenever the day differs from the previous dated route's
                // day. The first dated route already differs from MinValue, so it takes Navy, not
                // Brown.
                if(mActualDay.Date != dd.Value.Date)
                {
                    item.NumberColor = GetNextColor();
                }
                mActualDay = dd.Value;
            }
            base.Add(item);
        }

        private Color GetNextColor()
        {
            mIndexColor++;
            // Wraps after five colours, so the sixth distinct day reuses Brown.
            if (mIndexColor >= mColors.Count)
            {
                mIndexColor = 0;
            }
            return mColors[mIndexColor];
        }
        
    }
}

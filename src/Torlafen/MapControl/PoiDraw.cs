/*
 * Keeps a checkable two-level copy of the POI category tree from AGS.PoiDS, filters each checked
 * subcategory's points to the current view, and draws them as icons inside a double outline.
 * AddToList rebuilds the visible lists and DrawPoints draws only what the last AddToList
 * collected, so DrawPOIPoints with poiReload false reuses the previous filtering. A top-level
 * category's MinZoom controls all of its subcategories, and only subcategories are ever drawn.
 */
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.POI;
using Torlafen.MapInterface;
using System.Drawing.Drawing2D;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Отвечаeт за работу с POI на карте
    /// </summary>
    public class PoiDraw
    {
        //Это список групп POI
        public List<POICheckCat> Categories = new List<POICheckCat>();

        /// <summary>
        /// The pixel size used to find the bottom-right corner of the view; it stays 2000 x 2000
        /// until DrawPOIPointsNewQuery copies the image size into it.
        /// </summary>
        private Size mSize=new Size(2000,2000);

        public PoiDraw()
        {
            // Without a POI source, Categories stays empty and nothing is ever drawn.
            if (AGS.PoiDS == null)return;
            Categories.Clear();
            foreach (POICategory cat in AGS.PoiDS.Categories)
            {
                POICheckCat pc = new POICheckCat(cat);
                // Only one level of subcategories is copied. Checked starts false, so nothing is
                // drawn until something sets it.
                if (cat.Categories != null && cat.Categories.Count > 0)
                {
                    foreach (POICategory subcat in cat.Categories)
                    {
                        POICheckCat pc2 = new POICheckCat(subcat);
                        pc.Categories.Add(pc2);
                    }
                }
                Categories.Add(pc);
            }
        }

        /// <summary>
        /// Дем точки.
        /// </summary>
        public void DrawPOIPoints(Graphics g, MapCoordTransform coords,bool poiReload)
        {
            if(poiReload)AddToList(g,coords);
            DrawPoints(g, coords);
        }

        /// <summary>
        /// Дем точки - вызывается при запросе картинки.
        /// </summary>
        public void DrawPOIPointsNewQuery(MapImageParams p, Graphics g, MapCoordTransform coords)
        {
            // The size is stored before the null check, so it is updated even when there is no POI
            // source.
            mSize = new Size((int) p.Size.Width, (int) p.Size.Height);
            if (AGS.PoiDS == null) return;
            AddToList(g, coords);
            DrawPoints(g, coords);
        }


        /// <summary>
        /// Отрисовывает точки.
        /// </summary>
        public void DrawPoints(Graphics g, MapCoordTransform coords)
        {
            foreach (POICheckCat cat in Categories)
            {
                if (coords.MidPoint.Zoom >= cat.Category.MinZoom)
                {
                    foreach (POICheckCat subcat in cat.Categories)
                    {
                        if (subcat.Checked)
                        {
                            foreach (POI.POI poii in subcat.POIList)
                            {
                                DrawOnePoi(subcat.Category.Icon, poii, g, coords);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Это список точек, которые на карте видно.
        /// </summary>
        public void AddToList(Graphics g,MapCoordTransform coords)
        {
            LonLat LeftTop = new LonLat();
            LonLat RightBottom = new LonLat();
            // Pixel (0,0) and pixel (mSize.Width, mSize.Height) give the geographic corners of the
            // view.
            coords.Pix2LL(0, 0, ref LeftTop);
            coords.Pix2LL(mSize.Width, mSize.Height, ref RightBottom);

            double ltLat = LeftTop.Latitude;
            double ltLon = LeftTop.Longitude;

            double bLat = RightBottom.Latitude;
            double bLon = RightBottom.Longitude;

            foreach (POICheckCat cat in Categories)
            {
                if (coords.MidPoint.Zoom >= cat.Category.MinZoom)
                {
                    foreach (POICheckCat subcat in cat.Categories)
                    {
                        // Every subcategory under a category shown at this zoom is cleared, so
                        // unchecked ones end up empty. Subcategories of a category below MinZoom
                        // keep their old lists, but DrawPoints skips them at that zoom.
                        subcat.POIList.Clear();
                        if (subcat.Checked)
                        {
                            subcat.POIList.Clear();
                            foreach (POI.POI poii in subcat.Category.POIList)
                            {
                                // A point is kept when bLat <= lat <= ltLat and ltLon <= lon <=
                                // bLon, with the edges included. This means latitude falls and
                                // longitude rises toward the bottom-right pixel.
                                if (ltLat >= poii.Latitude && bLat <= poii.Latitude
                                    && ltLon <= poii.Longitude && bLon >= poii.Longitude)
                                {
                                    subcat.POIList.Add(poii);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Рисует POI на заданном графическом объекте в соответствии с заданными координатами
        /// </summary>
        private void DrawOnePoi(Image img, POI.POI point, Graphics g, MapCoordTransform coords)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            LonLat poii = new LonLat(point.Longitude, point.Latitude);
            poii.SetPointXY(coords.LL2Pixel(poii));
            // The 15 x 15 icon is centred near the point, at (x - 8, y - 8). An 18 x 18 black
            // outline at -10 and a 16 x 16 white one at -9 surround it.
            g.DrawImage(img, poii.GetPointXY().X - 8, poii.GetPointXY().Y - 8, 15, 15);
            // Очерчиваем ббалун цветом
            Rectangle r = new Rectangle(poii.GetPointXY().X - 10, poii.GetPointXY().Y - 10, 18, 18);
            g.DrawRectangle(new Pen(Color.Black), r);
            r = new Rectangle(poii.GetPointXY().X - 9, poii.GetPointXY().Y - 9, 16, 16);
            g.DrawRectangle(new Pen(Color.White), r);
        }

    }

    /// <summary>
    /// Проверяем - что можно рисовать или нет.
    /// - Если нельзя, то не будем прогонять по списку.?
    /// </summary>
    public class POICheckCat
    {
        /// <summary>
        /// False by default; only checked subcategories are filtered and drawn.
        /// </summary>
        public bool Checked;
        //Это сама категория
        public POICategory Category;
        //Это список точек внутри.
        public List<POI.POI> POIList = new List<POI.POI>();
        //Список подкатегорий
        public List<POICheckCat> Categories = new List<POICheckCat>();

        public POICheckCat(POICategory cat)
        {
            Category = cat;
        }


    }
}

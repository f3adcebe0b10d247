namespace Torlafen.MapControl
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Torlafen.DataTypes;

    /// <summary>
    /// Kliknuta mapa.
    /// </summary>
    /// <param name="sender">Objekat koji je pozvao dogadjaj.</param>
    /// <param name="e">Parametar LonLat za dati poziv.</param>
    public delegate void DoubleClickDelegate(object sender, LonLatEventArgs e, ref bool allowDefAction);

    /// <summary>
    /// Kliknuta mapa.
    /// </summary>
    /// <param name="sender">Objekat koji je pozvao dogadjaj.</param>
    /// <param name="e">Parametar LonLat za dati poziv.</param>
    public delegate void LonLatDelegate(object sender, LonLatEventArgs e);

    public delegate void PrevNextDelegate(int idx, int count);

    /// <summary>
    /// Oznaceno polje za editovanje
    /// </summary>
    /// <param name="sender">Objekat koji je pozvao dogadjaj.</param>
    /// <param name="e">Tip kome je polje pripadalo</param>
    public delegate void EndEditModeDelegate(object sender, int e);

    /// <summary>
    /// Promena touch stanja.
    /// </summary>
    /// <param name="isStart">Touch start/stop</param>
    public delegate void StartStopDelegate(bool isStart);

    /// <summary>
    /// Dostupnost alternativne mape.
    /// </summary>
    public delegate void SetAlternativeMapOn(bool mapOn);

    /// <summary>
    /// Pomeranje kruga
    /// </summary>
    /// <param name="center">Nova lokacija centra</param>
    /// <param name="radius">Novi radijus</param>
    public delegate void CircleMoveDelegate(object sender, LonLat center, double radius);

    /// <summary>
    /// Pritisnuto dugme
    /// </summary>
    /// <param name="sender">Posiljalac</param>
    /// <param name="e">Key</param>
    public delegate void MapKeyDownDelegate(object sender, KeyEventArgs e);

    /// <summary>
    /// Progress rada.
    /// </summary>
    /// <param name="percent">Procenat procesa.</param>
    public delegate void ProgressGenerate(int percent);

    public enum CheckTreeMode
    {
        Checked,
        Unchecked,
        /// <summary>
        /// Value 2 is skipped, so Checked is 0, Unchecked is 1, Nothing is 3 and RefreshCnts
        /// follows as 4. Code that stores or casts these as integers depends on these numbers.
        /// </summary>
        Nothing = 3,
        RefreshCnts,
    }
    /// <summary>
    /// No member is 0, so default(MoveMode) and an uninitialized field match no named mode, not
    /// even Default, which is 6.
    /// </summary>
    public enum MoveMode
    {
        /// <summary>
        /// Nista se nije desilo
        /// </summary>
        Default = 6,
        /// <summary>
        /// Polygon se pomera ceo
        /// </summary>
        OnCenter = 1,
        /// <summary>
        /// Pomera se tacka
        /// </summary>
        OnPoint = 2,
        /// <summary>
        /// Pomera se ivica
        /// </summary>
        BetweenPts = 3,
        /// <summary>
        /// Brise se ivica
        /// </summary>
        DelMode = 4,
        /// <summary>
        /// Pomera se ili brise poslednja
        /// ili pripavlja nova i menja se
        /// na onPoint
        /// </summary>
        FirstLast = 5,
    }

    /// <summary>
    /// Each member is a separate bit, so flags combine with bitwise or; for example DescUp |
    /// RectBorder is 9.
    /// </summary>
    [Flags]
    public enum RendererFlags
    {
        /// <summary>
        /// Empty is the only value with no bits set; test a flag with (flags &amp; X) != 0 rather
        /// than by equality.
        /// </summary>
        Empty = 0,
        DescUp = 1,
        DescDown = 2,
        CrazyLine = 4,
        RectBorder = 8,
        DescBold = 16,
        HideParking = 32,
        Telephone = 64,
        RouteFrame = 128,
        Checked = 256,
    }

    public interface IDynamicButton
    {
        bool Enabled { get; set; }
        string Tooltip { get; set; }
        bool Checked { get; set; }
    }

    /// <summary>
    /// Numbering starts at 1, so Points is 2, Area is 3, and a zero ushort matches no member.
    /// </summary>
    public enum MapObjType : ushort
    {
        Rout = 1,
        Points,
        Area,
        Route = Rout,
        // Other spellings of the user reports (040); their stops are drawn as points.
        Routs = Rout,
        ROUTE = Rout,
        POINTS = Points,
        Break = Points,
        Breaks = Points
    }

    public delegate void AreaEditorDelegate(object sender, AreaEditorEventArgs e);

    public delegate void MapObjectDelegate(object sender, MapObject e, MouseEventArgs m);

    /// <summary>
    /// Draws an area being edited and handles the mouse input that changes its points.
    /// </summary>
    public interface IAreaEditor
    {
        void ShowDefault(Graphics g, MapCoordTransform coords);
        void ShowEditedArea(BaseArea area, Graphics g, MapCoordTransform coords);
        void Show(Graphics g, MapCoordTransform coords, LonLat[] points, double tolerance);
        void Show(Graphics g, MapCoordTransform coords);

        List<LonLat> GetPoints();

        bool MouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin);
        /// <summary>
        /// The returned mode tells the caller how to repaint after the mouse is released.
        /// </summary>
        RefreshMode MouseUp(MouseEventArgs e, Control ctrl, MapCoordTransform coords, bool isMoved);
        void MouseDown(MouseEventArgs e, Control ctrl);
        void DrawShape(Graphics g, MouseEventArgs e, MoveMode drawMode);
        bool MouseDownOnAreaPoint(MouseEventArgs e);
        void SetDefaultList(MapCoordTransform coords);
        void SetOtherList(List<LonLat> lst);
        IAreaEditor ConvertEditor(AreaTypes type);
        void SetDefaultView(bool val);
    }

    /// <summary>
    /// Numbering starts at 1, so Refresh is 2 and NoRefresh is 3; default(RefreshMode) matches no
    /// member.
    /// </summary>
    public enum RefreshMode
    {
        RefreshMove = 1,
        Refresh,
        NoRefresh
    }

    /// <summary>
    /// Draws a frame on the map and maps a point inside it to the map object it shows.
    /// </summary>
    public interface IFrameRenderer
    {
        void PaintFrame(Graphics g);
        Size GetFrameSize(Graphics g);
        MapObject GetMapObject(Point p);
        Rectangle GetFrameRect(Graphics g);
    }
}

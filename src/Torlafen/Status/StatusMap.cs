/*
 * Shows the status engine's vehicles as points on a docked map, with optional area outlines, and
 * offers a context menu for reports, an external map view, SMS and fleet details. InitContent must
 * be called after construction: it creates the map control, the vehicle layer and the menu items,
 * and starts the refresh timer. Each tick checks the engine's MapStatusNeedRefresh and the static
 * WindowNeedRefresh flag. If either is set, it rebuilds the Vehicles dictionary and the vehicle
 * layer together under StatusWorker.StatusLocker. Map clicks set SelectedObject and mouse moves
 * keep mCursorPosition, and the menu handlers, report parameters and frame toggles read both.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using WeifenLuo.WinFormsUI.Docking;
using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.ResData;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.MapControl;
using FentaTo;

using Torlafen.Maps;
using Torlafen.MapInterface;
using Torlafen.UserReports;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using System.Data.SqlClient;
using BradeZa.VehicleEvent;

namespace Torlafen.Status {
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Okno wyświetlające pojazdy na mapie
	/// </summary>
	public partial class StatusMap : DockContent, ILocalizable, IFormInitialize {
		/// <summary>
		/// Static, so it is shared by every StatusMap; setting it from anywhere makes the next tick
		/// of each open window rebuild its vehicle list, and each tick that sees it clears it.
		/// </summary>
		public static bool WindowNeedRefresh;

		private IContainer components;
		private ContextMenuStrip CtxMenu;
		private ToolStripItem MenuItemFVehicleFleet;
		/// <summary>
		/// Only the first item added with isDefault set is stored here and drawn bold; later items
		/// that ask to be default get the regular font.
		/// </summary>
		private ToolStripItem mDefaultMenuItem;
		/// <summary>
		/// Created in InitializeComponent with a 500 ms interval, started only at the end of
		/// InitContent and stopped in Dispose.
		/// </summary>
		private Timer RefreshTimer;

		// --------------------------- Pola klasy ---------------------------
		/// <summary>
		/// Kontrolka do wyświetlania mapy
		/// </summary>
		private MapCtrl MapCtrl1;
		/// <summary>
		/// Referencja do okna macierzystego
		/// </summary>
		private CFBaseForm mParentForm;
		/// <summary>
		/// Referencja do okna z wyświetlonymi parametrami pojazdu
		/// </summary>
		private ObjectParams mParamsForm;
		/// <summary>
		/// Referencja do okna minimapy
		/// </summary>
		private StatusMiniMap mMiniMap;
		/// <summary>
		/// Czy właśnie ręcznie zmienia się rozmiary okna
		/// </summary>
		private bool mHandResizeBegin;
		/// <summary>
		/// Zaznaczony obiekt na mapie
		/// </summary>
		private MapObject SelectedObject = null;
		/// <summary>
		/// Warstwa obiektów
		/// </summary>
		private Layer mLayerVehicles;
		/// <summary>
		/// Pozycja kursora na mapie
		/// </summary>
		private PositionPoint mCursorPosition;
		/// <summary>
		/// Pojazdy na mapie
		/// </summary>
		private readonly Dictionary<int, VehiclePoint> Vehicles = new Dictionary<int, VehiclePoint>();

		private bool firstShow = true;
		private DateTime LastRefreshTime = DateTime.MinValue;
		/// <summary>
		/// Area numbers last passed to ShowAreas, each stored as both key and value;
		/// IsSelectedAreasChanged compares new selections against it.
		/// </summary>
		private Dictionary<int, int> LastSelectetAreas = new Dictionary<int, int>();

		// ------------------------- Konstruktorz i destruktory -------------------------
		public StatusMap(CFBaseForm pform) {
			this.Icon = Properties.Resources.StatusMapIco;
			mParentForm = pform;

			InitializeComponent();
			Localize();
		}
		protected override void Dispose(bool disposing) {
			// Stopping the timer first keeps another Tick from reaching RefreshList or the map
			// control while the window is being torn down.
			RefreshTimer.Stop();
			
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// ---------------- Właściwości
		#region Właściwości
		/// <summary>
		/// Referencja do kontrolki wyświetlającej mapę
		/// </summary>
		[Browsable(false)]
		public MapCtrl Map {
			get { return MapCtrl1; }
		}
		/// <summary>
		/// Referencja do okna z parametrami pojazdu
		/// </summary>
		[Browsable(false)]
		public ObjectParams ParamsForm {
			get { return mParamsForm; }
			internal set { mParamsForm = value; }
		}
		/// <summary>
		/// Referencja do okna minimapy
		/// </summary>
		[Browsable(false)]
		public StatusMiniMap MiniMap {
			get { return mMiniMap; }
			internal set { mMiniMap = value; }
		}
		#endregion

		public virtual void Localize() {
		}
		/// <summary>
		/// Tworzenie kontrolek okna
		/// </summary>
		/// <returns>
		/// true - Ok
		/// false - bład
		/// </returns>
		public virtual bool InitContent() {
			// The map control is built here rather than in InitializeComponent, so Map, the
			// vehicle layer and every menu item stay null or absent until this runs.
			MapCtrl1 = new MapCtrl();
			this.SuspendLayout();

			MapCtrl1.SetMapSource(Maps.MInf.ModInfo.GetMapDataSource());
			MapCtrl1.Parent = this;
			MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
			MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			MapCtrl1.Location = new System.Drawing.Point(0, 0);
			MapCtrl1.Name = "MapCtrl1";
			MapCtrl1.Size = new System.Drawing.Size(564, 401);
			MapCtrl1.TabIndex = 1;
			MapCtrl1.MapZoomBkgColor = Color.Transparent;
			MapCtrl1.MapZoomBorder = DevComponents.DotNetBar.eStyleBorderType.None;
			// These two handlers are the only places that set SelectedObject and mCursorPosition.
			MapCtrl1.OnMapObjectClik += new MapObjectDelegate(MapCtrl1_OnMapObjectClik);
			MapCtrl1.OnMapMouseMove += new LonLatDelegate(MapCtrl1_OnMapMouseMove);

			MapCtrl1.MapFocusOnComplete = true;
			// Attaching CtxMenu to the map control makes a right click over the map open it;
			// CtxMenu_Opening then adjusts it to the current selection.
			MapCtrl1.ContextMenuStrip = CtxMenu;
			this.Controls.Add(MapCtrl1);
			this.ResumeLayout(false);

			// RefreshList adds and removes VehiclePoint objects on this layer and keeps it in step
			// with the Vehicles dictionary.
			mLayerVehicles = new Layer();
			mLayerVehicles.LayerVisible = true;
			MapCtrl1.LayersLst.Add(mLayerVehicles);
			MapCtrl1.OnStartStopGenerate += new StartStopDelegate(MapCtrl1_OnStartStopGenerate);
			MapCtrl1.MapShowHints = true;
			MapCtrl1.MapShowAreasHints = true;
			MapCtrl1.MapScaleVisible = true;

			// Setting the flag before starting the timer makes the first tick, about 500 ms later,
			// fill the map even if the engine has not flagged a change.
			WindowNeedRefresh = true;
			RefreshTimer.Start();

			// Form-based items carry their FormInfo in Tag and open through OpenForm; a name that
			// GetFormByName cannot find adds nothing.
			AddItemMenu("RSLOT_PO", false);
			AddItemMenu("PPWOK_PO", false);
			// The third argument replaces the form's own menu text.
			AddItemMenu("FormReportsMap", false, "Pokaż trasy pojazdu");

			// These items carry an int in Tag (1, 4, 5, 6) that StatusItem_Click dispatches on;
			// cases 2 and 3 are handled there but no item for them is added here.
			AddItemMenu(LC.Localizer["StatusMod.SMPChBoxFrame"], 1, false, ResData.Properties.Resources.HintOnOff16);
			AddItemMenu(4, LC.Localizer["StatusMod.ShowOnExtMap"], ResData.Properties.Resources.GoToMap16, false);
			AddItemMenu(5, LC.Localizer["StatusMod.SendSMS"], ResData.Properties.Resources.SMS16, false);
			// Kept so CtxMenu_Opening can hide this item when no vehicle is selected.
			MenuItemFVehicleFleet = AddItemMenu(6, LC.Localizer["FleetMgr.FVehicleFleetTitle"], ResData.Properties.Resources.AdminCar16, false);

			return true;
		}
		/// <summary>
		/// Rebuilds the vehicles on the map when the status engine or a window flagged a change,
		/// under the same lock as the table, and redraws the map.
		/// </summary>
		private void RefreshTimer_Tick(object sender, EventArgs e) {
			// While the engine does not exist, ticks do nothing and the flags stay set, so the
			// first tick after it appears still rebuilds.
			if (SGP.StatusEngine == null) return;
			if (SGP.StatusEngine.MapStatusNeedRefresh || WindowNeedRefresh) {
				// Both flags are cleared before the rebuild, so a change flagged while RefreshList
				// runs is picked up on a later tick instead of being cleared.
				SGP.StatusEngine.MapStatusNeedRefresh = false;
				WindowNeedRefresh = false;
				lock (StatusWorker.StatusLocker) {
					RefreshList();
				}
				// The redraw runs outside the lock, after the layer has been brought up to date.
				MapCtrl1.RefreshMapView();
			}
		}
		/// <summary>
		/// Shows all vehicles on the map.
		/// </summary>
		internal void ShowAllObj() {
			// Does nothing before InitContent has created the layer or while it holds no vehicles.
			if (mLayerVehicles != null && mLayerVehicles.Count > 0)
				MapCtrl1.ShowLayerOnMap(mLayerVehicles);
		}
		/// <summary>
		/// Uaktualnia listę obiektów na mapie
		/// </summary>
		/// <returns></returns>
		private int RefreshList() {
			// Returns the elapsed milliseconds; RefreshTimer_Tick ignores the value.
			DateTime timeStart = DateTime.Now;

			bool allowAll = false;

			StGroup tmpSg;

			// Group -1 serves as the catch-all: when it is checked for the map, every vehicle
			// passes the group filter below.
			if (!SGP.StatusGroups.TryGetValue(-1, out tmpSg))
				tmpSg = null;

			if (tmpSg != null)
				if (tmpSg.IsChecked(EStatusForms.MapStatus)) allowAll = true;

			Dictionary<int, StGroup> allowedVehiclesFromGroups = new Dictionary<int, StGroup>();

			// Each vehicle is paired with the first checked group, in dictionary order, that lists
			// it; later groups do not replace that pairing.
			foreach (StGroup sg in SGP.StatusGroups.Values) {
				if (!sg.IsChecked(EStatusForms.MapStatus)) continue;

				foreach (int i in sg.VehiclesId.Values) {
					if (!allowedVehiclesFromGroups.ContainsKey(i)) allowedVehiclesFromGroups.Add(i, sg);
				}
			}

			Dictionary<int, MOInfo> mo = new Dictionary<int, MOInfo>();

			foreach (MOInfo i in SGP.StatusEngine.MOList.Values) {
				// A vehicle is shown only if it passes the group filter and SGP.MOChecked also
				// accepts it for the map form.
				if (!(allowAll || allowedVehiclesFromGroups.ContainsKey(i.ID))) continue;
				if (SGP.MOChecked(i.ID, EStatusForms.MapStatus))
					mo.Add(i.ID, i);
			}
			// Removals are gathered first because Vehicles cannot be changed while it is being
			// enumerated.
			List<VehiclePoint> toRemove = new List<VehiclePoint>();
			foreach (VehiclePoint i in Vehicles.Values) {
				if (!mo.ContainsKey(i.IdMO)) toRemove.Add(i);
			}

			foreach (VehiclePoint i in toRemove) {
				mLayerVehicles.Remove(i);
				Vehicles.Remove(i.IdMO);
			}
			// Existing points are reused and only updated; a new point is added to both the
			// dictionary and the layer, so the two always hold the same vehicles.
			foreach (MOInfo i in mo.Values) {
				VehiclePoint p;

				if (!Vehicles.TryGetValue(i.ID, out p)) {
					p = new VehiclePoint(i.ID);
					Vehicles.Add(i.ID, p);
					mLayerVehicles.Add(p);
				}
				StGroup sg;

				// A vehicle admitted only through allowAll has no group of its own and takes group
				// -1. For example, with group -1 checked and vehicle 12 in no checked group,
				// SetData receives group -1.
				if (!allowedVehiclesFromGroups.TryGetValue(i.ID, out sg)) sg = SGP.StatusGroups[-1];

				p.SetData(i, sg);
			}

			return (int)(DateTime.Now - timeStart).TotalMilliseconds;
		}
		/// <summary>
		/// Applies the layer-wide frame settings from SGP first and then overrides the selected
		/// object. For a PointsExtPos selection, its first child is overridden as well.
		/// </summary>
		private void SetFramesProperties(bool show) {
			mLayerVehicles.SetInfoFrames(true, SGP.MapFramesInfoOn, SGP.MapFramesOn);

			if (SelectedObject != null) {
				SelectedObject.FrameVisible = show;
				SelectedObject.DescVisible = show;

				if (SelectedObject is PointsExtPos) {
					PointsExtPos pp = (PointsExtPos) SelectedObject;

					if (pp.MapObjList.Count > 0) {
						pp.MapObjList[0].FrameVisible = show;
						pp.MapObjList[0].DescVisible = show;
					}
				}
			}
		}

		// ---------------- Kod wygenerowany przez projektatnta
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.CtxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();

			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 500;
			this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
			// 
			// ContextMenu
			// 
			this.CtxMenu.Name = "ContextMenu";
			this.CtxMenu.Size = new System.Drawing.Size(153, 26);
			this.CtxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.CtxMenu_Opening);
			// 
			// StatusMap
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(564, 401);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				((byte) (238)));
			this.Name = "StatusMap";
			this.Text = "StatusMap";
			this.ResizeBegin += new System.EventHandler(StatusMap_ResizeBegin);
			this.ResizeEnd += new System.EventHandler(StatusMap_ResizeEnd);
			this.Resize += new System.EventHandler(StatusMap_Resize);
			this.ResumeLayout(false);
		}

		// ---------------- Obsługa zdarzeń
		#region Obsługa zdarzeń
		/// <summary>
		/// Obsługa kliknięcia na obiekcie mapowym
		/// </summary>
		/// <param name="sender">Obiekt wysyłający zdarzenia</param>
		/// <param name="e">Informacje o zdarzeniu</param>
		private void MapCtrl1_OnMapObjectClik(Object sender, MapObject e, MouseEventArgs m) {
			// A click on empty map arrives as null: frames are hidden, the selection is cleared,
			// and the minimap and parameters window are told -1.
			if (e == null) {
				SetFramesProperties(false);
				SelectedObject = null;
				if (MiniMap != null) MiniMap.SelectedIndex = -1;
				if (ParamsForm != null) ParamsForm.SelectedIndex = -1;
				return;
			}
			// Objects other than Points, such as area outlines, are ignored and the previous
			// selection stays.
			if (!(e is Points)) return;
			SelectedObject = e;
			SetFramesProperties(true);
			if (ParamsForm == null) return;
			// A negative IdMO means the point is identified by IdMO2, which is then passed to both
			// windows instead.
			if (e.IdMO >= 0) {
				MiniMap.SelectedIndex = e.IdMO;
				ParamsForm.SelectedIndex = e.IdMO;
			} else {
				MiniMap.SelectedIndex = e.IdMO2;
				ParamsForm.SelectedIndex = e.IdMO2;
			}
			// Brings this window forward again after the selection has been pushed to the other
			// windows.
			Activate();
		}
		/// <summary>
		/// Rozpoczęto ręczną zmianę rozmiarów okna
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StatusMap_ResizeBegin(object sender, EventArgs e) {
			// While this is true, StatusMap_Resize skips redrawing, so a drag causes one redraw at
			// its end instead of one per step.
			mHandResizeBegin = true;
		}
		/// <summary>
		/// Zakończono ręczną zmianę rozmiarów okna
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StatusMap_ResizeEnd(object sender, EventArgs e) {
			// One redraw for the whole manual resize, then the flag is cleared so automatic
			// resizes redraw again.
			MapCtrl1.RefreshMapView();
			mHandResizeBegin = false;
		}
		/// <summary>
		/// Automatyczna zmiana rozmiarów okna
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StatusMap_Resize(object sender, EventArgs e) {
			// Resizes not started by the user's drag, such as docking or maximising, redraw at
			// once.
			if (!mHandResizeBegin) {
				// Resize can fire before InitContent has created the map control.
				if (MapCtrl1 != null) MapCtrl1.RefreshMapView();
			}
		}
		/// <summary>
		/// Uruchomiono/zatrzymano cykliczne odświeżanie listy pojazdów
		/// </summary>
		/// <param name="isStart">Jeżeli true - uruchomiono</param>
		private void MapCtrl1_OnStartStopGenerate(bool isStart) {
			// The parent form is cast to FormStatusMap, which receives the start or stop of
			// generation.
			FormStatusMap fsd = (FormStatusMap) mParentForm;
			fsd.StartStopAction(isStart);
		}
		/// <summary>
		/// Zmiana pozycji kursora na mapie
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MapCtrl1_OnMapMouseMove(object sender, LonLatEventArgs e) {
			// Created on the first mouse move, so it is null until the cursor has crossed the map;
			// ShowWeather and the PPWOK_PO report do nothing until then.
			if (mCursorPosition == null) {
				mCursorPosition = new PositionPoint(e.LL.Longitude, e.LL.Latitude);
			} else {
				mCursorPosition.Latitude = e.LL.Latitude;
				mCursorPosition.Longitude = e.LL.Longitude;
			}
		}
		#endregion

		internal void ShowFormFind() {
			FormFindAddress fo = new FormFindAddress();
			if (fo.ShowDialog() == DialogResult.OK) {
				// A lon/lat search shows the cross and centres the map at zoom 12. An address
				// search is geocoded, and zero results raise a warning.
				if (fo.ByLonLat) {
					this.MapCtrl1.MapCrossVisible = true;
					this.MapCtrl1.MapShowMidPoint(fo.LL, 12);
				} else {
					if (this.MapCtrl1.ShowGeocodeOne(fo.PTL) == 0) {
						TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"],
						MessageBoxButtons.OK, MessageBoxIconA.Warning);
					}
				}
			}
		}

		/// <summary>
		/// Compares the list with the stored areas as sets. For example, stored {1, 2} against [2,
		/// 1] gives false, and against [1, 2, 3] gives true because the counts differ.
		/// </summary>
		internal bool IsSelectedAreasChanged(List<int> lst) {
			if (LastSelectetAreas.Count != lst.Count) {
				return true;
			} else {
				foreach (int nr in lst) {
					if (!LastSelectetAreas.ContainsKey(nr))
						return true;
				}
			}

			return false;
		}

		internal void ShowAreas(List<int> lst) {
			// The area layer is found by its name, so the same name must be used when it is
			// created below.
			MapControl.Layer lay = this.MapCtrl1.LayersLst.FindLayer("Obszary");

			// An empty selection removes the whole area layer and redraws.
			if (lst.Count == 0) {
				if (lay != null) {
					this.MapCtrl1.LayersLst.Remove(lay);
				}

				this.MapCtrl1.MapRefresh();
				return;
			}

			if (lay == null) {
				lay = new Torlafen.MapControl.Layer();
				lay.LayerName = "Obszary";
				lay.LayerVisible = true;
				lay.LayerDesc = "Warstwa obszarów";
				this.MapCtrl1.LayersLst.Add(lay);
			} else {
				// An existing layer is emptied and refilled, so areas no longer selected
				// disappear.
				lay.Clear();
			}

			AreaCache cache = AGS.CacheMgr.GetCache(CardFiles.Area) as AreaCache;

			// Without an area cache the method returns with the layer empty, LastSelectetAreas
			// unchanged and no redraw.
			if (cache == null) return;

			LastSelectetAreas.Clear();
			foreach (int nr in lst) {
				// Every requested number is recorded, even one the cache does not return.
				LastSelectetAreas.Add(nr, nr);
				AreaObj ao = cache.GetItem(nr);
				if (ao != null) {
					// Points are loaded from the area object only when it has none yet.
					if (ao.Points.Count == 0) ao.GetPoints();
					AddMapObj(ao, lay);
				}
			}

			this.MapCtrl1.MapRefresh();
		}

		/// <summary>
		/// Copies the area's name, type, index, tolerance and points into a BaseArea and marks it
		/// downloaded. It then adds the resulting map object, drawn by an AreaFrameRenderer, to the
		/// given layer.
		/// </summary>
		private void AddMapObj(AreaObj ao, Layer layer) {
			BaseArea ba = new BaseArea();

			ba.Name = ao.Name;

			ba.AreaType = (AreaTypes) ao.IdAreaType;
			ba.IdArea = ao.Index;
			ba.Tolerance = ao.Tolerance;

			foreach (AreaObj.AreaPointObj p in ao.Points) {
				ba.PointList.Add(new LonLat(p.Longitude, p.Latitude));
			}

			ba.DownLoaded = true;

			MapObject mo = ba.GetMapObject(FentaTo.CacheRefreshType.NotRefresh);
			mo.FrameRenderer = new AreaFrameRenderer(mo);

			layer.Add(mo);
		}
		#region Menu kontekstowe
		/// <summary>
		/// Dodaje przycisk menu dodatkowego
		/// </summary>
		/// <param name="form">Nazwa formy</param>
		/// <param name="isDefault">Czy ma być pogrubiona</param>
		public void AddItemMenu(String form, bool isDefault) {
			// An empty itemName keeps the menu text taken from the form's FormInfo.
			AddItemMenu(form, isDefault, "");
		}
		/// <summary>
		/// Dodaje przycisk menu dodatkowego
		/// </summary>
		/// <param name="form">Nazwa formy</param>
		/// <param name="isDefault">Czy ma być pogrubiona</param>
		public void AddItemMenu(String form, bool isDefault, string itemName) {
			// Forms are looked up by name; an unknown name leaves the menu unchanged.
			FormInfo inf = AGS.GetFormByName(form);
			if (inf == null) return;

			ToolStripItem mi = CtxMenu.Items.Add(inf.MenuItemName);
			mi.Name = inf.UniqName;
			mi.Image = inf.Image;
			mi.Tag = inf;
			if(itemName.Length>0)
			mi.Text = itemName;
			mi.Click += new EventHandler(StatusItem_Click);
			if (isDefault && mDefaultMenuItem == null) {
				mi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point,
					((byte) (238)));
				mDefaultMenuItem = mi;
			} else {
				mi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point,
					((byte) (238)));
			}
		}
		/// <summary>
		/// Dodaje przycisk menu dodatkowego
		/// </summary>
		/// <param name="info">Etykieta menu</param>
		/// <param name="isDefault">Czy wyróżnić czcionkę</param>
		/// <param name="img">Obrazek</param>
		public void AddItemMenu(String info, int fn, bool isDefault, Image img) {
			// A missing image is replaced by a blank 16x16 bitmap.
			if (img == null) img = new Bitmap(16, 16);

			ToolStripItem tsi = CtxMenu.Items.Add(info, img);
			// The item is named from its number, for example FN_4, and its Tag holds the bare
			// number that StatusItem_Click switches on.
			tsi.Name = "FN_" + fn.ToString();
			tsi.Tag = fn;
			tsi.Click += new EventHandler(StatusItem_Click);

			if (isDefault && mDefaultMenuItem == null) {
				tsi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (238)));
				mDefaultMenuItem = tsi;
			} else {
				tsi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (238)));
			}
		}
		/// <summary>
		/// Dodaje przycisk menu dodatkowego
		/// </summary>
		/// <param name="id">Identyfikator przycisku</param>
		/// <param name="name">Etykieta menu</param>
		/// <param name="img">Obrazek</param>
		/// <param name="isDefault">Czy wyróżnić czcionkę</param>
		public ToolStripItem AddItemMenu(int id, string name, Image img, bool isDefault) {
			// Unlike the other overloads, this one names the item after its label and returns it
			// to the caller.
			ToolStripItem tsi = img != null ? CtxMenu.Items.Add(name, img) : CtxMenu.Items.Add(name);
			tsi.Name = name;
			tsi.Tag = id;
			tsi.Click += new EventHandler(StatusItem_Click);

			if (isDefault && mDefaultMenuItem == null) {
				tsi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
				mDefaultMenuItem = tsi;
			} else {
				tsi.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			}

			return tsi;
		}

		/// <summary>
		/// Builds the arguments for the form named by symbol from the selected map object or the
		/// cursor position; symbols not listed here get null.
		/// </summary>
		private IReportParameters GetParameters(String symbol, object index) {
			if (symbol == "RSLOT_PO") {
				VehiclePoint vp = index as VehiclePoint;
				if (vp == null) {
					var pep = index as PointsExtPos;
					// For an extended-position object the report uses the first selected child;
					// when no child is selected no parameters are returned.
					if (!(index is PointsExtPos)) throw new System.ArgumentException("Argument is not valid", "index");

					foreach (var i in pep.MapObjList) {
						if (i.Selected) {
							var rp = new RslotPoParamsObj { DateStop = DateTime.UtcNow };

							// The report covers the 24 hours up to now in UTC; for example,
							// DateStop 12:00 UTC gives DateStart 12:00 UTC the day before.
							rp.DateStart = rp.DateStop.AddHours(-24);
							rp.MOID = i.IdMO;
							rp.VehicleName = i.CarDesc;

							return rp;
						}
					}
					return null;
				}
				var rp2 = new RslotPoParamsObj { DateStop = DateTime.UtcNow };

				rp2.DateStart = rp2.DateStop.AddHours(-24);
				rp2.MOID = vp.IdMO;
				rp2.VehicleName = vp.CarDesc;
				return rp2;
			} else if (symbol == "PPWOK_PO") {
				// This report is built around the cursor position, so it returns null until the
				// mouse has moved over the map.
				if (mCursorPosition == null) return null;

				PpwokPoParamsObj par = new PpwokPoParamsObj();

				DateTime dt = DateTime.Now;

				// The whole current local day is converted to UTC; in a UTC+2 zone, local 00:00 to
				// 23:59:59 becomes 22:00 the day before to 21:59:59 UTC.
				par.DateStart = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0).ToUniversalTime();
				par.DateStop = new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59).ToUniversalTime();

				par.AllCars = true;
				par.Center = new LonLat(mCursorPosition.Longitude, mCursorPosition.Latitude);
				par.Radius = 5;

				// wyszukiwanie pojazdów
				MeasureObjectsCache tab = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				// VehicleIds, the non-archived measure objects, is left unset when the cache is
				// not available.
				if (tab != null)
					par.VehicleIds = tab.Items.Where(x => !x.IsArchived).Select(x => x.Index);

				return par;
			} else if (symbol == "FormReportsMap") {
				// Builds the same 24-hour parameters as RSLOT_PO, but returns the vehicle's loaded
				// route data instead of the parameters.
				VehiclePoint vp = index as VehiclePoint;
				if (vp == null) {
					var pep = index as PointsExtPos;
					if (!(index is PointsExtPos)) throw new System.ArgumentException("Argument is not valid", "index");

					foreach (var i in pep.MapObjList) {
						if (i.Selected) {
							var rp = new RslotPoParamsObj();

							rp.DateStop = DateTime.UtcNow;
							rp.DateStart = rp.DateStop.AddHours(-24);
							rp.MOID = i.IdMO;
							rp.VehicleName = i.CarDesc;

							return GetRoutesData(rp);
						}
					}
					return null;
				}

				var rpo = new RslotPoParamsObj();
				// This branch uses UtcNow, like the child-object branch above.
				rpo.DateStop = DateTime.UtcNow;
				rpo.DateStart = rpo.DateStop.AddHours(-24);
				rpo.MOID = vp.IdMO;
				rpo.VehicleName = vp.CarDesc;

				return GetRoutesData(rpo);
			}
			return null;
		}
		/// <summary>
		/// Reads the vehicle's routes between DateStart and DateStop and links each route to the
		/// next. It returns them with the vehicle's name and reference number, or null after an SQL
		/// error or when the measure-object cache is missing.
		/// </summary>
		private RslotPoMapData GetRoutesData(RslotPoParamsObj par) {
			List<OneRouteParams> rop = new List<OneRouteParams>();
			SqlConnection sql = null;

			try {
				sql = AGS.SqlConn;
				
				var vehicle =  BradeZa.BradeZa.CreateInstance(sql).GetVehicle(par.MOID);

				foreach (IVehicleEvent item in vehicle.GetRoutes(par.DateStart, par.DateStop, EventLoadDetails.None)) {
					OneRouteParams onr = new OneRouteParams();
					onr.Start = item.StartTime;
					onr.Stop = item.StopTime;
					// Distance and AvgSpeed are set only when the event has them; otherwise the
					// OneRouteParams values are left as they are.
					if(item.Distance.HasValue)
						onr.Distance = item.Distance.Value;
					if(item.AvgSpeed.HasValue)
						onr.AvgSpeed = item.AvgSpeed.Value; 
					onr.NextStart = onr.Start; // nie ma przejazdów w tym przypadku
					onr.Desc = "";

					rop.Add(onr);
				}

			} catch (SqlException se) {
				// On an SQL error the connection is unlocked, the error is logged and shown, and
				// no data is returned.
				AGS.SqlConnMgr.Unlock(sql);
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, se);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + se.Message, (LC.Localizer["Messages.SqlError"]),
								MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			}

			// Overwrites NextStart on every route except the last.
			FillNextRoute(rop);
			RslotPoMapData rp = new RslotPoMapData();
			rp.MOID = par.MOID;
			rp.VehicleName = par.VehicleName;
			MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
			if (mo == null) return null;
			MeasureObjectObj mao = mo.GetItem(rp.MOID);
			rp.VehicleRefNr = mao.RefName;
			rp.RouteData = rop;

			return rp;
		}

		/// <summary>
		/// Sets each route's NextStart to the Start of the route after it, and the last one keeps
		/// its own Start. For example, starts 08:00, 10:00 and 13:00 give NextStart values of
		/// 10:00, 13:00 and 13:00.
		/// </summary>
		private void FillNextRoute(List<OneRouteParams> list) {
			int j = list.Count;

			for (int i = 0; i < j; i++) {
				OneRouteParams o = list[i];

				if (i < j - 1) {
					OneRouteParams next = list[i + 1];
					o.NextStart = next.Start;
				}
			}
		}

		private object GetParameters(String symbol, object[] mos) {
			return null;
		}
		/// <summary>
		/// Obsługa kliknięcia w menu
		/// </summary>
		/// <param name="sender">Obiekt wysyłający zdarzenie</param>
		/// <param name="e">Informacje o zdarzeniu</param>
		private void StatusItem_Click(Object sender, EventArgs e) {
			// Items added from a FormInfo open that form; every other item has an int function
			// number in Tag.
			if (((ToolStripItem) sender).Tag is FormInfo) {
				OpenForm((FormInfo) ((ToolStripItem) sender).Tag);
			} else {
				int fn = (int) ((ToolStripItem) sender).Tag;

				switch (fn) {
					case 1:				// Karuzela
						SetShowFrameOnVehicle();
						break;
					case 2:				// Info pogodowe
						ShowWeather();
						break;
					case 3:				// Poi
						ShowPOI();
						break;
					case 4:				// Osadzenie na mapie googla
						// Only a selected VehiclePoint with a known position is opened, and both
						// coordinates must be at most 360.
						if (SelectedObject != null && SelectedObject is VehiclePoint) {
							VehiclePoint vp = SelectedObject as VehiclePoint;
							if (vp.PointInfo != null)
								if (vp.PointInfo.Latitude <= 360 && vp.PointInfo.Longitude <= 360) {
									// Numbers are formatted with en-US separators to 5 decimals,
									// so the query always uses a dot. Parentheses in the vehicle
									// name become braces, and the name sits between the encoded
									// parentheses of the query label.
									string url = String.Format(new CultureInfo("en-US", false).NumberFormat, "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl",
										vp.PointInfo.Latitude, vp.PointInfo.Longitude, vp.CarDesc.Replace('(', '{').Replace(')', '}'));

									ProcessStartInfo startInfo = new ProcessStartInfo(url);
									startInfo.UseShellExecute = true;

									// Any failure to launch the shell handler is ignored.
									try {
										Process.Start(startInfo);
									} catch { }
								}
						}
						break;
					case 5:					// SMS
						 SendSMS();
						break;
					case 6:					// Informacja o pojeździe w flocie
						// Two fixed logins get a locked-function message instead of the fleet
						// view.
						if (AGS.Glob.User.Login == "tt_vendortest" || AGS.Glob.User.Login == "tt_demo") {
							TorlafenMessageBox.Show(LC.Localizer["Messages.DemoFunctionLocked"], LC.Localizer["TorlafenClient.AppTitle"]);
							return;
						}

						if (SelectedObject != null && SelectedObject is VehiclePoint) {
							var vp = SelectedObject as VehiclePoint;
							if (vp != null) {
								var mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
								if (mc != null) {
									// A vehicle missing from the measure-object cache does
									// nothing.
									var obj = mc.TryGetItem(vp.IdMO);
									if (obj != null) {
										MsgSelectCar mbc = new MsgSelectCar();
										mbc.Idx = obj.Index;
										mbc.Owner = obj.IdOwner;

										FormInfo fi = AGS.GetFormByName("FVehicleFleet");
										if (fi == null) return;

										if (mParentForm.FormMessage != null) {
											// Sent only when the parent form has a FormMessage
											// handler. The target id is built by
											// FormMessageArgs.GetId from 3000 and the fleet form's
											// id, and the selected car's index and owner ride
											// along in MsgSelectCar.
											mParentForm.FormMessage(this, new FormMessageArgs(obj.Index, EFormMessageType.LoadNewForm, (ushort)6000, FormMessageArgs.GetId((ushort)3000, (ushort)fi.IdForm), mbc));
										}
									}
								}
							}
						}
						break;
				}
			}
		}
		/// <summary>
		/// Otwiera poszczególne okna
		/// </summary>
		private void OpenForm(FormInfo inf) {
			// Without a selection only PPWOK_PO can open, because its parameters come from the
			// cursor position.
			if (SelectedObject == null && inf.UniqName != "PPWOK_PO") return;

			if (mParentForm.FormMessage != null) {
				if (!AGS.Glob.User.HasAccessToForm(inf)) {
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return;
				}
				MapObject mo = SelectedObject as MapObject;
				// For RSLOT_PO and FormReportsMap, a selection that is neither a VehiclePoint nor
				// a PointsExtPos makes GetParameters throw ArgumentException.
				object args = GetParameters(inf.UniqName, mo);

				// Only modal forms and FormReportsMap are opened; any other form type does
				// nothing. The sender id is taken from the hosting plugin form.
				if (inf.FormType == EFormType.Modal || inf.UniqName == "FormReportsMap")
					mParentForm.FormMessage(this, new FormMessageArgs(0, EFormMessageType.LoadNewForm, ((IFormPlugin)ParentForm).Info.IdForm,
							inf.IdForm, args));
			}
		}
		/// <summary>
		/// Okno pogodowe
		/// </summary>
		private void ShowWeather() {
			// Needs the cursor position, so it is skipped until the mouse has moved over the map.
			if (mCursorPosition == null) return;

			FWeather fw = new FWeather();
			fw.WeatherPoint = mCursorPosition;
			fw.InitContent();
			fw.ShowDialog();
		}
		/// <summary>
		/// Okno poi
		/// </summary>
		private void ShowPOI() {
			FormPOI fp = new FormPOI();
			fp.ShowDialog();
		}
		/// <summary>
		/// Wysyła SMS w przypadku zaznaczenia pojazdu na liście
		/// </summary>
		private void SendSMS() {
			// The vehicle comes from the parameters window's selection, not from SelectedObject;
			// an index the status engine does not know stops here.
			long rfid = 0;

			if (SGP.StatusEngine.MOList.ContainsKey(ParamsForm.SelectedIndex))
				rfid = SGP.StatusEngine.MOList[ParamsForm.SelectedIndex].RFIDValue;
			else
				return;

			FSMS fsms = new FSMS();
			fsms.InitContent(ParamsForm.SelectedIndex, rfid);
			fsms.ShowDialog(mParentForm);
		}
		/// <summary>
		/// Zarzadzanie identyfikacja pojazdu
		/// </summary>
		private void SetShowFrameOnVehicle() {
			// A VehiclePoint's NoGlobal is toggled. For a PointsExtPos, every child is set to the
			// opposite of the parent's NoGlobal, so children follow the parent rather than
			// toggling one by one.
			if (SelectedObject == null) return;

			if (SelectedObject is VehiclePoint) {
				var v = (MapObject) (VehiclePoint) SelectedObject;
				v.NoGlobal = !v.NoGlobal;
			}
			if (SelectedObject is PointsExtPos) {
				var pep = (PointsExtPos) SelectedObject;

				bool vis = !pep.NoGlobal;
				foreach (var i in pep.MapObjList) {
					i.NoGlobal = vis;
				}
			}

			// Makes the next timer tick rebuild the vehicles so the change is drawn.
			StatusMap.WindowNeedRefresh = true;
		}
		#endregion

		private void CtxMenu_Opening(object sender, CancelEventArgs e) {
			// The fleet item is offered only while a VehiclePoint is selected.
			MenuItemFVehicleFleet.Visible = (SelectedObject != null) && (SelectedObject is VehiclePoint);
		}
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XPTable;
using XPTable.Models;
using XPTable.Events;
using FentaTo.Log;

using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp {
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class MObjectList : Table, ILocalizable {
		private IContainer components;
		private TableModel TableModelObj;
		private ColumnModel ColumnModelObj;
		private ImageColumn imageColumn1;
		private TextColumn textColumn1;
		private ImageList ImageListVehicles;
		
		List<Row> mBuffor = new List<Row>(50);
		
		private bool mShowArchived = false;
		private bool mPreferDriverName = false;
		private bool mOnlyEPP = false;
		private bool mShowCarerMO = true;
		
		/// <summary>
		/// Tworzy obiekt nowego objektu MObjectList
		/// </summary>
		public MObjectList() {
			InitializeComponent();
			textColumn1.Renderer = new GTextRenderer(GTextWrapMode.WordWrap);
			EnableWordWrap = true;

			// The order of these images is fixed. IdMOType values index into the first four, and
			// index 4 (red) and index 5 (green) are used by the RedMode icons.
			ImageListVehicles.Images.Add(Properties.Resources.Unknown16);
			ImageListVehicles.Images.Add(Properties.Resources.Car16);
			ImageListVehicles.Images.Add(Properties.Resources.Machine16);
			ImageListVehicles.Images.Add(Properties.Resources.Personal16);
			ImageListVehicles.Images.Add(Properties.Resources.Car16Red);
			ImageListVehicles.Images.Add(Properties.Resources.Car16Green);

			// This removes the placeholder row that InitializeComponent added.
			TableModel.Clear();
			// obsługa przetłumaczenia
			Localize();

			if (AGS.Config != null) {
				mPreferDriverName = AGS.Config.GetValue<bool>("/Main/ShowDriver", false);
			}
			// The row height grows with the screen font scale so that the two text lines still
			// fit.
			switch (AGS.ScreenFontScale) {
				case Kernel.ScreenFontScale.Big:
					TableModel.RowHeight += 6;
					break;
				case Kernel.ScreenFontScale.Large:
					TableModel.RowHeight += 12;
					break;
			}
        }

		// obsługa przetłumaczenia
		public void Localize() {
			if (LC.Localizer != null) {
                NoItemsText = LC.Localizer["Common.NoItemsText"];
			}
		}
		
		/// <summary>
		/// zwraca indeks zaznaczonego wiersza, a jeżeli zaznaczono więcej niż jeden, zwraca -1
		/// </summary>
		[Description("")]
		[Browsable(false)]
		public int SelectedRow {
			get {
				if (DesignMode) {
					return -1;
				}
				// Any count other than one selected row gives -1. The Selected properties below
				// follow the same rule.
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return -1;
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return -1;
				}
				return row.Index;
			}
		}

		/// <summary>
		/// zwraca dane zaznaczonego obiektu pomiarowego, a jeżeli zaznaczono więcej niż jeden, zwraca null
		/// </summary>
		public MOData SelectedMOData {
			get {
				if (DesignMode) {
					return null;
				}
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return null;
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return null;
				}
				MOData md = row.Tag as MOData;
				if (md != null) {
					return md;
				}
				return null;
			}
		}
		
		/// <summary>
		/// zwraca indeks obiektu (idMO), a jeżeli zaznaczono więcej niż jeden, zwraca -1
		/// </summary>
		[Description("")]
		[Browsable(false)]
		public int SelectedVehicle {
			get {
				if (DesignMode) {
					return -1;
				}
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return -1;
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return -1;
				}
				if (row.Tag is MOData) {
					MOData md = (MOData)row.Tag;
					return md.IdMO;
				} else {
					return -1;
				}
			}
			// This selects every row whose IdMO equals the value. The selection is not cleared
			// first, and an id that is not found changes nothing.
			set {
				if (DesignMode) {
					return;
				}
				if (TableModel.Rows.Count > 0) {
					foreach (Row row in TableModel.Rows) {
						MOData md = row.Tag as MOData;
						if (md != null && md.IdMO == value) {
							TableModel.Selections.SelectCell(row.Index, 1);
						}
					}
				}
			}
		}
		
		///<summary>
		/// zwraca nazwę zaznaczonego obiektu pomiarowego, a jeżeli zaznaczono więcej niż jeden, zwraca pusty string
		/// </summary>
		[Description("")]
		[Browsable(false)]
		public string SelectedMOName {
			get {
				if (DesignMode) {
					return "";
				}
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return "";
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return "";
				}
				if (row.Tag is MOData) {
					MOData md = (MOData)row.Tag;
					return md.MOName;
				} else {
					return "";
				}
			}
		}
		
		/// <summary>
		/// zwraca nazwę referencyjną obiektu pomiarowego, a jeżeli zaznaczono więcej niż jeden, zwraca pusty string
		/// </summary>
		[Description("")]
		[Browsable(false)]
		public string SelectedRefName {
			get {
				if (DesignMode) {
					return "";
				}
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return "";
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return "";
				}
				if (row.Tag is MOData) {
					MOData md = (MOData)row.Tag;
					return md.RefName;
				}
				return "";
			}
		}
		
		/// <summary>
		/// zwraca identyfikator jednostki właściciela obiektu pomiarowego, a jeżeli zaznaczono więcej niż jeden, zwraca -1
		/// </summary>
		[Description("")]
		[Browsable(false)]
		public int SelectedMOOwnerID {
			get {
				if (DesignMode) {
					return -1;
				}
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return -1;
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return -1;
				}
				if (row.Tag is MOData) {
					MOData md = (MOData)row.Tag;
					return md.IdOwner;
				}
				return -1;
			}
		}
		
		/// <summary>
		/// zwraca nazwę jednostki właściciela obiektu pomiarowego, a jeżeli zaznaczono więcej niż jeden, zwraca pusty string
		/// </summary>
		[Description("")]
		[Browsable(false)]
		public string SelectedMOOwnerName {
			get {
				if (DesignMode) {
					return "";
				}
				if ((SelectedItems.Length == 0) || (SelectedItems.Length > 1)) {
					return "";
				}
				Row row = SelectedItems[0];
				if (row == null) {
					return "";
				}
				if (row.Tag is MOData) {
					MOData md = (MOData)row.Tag;
					OrgUnitCache owc = AGS.CacheMgr.GetCache(CardFiles.OrgUnitCardFile) as OrgUnitCache;
					if (owc == null) {
						return "";
					}
					// This assumes that GetItem finds the owner unit.
					return owc.GetItem(md.IdOwner).Name;
				}
				return "";
			}
		}
		
        /// <summary>
        /// Określa czy na liście wyświetylane są obiekyty zarchiwizowane czy nie. Domyślna wartość false.
        /// </summary>
		[Description("")]
		[Browsable(false)]
		public bool ShowArchived {
			get { return mShowArchived; }
			set { mShowArchived = value; }
		}

		/// <summary>
		/// Określa strategię wyświetlania obiektów pomiarowych "w mojej pieczy".
		/// Domyślnie wyświetlane. Ustawienie tej wartości na false powoduje wyświetalnie tylko tych obiektów,
		/// których pracownik nie jest opiekunem.
		/// </summary>
		[Description("Steruje wyświetlaniem pojazdów, których pracownik jest opiekunem")]
		[Browsable(true)]
		public bool ShowCarerMO {
			get { return mShowCarerMO; }
			set { mShowCarerMO = value; }
		}

		/// <summary>
		/// Określa strategię wyświetlania obiektów pomiarowych "z EPP". 
		/// Domyślnie wyświetlane. Ustawienie tej wartości na true powoduje wyświetalnie tylko tych obiektów,
		/// dla których pole daty EPP nie jest puste.
		/// </summary>
		[Description("Steruje wyświetlaniem pojazdów, które mają ustawione daty EPP")]
		[Browsable(true)]
		public bool OnlyEPP {
			get { return mOnlyEPP; }
			set { mOnlyEPP = value; }
		}

		/// <summary>
		/// Listy identyfikatorów (idmo) obiektów, które mają zostać pominięte w wyświetlaniu
		/// </summary>
		List<int> mSkipCars;
		/// <summary>
		/// Ustawia listę identyfikatorów (idmo) obiektów, które mają zostać pominięte w wyświetlaniu
		/// </summary>
		public List<int> SkipCarsList {
			set {
				if (value == null) {
					return;
				}
				// The list is copied, so later changes to the caller's list have no effect. A null
				// value keeps the previous list.
				mSkipCars = new List<int>(value);
			}
		}

		/// <summary>
		/// Lista identyfikatorów (idmo) obiektów, które mają zostać pokolorowane.
		/// </summary>
		private List<int> mRedCars;
		/// <summary>
		/// Pobiera lub ustawia listę identyfikatorów (idmo) obiektów, które mają zostać pokolorowane
		/// </summary>
		public List<int> RedCarsList {
			get { return mRedCars; }
			set {
				if (value == null) {
					return;
				}
				mRedCars = new List<int>(value);
			}
		}

		/// <summary>
		/// Wyliczenie określające towarzyszące zachowanie dla listy pojazdów z listy RedCars
		/// </summary>
		public enum RedIconEnum {
			NoRed = 0,
			Red,
			RedReverse,
			Green,
			None = NoRed, Off = NoRed, NotRed = NoRed, RedIconNever = NoRed, imUnknown = NoRed,
			ListRed = Red, enabled = Red, Dodatkowa = Red,
		}

		/// <summary>
		/// Pobiera lub ustawia tryb wyświetlania ikon.
		/// </summary>
		private RedIconEnum mRedMode = RedIconEnum.NoRed;
		public RedIconEnum RedMode {
			get { return mRedMode; }
			set { mRedMode = value; }
		}

		/// <summary>
		/// Wypełnia listę domyślnie wszystkimi obiektami pomiarowami aktywnymi (niezarchiwizowanymi)
		/// </summary>
		/// <param name="orgUnit">(int) - identyfikator jednostki wyświetlającej obiekty, jeżeli == -1 to nie działa wg jednostek</param>
		/// <param name="motype">(MOTypes) - typ filtrowanych obiektów</param>
		public void RefreshList(int orgUnit, MOTypes motype) {
			RefreshList(orgUnit, motype, ParamTypes.Undefined);
		}
		
		/// <summary>
		/// Indices outside the image list fall back to image 0. An IdMOType of 9, for instance,
		/// exceeds the six images loaded and shows image 0. GetImageRed, GetImageGreen and
		/// GetImageRedReverse use the same fallback for the object type image.
		/// </summary>
		private Image GetImage(int p) {
			if ((p + 1) <= ImageListVehicles.Images.Count) {
				return ImageListVehicles.Images[p];
			}
			return ImageListVehicles.Images[0];
		}

		private Image GetImageMain(int p, int idMO) {
			switch (mRedMode) {
				case RedIconEnum.NoRed:
					return GetImage(p);
				case RedIconEnum.Red:
					return GetImageRed(p, idMO);
				case RedIconEnum.RedReverse:
					return GetImageRedReverse(p, idMO);
				case RedIconEnum.Green:
					return GetImageGreen(p, idMO);
			}
			return GetImage(p);
		}

		private Image GetImageRed(int p, int idMO) {
			if ((this.mRedCars != null) && (mRedCars.Count > 0)) {
				if (RedCar(idMO)) {
					return ImageListVehicles.Images[4];
				} else {
					return GetImage(p);
				}
			} else {
				return GetImage(p);
			}
		}

		private Image GetImageGreen(int p, int idMO) {
			if ((this.mRedCars != null) && (mRedCars.Count > 0)) {
				if (RedCar(idMO)) {
					return ImageListVehicles.Images[5];
				} else {
					return GetImage(p);
				}
			} else {
				return GetImage(p);
			}
		}

		/// <summary>
		/// RedReverse paints every object red except those in mRedCars. With an empty or null list
		/// every row is red.
		/// </summary>
		private Image GetImageRedReverse(int p, int idMO) {
			if ((this.mRedCars != null) && (mRedCars.Count > 0)) {
				if (RedCar(idMO)) {
					return GetImage(p);
				} else {
					return ImageListVehicles.Images[4];
				}
			} else {
				return ImageListVehicles.Images[4];
			}
		}

		private bool SkipCar(int idmo) {
			if (mSkipCars == null) {
				return false;
			}
			if (mSkipCars.Count == 0) {
				return false;
			}
			if (mSkipCars.Contains(idmo)) {
				return true;
			}
			return false;
		}
		private bool RedCar(int idmo) {
			if (mRedCars == null) {
				return false;
			}
			if (mRedCars.Count == 0) {
				return false;
			}
			if (mRedCars.Contains(idmo)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// This builds the same filtered and sorted list as RefreshList but does not touch the rows
		/// on screen. It returns null when the unit is below -1 or when the objects cache is
		/// missing.
		/// </summary>
		public List<MOData> GetMOList(int orgUnit, MOTypes motype, ParamTypes ptype) {
			// Values below -1 are rejected. -1 means no filter by unit, as described for
			// RefreshList.
			if (orgUnit < -1) {
				return null;
			}
			MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
			if (mo == null) {
				return null;
			}
			WorkersCache wc = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
			// Parameters are refreshed before the loop because CanShow reads them for every
			// object.
			AGS.CacheMgr.RefreshCache(CardFiles.Parameters);

			List<MOData> templist = new List<MOData>();
			foreach (MeasureObjectObj obj in mo.Items) {
				if (!SkipCar(obj.Index) && CanShow(obj, orgUnit, motype, ptype)) {
					string name = "----";
					if (mPreferDriverName && (wc != null)) {
						// The driver has priority over the carer. The name stays "----" when
						// neither is set, when the worker is not found, or when ShowDriver is off.
						if ((obj.IdCarer > 0) || (obj.IdDriver > 0)) {
							WorkerCacheObj w = null;
							if (obj.IdDriver > 0) {
								w = wc.TryGetItem(obj.IdDriver);
							} else {
								w = wc.TryGetItem(obj.IdCarer);
							}
							if (w != null) {
								name = string.Format("{0} {1}", w.Name, w.LastName);
							}
						}
					}
					MOData md = new MOData();
					md.MOName = obj.Name;
					md.RefName = obj.RefName;
					md.IdMO = obj.Index;
					md.IdOwner = obj.IdOwner;
					md.Driver = name;
					md.IdMOType = obj.IdMOType;
					templist.Add(md);
				}
			}
			// The sort order comes from MOData's own comparison.
			templist.Sort();
			return templist;
		}

		
		/// <summary>
		/// Wypełnia listę domyślnie wszystkimi obiektami pomiarowami aktywnymi (niezarchiwizowanymi)
		/// </summary>
		/// <param name="orgUnit">(int) - identyfikator jednostki wyświetlającej obiekty, jeżeli == -1 to nie działa wg jednostek</param>
		/// <param name="motype">(MOTypes) - typ filtrowanych obiektów</param>
		/// <param name="ptype">(ParamTypes) - typ filtrowanych obiektów</param>
		public void RefreshList(int orgUnit, MOTypes motype, ParamTypes ptype) {
			if (orgUnit < -1) {
				return;
			}

			// Rows and mBuffor are cleared before the cache lookup, so if the cache is missing the
			// list is left empty. The finally block still ends the update and resizes the column.
			BeginUpdate();
			TableModel.Clear();
			mBuffor.Clear();
			
			try {
				CellStyle style = new CellStyle();
				style.WordWrap = true;
				MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				if (mo == null) {
					return;
				}
				WorkersCache wc = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
				AGS.CacheMgr.RefreshCache(CardFiles.Parameters);

				List<MOData> templist = new List<MOData>();
				foreach (MeasureObjectObj obj in mo.Items) {
					if (!SkipCar(obj.Index) && CanShow(obj, orgUnit, motype, ptype)) {
						string name = "----";
						if (mPreferDriverName && (wc != null)) {
							if ((obj.IdCarer > 0) || (obj.IdDriver > 0)) {
								WorkerCacheObj w = null;
								if (obj.IdDriver > 0) {
									w = wc.TryGetItem(obj.IdDriver);
								} else {
									w = wc.TryGetItem(obj.IdCarer);
								}
								if (w != null) {
									name = string.Format("{0} {1}", w.Name, w.LastName);
								}
							}
						}
						MOData md = new MOData();
						md.MOName = obj.Name;
						md.RefName = obj.RefName;
						md.IdMO = obj.Index;
						md.IdOwner = obj.IdOwner;
						md.Driver = name;
						md.IdMOType = obj.IdMOType;
						templist.Add(md);
					}
				}
				templist.Sort();

				foreach (MOData md in templist) {
					Row row = new Row();
					// IdMOType is used directly as the image index.
					Image image = GetImageMain(md.IdMOType, md.IdMO);
					if (mPreferDriverName) {
                        row.Cells.AddRange(new Cell[] {
                            new Cell("", image),
                            new Cell(String.Format("<p wrap='none'><b>{2}</b><br/><font color='navy'>{1} [{0}]</font></p>", 
                                     GMarkupLabel.Normalize(md.RefName), GMarkupLabel.Normalize(md.Driver), GMarkupLabel.Normalize(md.MOName)), 
                                     style)
                        });
						// <p wrap='none'> - do wyeliminowania wyłamywania tekstu w nowym wierszu
						// <b></b> - czcionka pogrubiona
						// <br/> - łamanie
						// <font color='red'></font> - zmiana koloru czcionki
						// {0} - identyfikator (REF)
						// {1} - kierowca
						// {2} - Nazwa
					} else {
						row.Cells.AddRange(new Cell[]{
											   new Cell("", image), 
											   new Cell(String.Format("<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>", 
                                                        GMarkupLabel.Normalize(md.RefName), 
                                                        String.Format("#{0:00000}", md.IdMO),
                                                        GMarkupLabel.Normalize(md.MOName)),
													   style)
						});
					}
					// The Tag holds the MOData, and every Selected property and lookup reads from
					// it.
					row.Tag = md;
					row.Editable = false;
					TableModel.Rows.Add(row);
					// Each row added here is also stored in mBuffor, which Filter uses as its full
					// set of rows.
					mBuffor.Add(row);
				}
			} catch (Exception ex) {
				Logs.Log(Logs.LogLevel.Error, ex);
			} finally {
				EndUpdate();
				RecalcColumnSize();
			}
		}

		/// <summary>
		/// Dodaje nowy obiekt pomiarowy formy MOData do listy
		/// </summary>
		/// <param name="md">(MOData) - Obiekt pomiarowy typu MOData, po dodaniu zawarty na liście</param>
		public void AddMOData(MOData md) {
			// Rows whose IdMO is already shown are skipped, so the list holds no duplicates. A
			// null md is not caught here and fails inside the try below, where the error is
			// logged.
			if ((md != null) && Find(md.IdMO)) {
				// już widnieje na liście
				return;
			}
			BeginUpdate();
			try {
				CellStyle style = new CellStyle();
				style.WordWrap = true;
				Row row = new Row();
                Image image;
                // Icons here always come from GetImage, so the red and green modes of RedMode are
                // not applied to rows added this way.
                image = GetImage(md.IdMOType);
                row.Cells.AddRange(new Cell[] {
                    new Cell("", image),
                    new Cell(String.Format("<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>", 
                             GMarkupLabel.Normalize(md.RefName),
                             String.Format("#{0:00000}", md.IdMO),
                             GMarkupLabel.Normalize(md.MOName)), style)
                });
				row.Tag = md;
				row.Editable = false;
				TableModel.Rows.Add(row);
				mBuffor.Add(row);
			} catch (Exception ex) {
				Logs.Log(Logs.LogLevel.Error, ex);
			} finally {
				EndUpdate();
				RecalcColumnSize();
			}
		}

		/// <summary>
		/// Czyści listę obiektów.
		/// </summary>
		public void ClearAll() {
			TableModel.Clear();
			mBuffor.Clear();
		}

		/// <summary>
		/// Dodaje listę obiektów (typu List<MOData>) do listy
		/// </summary>
		/// <param name="list">(List<MOData>) - obiekt pomiarowy, po dodaniu zawarty na liście</param>
		public void AddMODataList(List<MOData> list) {
			if (list == null) {
				return;
			}
			foreach (MOData md in list) {
				AddMOData(md);
			}
		}

		/// <summary>
		/// Zwraca listę wszystkich obiektów jakie są obecnie na liście w formacie List<MOData>
		/// </summary>
		/// <returns>(List<MOData>) - List z obiektami pomiarowymi</returns>
		public List<MOData> GetMOList() {
			List<MOData> retlist = new List<MOData>();
			
			foreach (Row row in TableModel.Rows) {
				MOData m = row.Tag as MOData;
				if (m != null) {
					retlist.Add(m);
				}
			}
			return retlist;
		}

		/// <summary>
		/// Wyszukuje w liście na liście obiekt pomiarowy po podanym indeksie (IdMO).
		/// </summary>
		/// <param name="idMO">(int) - poszukiwany identyfikator (IdMO) obiektu pomiarowego</param>
		/// <returns>(bool) - true, jeżeli znajdzie poszukiwany obiekt pomiarowy</returns>
		public bool Find(int idMO) {
			foreach (Row row in TableModel.Rows) {
				MOData m = row.Tag as MOData;
				if ((m != null) && (m.IdMO == idMO)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// i counts rows up to the match. If nothing matches, i equals Rows.Count, so the removal
		/// guard below skips it.
		/// </summary>
		public void DeleteOne(int idMO) {
			int i = 0;
			foreach (Row row in TableModel.Rows) {
				MOData m = row.Tag as MOData;
				if ((m != null) && (m.IdMO == idMO)) {
					break;
				}
				i++;
			}
			// A list whose single row matches the id is cleared, and this is the only path
			// here that also empties mBuffor. A row removed by RemoveAt is also taken out of
			// mBuffor, so it does not come back on the next Filter.
			if ((TableModel.Rows.Count == 1) && (i == 0)) {
				TableModel.Clear();
				mBuffor.Clear();
				return;
			}
			if (TableModel.Rows.Count > i) {
				mBuffor.Remove(TableModel.Rows[i]);
				TableModel.Rows.RemoveAt(i);
			}
		}

		// sprawdza czy mo należy do zadanej organizacji i nie jest archiwum
		private bool CanShow(MeasureObjectObj mo, int orgUnit, MOTypes motype, ParamTypes ptype) {
			// This is read with RefreshOnExpired for every object. The caller refreshes the
			// parameters cache once before its loop, so this call does not force a refresh per
			// object.
			ParametersCache mo_params = AGS.CacheMgr.GetCache(CardFiles.Parameters, CacheRefreshType.RefreshOnExpired) as ParametersCache;
			// sprawdzian archiwum
			if (mShowArchived) {
				if (!mo.IsArchived)
					return false;
			} else {
				if (mo.IsArchived)
					return false;
			}
			// sprawdzian typu obiektu
			if (motype != MOTypes.Undefined) {
				if (mo.IdMOType != (int)motype)
					return false;
			}
			// For a parameter type, the object passes only if it has at least one non-archived
			// parameter of that type.
			if (ptype != ParamTypes.Undefined) {
				bool retval = false;
				foreach (ParameterObj param in mo_params.Items) {
					if ((!param.IsArchived) && (param.IdMObject == mo.Index) && (param.ParamType == ptype)) {
						retval = true;
						break;
					}
				}
				if (!retval) {
					return false;
				}
			}
			// nowe ograniczenie, jeżeli wyświetlami tylko te z EPP, ale obiekt nie ma daty EPP
			if (mOnlyEPP && !mo.EppStart.HasValue) {
				return false;
			}
			// sprawdzian obiektów w pieczy bądź nie
			if (orgUnit == -1) {
				if (!mShowCarerMO) {
					if (!AGS.Glob.User.HasAccestToOwner(mo.IdOwner))
						return false;
				} else {
					if (mo.IdCarer == AGS.Glob.User.IdUser) {
						return true;
					} else {
						if (!AGS.Glob.User.HasAccestToOwner(mo.IdOwner))
							return false;
					}
				}
			} else {
				if (!mShowCarerMO) {
					// jednostki w pieczy nie chcą
					if (mo.IdOwner != orgUnit) {
						return false;
					}
				} else {
					// When the shown unit is the user's own, objects cared for by the user are
					// also included, even if another unit owns them.
					if (orgUnit == AGS.Glob.User.IdOwner) {
						// IdOwner jest jednostką, którą oglądamy || obiekt jest opiekowany przez użytkownika
						if ((mo.IdOwner != orgUnit) && (mo.IdCarer != AGS.Glob.User.IdUser)) {
							return false;
						}
					} else {
						if (mo.IdOwner != orgUnit) {
							return false;
						}
					}
				}
			}
			return true;
		}
		
		public void ClearList() {
			BeginUpdate();
			TableModel.Clear();
			mBuffor.Clear();
			EndUpdate();
		}
		

		/// <summary>
		/// Filtruje zawartość listy pojazdów wyświetlając tylko te, które zawierają podaną
		/// sekwencję znaków.
		/// </summary>
		/// <param name="mask"></param>
		public void Filter(string mask) {
			BeginUpdate();
			TableModel.Clear();
			// An empty mask puts every buffered row back. mBuffor holds every row built by
			// RefreshList or AddMOData, so rows hidden by an earlier search return here.
			if (mask.Length > 0) {
				string lowerMask = mask.ToLower();
				foreach (Row row in mBuffor) {
					// Row text starts with the name in bold, so after splitting on the bold tags
					// element 1 is the lowercased name; the search matches the name only, not the
					// reference name or driver. For "<p wrap='none'><b>Truck 7</b><br/>..." the
					// parts are "<p wrap='none'>", "truck 7" and the rest.
					string[] contents = row.Cells[1].Text.ToLower().Split(new string[] { "<b>", "</b>" }, StringSplitOptions.RemoveEmptyEntries);
					if (contents[1].Contains(lowerMask)) {
						TableModel.Rows.Add(row);
					}
				}
			} else {
				foreach (Row row in mBuffor) {
					TableModel.Rows.Add(row);
				}
			}
			// Rows are rewritten in their unselected markup, because a row taken out and put back
			// may still carry the highlight colour set in OnSelectionChanged.
			RefreshSelects();
			EndUpdate();
			RecalcColumnSize();
		}

		/// <summary>
		/// Metoda pozwalająca sprawdzić czy podane IdMO istnieje już na liście.
		/// </summary>
		/// <param name="id">Sprawdzany identyfikator</param>
		/// <returns></returns>
		public bool ExistOnList(int id) {
			if (mBuffor.Count > 0) {
				foreach (Row row in mBuffor) {
					MOData m = row.Tag as MOData;
					if ((m != null) && m.IdMO == id) {
						return true;
					}
				}
			}
			return false;
		}

		private void RecalcColumnSize() {
			if (textColumn1 != null) {
				// The text column fills the width left beside the image column, less 4 pixels, and
				// is never narrower than 170 pixels.
				textColumn1.Width = Math.Max(ClientSize.Width - imageColumn1.Width - 4, 170);
				// If the rows may not fit in the client height, the width of a vertical scrollbar
				// is taken off so that no horizontal scrollbar appears. For example, a height of
				// 369 with row height 32 gives 11, so 11 or more rows shrink the column.
				if ((ClientSize.Height / TableModelObj.RowHeight) <= TableModelObj.Rows.Count) {
					// będzie pionowa listwa wewnątrz i trzeba zmiejszyć szerokość kolumny
					// w trakcie wpisywania nie wykrywało Count listy, uznano że nie wystąpi linia pionowa
					// a raczej wykryto że jest w porządku i tworzyło się poziome scrollowanie. Przy ręcznym
					// następnym odświerzeniu kliknięciu w aplikacji (zmiana karzetki), nie było problemu
					textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
				}
			}
		}

		private void TableObjects_Resize(object sender, EventArgs e) {
			RecalcColumnSize();
		}

		private void RefreshSelects() {
			if (TableModel.Rows.Count > 0) {
				foreach (Row row in TableModel.Rows) {
					MOData m = row.Tag as MOData;
					if (m != null) {
						if (mPreferDriverName) {
							row.Cells[1].Text = String.Format("<p wrap='none'><b>{2}</b><br/><font color='navy'>{1} [{0}]</font></p>", 
	                            GMarkupLabel.Normalize(m.RefName), GMarkupLabel.Normalize(m.Driver), GMarkupLabel.Normalize(m.MOName));
							// <p wrap='none'> - do wyeliminowania wyłamywania tekstu w nowym wierszu
							// <b></b> - czcionka pogrubiona
							// <br/> - łamanie
							// <font color='red'></font> - zmiana koloru czcionki
							// {0} - identyfikator (REF)
							// {1} - kierowca
							// {2} - Nazwa
						} else {
							row.Cells[1].Text = String.Format("<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>", 
	                            GMarkupLabel.Normalize(m.RefName), String.Format("#{0:00000}", m.IdMO), GMarkupLabel.Normalize(m.MOName) );
							// <p wrap='none'> - do wyeliminowania wyłamywania tekstu w nowym wierszu
							// <b></b> - czcionka pogrubiona
							// <br/> - łamanie
							// <font color='red'></font> - zmiana koloru czcionki
							// {0} - identyfikator (REF)
							// {1} - numer obiektu (IdMO)
							// {2} - Nazwa
						}
					}
				}
			}
		}

		/// <summary>
		/// The selected row is drawn with its whole text in the system highlight text colour.
		/// Markup is rewritten for the row losing selection and for the row gaining it, and only
		/// when exactly one row is involved on each side.
		/// </summary>
		private void OnSelectionChanged(object sender, SelectionEventArgs e) {
			if (e.OldSelectedIndicies.Length == 1) {
				// zaznaczono tylko jeden
				Row row = e.TableModel.Rows[e.OldSelectedIndicies[0]];
				if (row == null) {
					return;
				}
				MOData md = e.TableModel.Rows[e.OldSelectedIndicies[0]].Tag as MOData;
				if (mPreferDriverName) {
					row.Cells[1].Text = 
                        String.Format("<p wrap='none'><b>{2}</b><br/><font color='navy'>{1} [{0}]</font></p>", 
                            GMarkupLabel.Normalize(md.RefName), GMarkupLabel.Normalize(md.Driver), GMarkupLabel.Normalize(md.MOName) );
				} else {
					row.Cells[1].Text = String.Format("<p wrap='none'><b>{2}</b><br/><font color='gray'>{1}: {0}</font></p>", 
                        GMarkupLabel.Normalize(md.RefName), String.Format("#{0:00000}", md.IdMO), GMarkupLabel.Normalize(md.MOName) );
				}
			}
			if (e.NewSelectedIndicies.Length == 1) {
				// zaznaczono tylko jeden
				Row row = e.TableModel.Rows[e.NewSelectedIndicies[0]];
				MOData md = e.TableModel.Rows[e.NewSelectedIndicies[0]].Tag as MOData;
				// Turns the system highlight text colour into an HTML colour for the markup; for
				// example, white (255, 255, 255) gives "#FFFFFF".
				string hc = 
				 String.Format("#{0:X2}{1:X2}{2:X2}", 
								SystemColors.HighlightText.R,
								SystemColors.HighlightText.G,
								SystemColors.HighlightText.B);
				if (mPreferDriverName) {
					row.Cells[1].Text = 
                        String.Format("<p wrap='none'><font color='{3}'><b>{2}</b><br/>{1} [{0}]</font></p>",
                            GMarkupLabel.Normalize(md.RefName), GMarkupLabel.Normalize(md.Driver), GMarkupLabel.Normalize(md.MOName), hc);
					// <p wrap='none'> - do wyeliminowania wyłamywania tekstu w nowym wierszu
					// <b></b> - czcionka pogrubiona
					// <br/> - łamanie
					// <font color='red'></font> - zmiana koloru czcionki
					// {0} - identyfikator (REF)
					// {1} - kierowca
					// {2} - Nazwa
				} else {
					row.Cells[1].Text = 
                        String.Format("<p wrap='none'><font color='{3}'><b>{2}</b><br/>{1}: {0}</font></p>", 
                            GMarkupLabel.Normalize(md.RefName), 
                            String.Format("#{0:00000}", md.IdMO), 
                            GMarkupLabel.Normalize(md.MOName), hc) ;
					// <p wrap='none'> - do wyeliminowania wyłamywania tekstu w nowym wierszu
					// <b></b> - czcionka pogrubiona
					// <br/> - łamanie
					// <font color='red'></font> - zmiana koloru czcionki
					// {0} - identyfikator (REF)
					// {1} - numer obiektu (IdMO)
					// {2} - Nazwa
				}
			}
			
		}
		
		protected override AccessibleObject CreateAccessibilityInstance () {
			return new MObjectListAccessibleObject(this);
		}
		
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			XPTable.Models.Row row1 = new XPTable.Models.Row();
			this.ColumnModelObj = new XPTable.Models.ColumnModel();
			this.imageColumn1 = new XPTable.Models.ImageColumn();
			this.textColumn1 = new XPTable.Models.TextColumn();
			this.TableModelObj = new XPTable.Models.TableModel();
			this.ImageListVehicles = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ColumnModelObj
			// 
			this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
									this.imageColumn1,
									this.textColumn1});
			this.imageColumn1.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.imageColumn1.DrawText = false;
			this.imageColumn1.Width = 20;
			this.textColumn1.Width = 175;
			// 
			// TableModelObj
			// 
			this.TableModelObj.RowHeight = 32;
			row1.ChildIndex = 0;
			row1.Sortable = true;
			this.TableModelObj.Rows.AddRange(new XPTable.Models.Row[] {
									row1});
			// 
			// ImageListVehicles
			// 
			this.ImageListVehicles.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ImageListVehicles.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageListVehicles.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// MObjectList
			// 
			this.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.ColumnModel = ColumnModelObj;
			this.EnableWordWrap = true;
			this.FullRowSelect = true;
			this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.SelectionForeColor = System.Drawing.Color.Black;
			this.Size = new System.Drawing.Size(244, 369);
			this.TableModel = TableModelObj;
			this.UnfocusedSelectionBackColor = System.Drawing.Color.Transparent;
			this.UnfocusedSelectionForeColor = System.Drawing.Color.Black;
			this.SelectionChanged += new SelectionEventHandler(this.OnSelectionChanged);
			this.Resize += new System.EventHandler(this.TableObjects_Resize);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		
		public class MObjectListAccessibleObject : Control.ControlAccessibleObject {
			MObjectList List;
			
			public MObjectListAccessibleObject(MObjectList ctrl) : base(ctrl) {
				List = ctrl;
			}
			
			public override AccessibleRole Role {
				get {
					return AccessibleRole.List;
				}
			}
			
			public override AccessibleStates State {
				get {
					return AccessibleStates.ReadOnly;
				}
			}
			
			public override int GetChildCount() {
				return List.TableModel.Rows.Count;
			}

			public override AccessibleObject GetChild(int index) {
				if ((index >= 0) && (index < List.TableModel.Rows.Count))
					return new RowAccessibleObject(List, List.TableModel.Rows[index]);

				return null;
			}
		}
		
		#region RowAccessibleObject

		/// <summary>
		/// Represents the accessible object for a row of the MObjectList control.
		/// </summary>
		public class RowAccessibleObject : AccessibleObject {

			/// <summary>
			/// Mapped back to Table.
			/// </summary>
			readonly MObjectList List; 

			/// <summary>
			/// Item for this AccessibleObject.
			/// </summary>
			readonly Row RowItem;
			
			public RowAccessibleObject(MObjectList list, Row row) {
				List = list;
				RowItem = row;
			}

			/// <summary>
			/// Returns the parent list accessible object.
			/// </summary>
			private MObjectListAccessibleObject ListControl {
				get {
					return Parent as MObjectListAccessibleObject;
				}
			}

			/// <summary>
			/// The index is found by comparing references against GetChild. GetChild builds a new
			/// object on every call, so this match never succeeds and the result is always -1.
			/// </summary>
			internal int ID  {
				get {
					// Access using properties as list does not support child access by IList.IndexOf
					for (int i = 0; i < ListControl.GetChildCount(); i++) {
						if (ListControl.GetChild(i) == this) {
							return i;
						}
					}
					return -1;
				}
			}

			public override Rectangle Bounds {
				get {
					Rectangle rect = List.RowRect(RowItem);
					return List.RectangleToScreen(rect);
				}
			}

			public override string Name {
				get {
					// The accessible name is the raw markup text of the cell.
					return RowItem.Cells[1].Text;
				}
				set {
					RowItem.Cells[1].Text = value;
				}
			}

			public override AccessibleObject Parent {
				get {
					return List.AccessibilityObject;
				}
			}

			public override AccessibleRole Role {
				get {
					return AccessibleRole.Row;
				}
			}
			
			public override AccessibleStates State {
				get {
					AccessibleStates state = AccessibleStates.Selectable;

					// SelectedRow is -1 unless exactly one row is selected, so rows are reported
					// as selected only in single selection.
					if (List.SelectedRow == RowItem.Index) {
						state |= AccessibleStates.Selected;
					}
					return state;
				}
			}
		}
		#endregion RowAccessibleObject
	}
}

/*
 * A WinForms control that previews rows of imported tabular data before they are saved. Each row
 * becomes an ImportRecord, built from column positions given by an ImportFilter and lookups
 * through DataSearch. A fixed sequence of checks gives each record a status, and the records are
 * listed with an icon per status and a counter label per status. Init has to run after
 * ImportValues and ImportFilter are set, because that is where analysis and display happen.
 * LocalizeClients geocodes new or changed addresses through the map data service and attaches
 * contractor areas. Check then validates the chosen start date and the record states before the
 * caller proceeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo;
using FentaTo.Log;
using DevComp = DevComponents.DotNetBar;

namespace Torlafen.RoutePlanning.Sollenia
{
	/// <summary>
	/// Also acts as a canvas through ICanvas, whose Name is forwarded to the control's own Name at
	/// the end of the class.
	/// </summary>
	internal class PrivibexImportPreviewCanv: UserControl, LangTools.ILocalizable, ICanvas
	{
		#region Private fields
		/// <summary>
		/// Raw import rows, one list of cell strings per row. Row 0 is never turned into a record,
		/// and the rest are read by the column indices held in mFilter.
		/// </summary>
		private List<List<string>> mValues;
		/// <summary>
		/// Holds, for each record field, the index of the cell to read in a row of mValues. It must
		/// be set before Init, or no analysis runs.
		/// </summary>
		private ImportFilter mFilter = null;
		/// <summary>
		/// Records built from mValues, in row order. Duplicate detection, the counters, geocoding
		/// and the ListView rows all walk this list in that order.
		/// </summary>
		private List<ImportRecord> mRecords = new List<ImportRecord>();
		/// <summary>
		/// Set only after a geocoding pass returns results, and cleared by Init. LocalizeClients
		/// uses it to skip geocoding a second time.
		/// </summary>
		private bool mLocalized = false;
		/// <summary>
		/// Background colour for cells whose data is new or differs from the existing contractor.
		/// </summary>
		private Color mMarkColor = Color.WhiteSmoke;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView LvPreview;
		private System.Windows.Forms.Label LImportWeek;
		private System.Windows.Forms.DateTimePicker DtImportFrom;
		private System.Windows.Forms.ColumnHeader ColDepartment;
		private System.Windows.Forms.ColumnHeader ColSeller;
		private System.Windows.Forms.ColumnHeader ColContrID;
		private System.Windows.Forms.ColumnHeader ColShortName;
		private System.Windows.Forms.ColumnHeader ColName;
		private System.Windows.Forms.ColumnHeader ColPostCode;
		private System.Windows.Forms.ColumnHeader ColCity;
		private System.Windows.Forms.ColumnHeader ColStreet;
		private System.Windows.Forms.ColumnHeader ColPn;
		private System.Windows.Forms.ColumnHeader ColWt;
		private System.Windows.Forms.ColumnHeader ColSr;
		private System.Windows.Forms.ColumnHeader ColCz;
		private System.Windows.Forms.ColumnHeader ColPt;
		private System.Windows.Forms.ColumnHeader ColSo;
		private System.Windows.Forms.ColumnHeader ColState;
		private System.Windows.Forms.ImageList StateImgList;
		private DevComponents.DotNetBar.LabelX LSellerNotFound;
		private DevComponents.DotNetBar.LabelX LNoVehicle;
		private DevComponents.DotNetBar.LabelX LNoSellerAddress;
		private DevComponents.DotNetBar.LabelX LAddressFail;
		private DevComponents.DotNetBar.LabelX LOther;
		private DevComponents.DotNetBar.LabelX LOK;
		private DevComponents.DotNetBar.SuperTooltip Tooltips;
		private System.Windows.Forms.ColumnHeader ColStreetNumber;
		private DevComponents.DotNetBar.LabelX LNoDay;
		private DevComponents.DotNetBar.LabelX LAllRecords;
		private DevComponents.DotNetBar.LabelX LIDDuplicated;
		#endregion
		#region Construction
		/// <summary>
		/// Captions are localized at once, but images, the default date and the record analysis
		/// wait for Init.
		/// </summary>
		public PrivibexImportPreviewCanv()
		{
			InitializeComponent();
			Localize();
		}
		#endregion
		#region Public
		public void Localize()
		{
			// With no localizer the design-time captions and empty tooltips stay as they are.
			if (LangTools.LC.Localizer == null)
				return;

			ColDepartment.Text = LangTools.LC.Localizer["RoutePlan.LabelDepartment"];
			ColSeller.Text = LangTools.LC.Localizer["RoutePlan.LabelSeller"];
			ColContrID.Text = LangTools.LC.Localizer["RoutePlan.LabelClientID"];
			ColShortName.Text = LangTools.LC.Localizer["RoutePlan.LabelShortName"];
			ColName.Text = LangTools.LC.Localizer["CardFiles.LabelNameL2"];
			ColPostCode.Text = LangTools.LC.Localizer["CardFiles.LabelPostCode"];
			ColCity.Text = LangTools.LC.Localizer["CardFiles.LabelCity"];
			ColStreet.Text = LangTools.LC.Localizer["CardFiles.LabelStreet"];
			ColStreetNumber.Text = LangTools.LC.Localizer["CardFiles.LabelStreetNumber"];

			// Each counter label gets a tooltip naming the status it counts. The label text itself
			// holds only the number, set by CalculateStates.
			AddHint(LAllRecords, LangTools.LC.Localizer["CardFiles.ImportRecordCount"], null, "");
			AddHint(LOK, TranslateState(ImportRecordStatus.Ok), null, "");
			AddHint(LAddressFail, TranslateState(ImportRecordStatus.AddressFail), null, "");
			AddHint(LSellerNotFound, TranslateState(ImportRecordStatus.SellerNotFound), null, "");
			AddHint(LOther, TranslateState(ImportRecordStatus.Other), null, "");
			AddHint(LNoSellerAddress, TranslateState(ImportRecordStatus.NoSellerAddress), null, "");
			AddHint(LNoVehicle, TranslateState(ImportRecordStatus.NoVehicle), null, "");
			AddHint(LIDDuplicated, TranslateState(ImportRecordStatus.IDDuplicated), null, "");
			AddHint(LNoDay, TranslateState(ImportRecordStatus.NoDay), null, "");
		}

		public void Init()
		{
			// ShowRecords and RefreshRecord use (int)State as ImageIndex, so these images must be
			// added in the numeric order of ImportRecordStatus. Inserting or reordering one shifts
			// every icon after it.
			StateImgList.Images.Add(ResData.Properties.Resources.OKCircle16);//ImportRecordStatus.Ok
			StateImgList.Images.Add(ResData.Properties.Resources.ErrorUser16);//ImportRecordStatus.SellerNotFound
			StateImgList.Images.Add(ResData.Properties.Resources.Car);//ImportRecordStatus.NoVehicle
			StateImgList.Images.Add(ResData.Properties.Resources.AreaNotExist16);//ImportRecordStatus.NoSellerAddress
			StateImgList.Images.Add(ResData.Properties.Resources.MapGlobeRed16);//ImportRecordStatus.AddressFail
			StateImgList.Images.Add(ResData.Properties.Resources.AutoGenRep16);//ImportRecordStatus.NoDay
			StateImgList.Images.Add(ResData.Properties.Resources.Copy16);//ImportRecordStatus.IDDuplicated
			StateImgList.Images.Add(ResData.Properties.Resources.ErrorCircle16);//ImportRecordStatus.Other

			LAllRecords.Image = ResData.Properties.Resources.Counter16;
			LOK.Image = ResData.Properties.Resources.OKCircle16;
			LIDDuplicated.Image = ResData.Properties.Resources.Copy16;
			LAddressFail.Image = ResData.Properties.Resources.MapGlobeRed16;
			LSellerNotFound.Image = ResData.Properties.Resources.ErrorUser16;
			LOther.Image = ResData.Properties.Resources.ErrorCircle16;
			LNoSellerAddress.Image = ResData.Properties.Resources.AreaNotExist16;
			LNoVehicle.Image = ResData.Properties.Resources.Car;
			LNoDay.Image = ResData.Properties.Resources.AutoGenRep16;

			// Picks today if it is a Monday, otherwise the next Monday. Sunday takes one day
			// forward. Any other day first goes back by its DayOfWeek number to the preceding
			// Sunday, then forward 8 days: a Wednesday (3) moves back 3 and forward 8, to the
			// following Monday.
			DtImportFrom.Value = DateTime.Today;
			while (DtImportFrom.Value.DayOfWeek != DayOfWeek.Monday)
			{
				if (DtImportFrom.Value.DayOfWeek == DayOfWeek.Sunday)
					DtImportFrom.Value = DtImportFrom.Value.AddDays(1);
				else
					DtImportFrom.Value = DtImportFrom.Value.AddDays(-1 * ((int)DtImportFrom.Value.DayOfWeek)).AddDays(8);
			}

			// Analysis needs rows, a filter and at least one row beyond row 0's position in the
			// list. An empty list or a missing filter leaves the list and the counters untouched.
			if (mValues != null && mValues.Count > 0 && mFilter != null)
			{
				AnalizeRecords();
				ShowRecords();
			}
			// A fresh Init invalidates any earlier geocoding, so the next LocalizeClients runs
			// again.
			mLocalized = false;
		}

		/// <summary>
		/// Fires on a two-click activation. MultiSelect is off, so at most one row is selected, and
		/// the record comes back from the item's Tag.
		/// </summary>
		private void OnRecordItemActivate(object sender, EventArgs e)
		{
			if (LvPreview.SelectedItems.Count != 1)
				return;

			ImportRecord rec = LvPreview.SelectedItems[0].Tag as ImportRecord;
			FSolleniaEditRecord dialog = new FSolleniaEditRecord();
			dialog.Record = rec;
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			// After the dialog returns OK, the row is redrawn from the same record object and all
			// counters are recounted. GetRecordState is not run again here.
			RefreshRecord(LvPreview.SelectedItems[0], rec);
			CalculateStates();
		}
		#endregion
		#region Private
		/// <summary>
		/// The whole analysis is abandoned, keeping the previous records, if DataSearch.Refresh
		/// reports failure.
		/// </summary>
		private void AnalizeRecords()
		{
			if (!DataSearch.Refresh())
				return;

			mRecords.Clear();
			// Starts at 1, so row 0 never becomes a record. RecordNumber keeps the row's index in
			// mValues.
			for (int i = 1; i < mValues.Count; ++i)
			{
				List<string> values = mValues[i];

				ImportRecord rec = LoadRecord(values);
				rec.RecordNumber = i;
				// Each state is computed before the record is added. The duplicate check therefore
				// sees only earlier rows, and the first occurrence of an ID is not flagged.
				GetRecordState(rec);
				mRecords.Add(rec);
			}

			CalculateStates();
		}

		/// <summary>
		/// Every index in mFilter must be valid for the row, or the list indexer throws. The seller
		/// cell feeds three lookups, and ForeignID is derived from department plus client ID.
		/// </summary>
		private ImportRecord LoadRecord(List<string> lv)
		{
			ImportRecord rec = new ImportRecord();
			rec.Department = lv[mFilter.Department];
			rec.IdWorker = DataSearch.GetWorkerID(lv[mFilter.Seller]);
			rec.Seller = lv[mFilter.Seller];
			rec.WorkerArea = DataSearch.GetWorkerArea(lv[mFilter.Seller]);
			rec.IdMeasureObject = DataSearch.GetMeasureObjectID(rec.IdWorker);
            rec.ForeignID = DataSearch.MakeForeignID(rec.Department, lv[mFilter.ClientID]);
			rec.Contractor = DataSearch.FindContractor(rec.ForeignID);
			rec.IdTag = DataSearch.GetTag(rec.Department);

			rec.ShortName = lv[mFilter.ShortName];
			rec.Name = lv[mFilter.Name];
			rec.City = lv[mFilter.City];
			rec.PostCode = lv[mFilter.PostCode];
			rec.Street = lv[mFilter.Street];
			rec.StreetNumber = lv[mFilter.StreetNumber];

			// Six entries, Monday to Saturday, matching the six day columns shown from index 10
			// onward.
			rec.Days[0] = DataSearch.GetInt(lv[mFilter.Monday]);
			rec.Days[1] = DataSearch.GetInt(lv[mFilter.Tuesday]);
			rec.Days[2] = DataSearch.GetInt(lv[mFilter.Wednesday]);
			rec.Days[3] = DataSearch.GetInt(lv[mFilter.Thursday]);
			rec.Days[4] = DataSearch.GetInt(lv[mFilter.Friday]);
			rec.Days[5] = DataSearch.GetInt(lv[mFilter.Saturday]);

			return rec;
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure sets the state and stops. A record
		/// passing every check keeps the State it already had.
		/// </summary>
		private void GetRecordState(ImportRecord rec)
		{
			// A zero ForeignID is classed as Other before the duplicate test, so zero IDs are
			// never reported as duplicates.
			if (rec.ForeignID == 0)
			{
				rec.State = ImportRecordStatus.Other;
				return;
			}

			// Compares against all earlier records whatever their own state, so a later copy of an
			// already failing ID is still IDDuplicated.
			foreach (ImportRecord r	in mRecords)
			{
				if (rec.ForeignID == r.ForeignID)
				{	
					rec.State = ImportRecordStatus.IDDuplicated;
					return;
				}
			}

			if (!rec.IdWorker.HasValue)
			{
				rec.State = ImportRecordStatus.SellerNotFound;
				return;
			}

			if (!rec.IdMeasureObject.HasValue)
			{
				rec.State = ImportRecordStatus.NoVehicle;
				return;
			}

			if (rec.WorkerArea == null)
			{
				rec.State = ImportRecordStatus.NoSellerAddress;
				return;
			}

			if (String.IsNullOrEmpty(rec.City) || String.IsNullOrEmpty(rec.PostCode))
			{
				rec.State = ImportRecordStatus.AddressFail;
				return;
			}

			// The postcode must be exactly 6 characters with its first '-' at index 2. For example
			// "12-345" passes, while "12345-" fails because IndexOf returns 5.
			if (rec.PostCode.Length !=  6 
				|| rec.PostCode.IndexOf('-') != 2)
			{
				rec.State = ImportRecordStatus.AddressFail;
				return;
			}

			// Every other character must be a digit or '-'. "1a-345" fails at index 1.
			for (int i = 0; i < rec.PostCode.Length; ++i)
			{
				if (rec.PostCode[i] < '0' || rec.PostCode[i] > '9')
				{
					if (rec.PostCode[i] != '-')
					{
						rec.State = ImportRecordStatus.AddressFail;
						return;
					}
				}
			}

			// At least one of the six day values must be positive. All zeros or negatives give
			// NoDay.
			bool dayFound = false;
			for (int i = 0; i < rec.Days.Length; ++i)
			{
				if (rec.Days[i] > 0)
				{
					dayFound = true;
					break;
				}
			}
			if (!dayFound)
				rec.State = ImportRecordStatus.NoDay;
		}

		/// <summary>
		/// Counts records per state by using the state's numeric value as an array index, so every
		/// state value must lie in 0..7.
		/// </summary>
		private void CalculateStates()
		{
			int[] counter = new int[8];
			foreach (ImportRecord r in mRecords)
			{
				counter[(int)r.State] += 1;
			}

			// The leading space separates the number from the label's image.
			LAllRecords.Text = String.Format(" {0}", mRecords.Count);
			LOK.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.Ok]);
			LIDDuplicated.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.IDDuplicated]);
			LAddressFail.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.AddressFail]);
			LSellerNotFound.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.SellerNotFound]);
			LOther.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.Other]);
			LNoSellerAddress.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.NoSellerAddress]);
			LNoVehicle.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.NoVehicle]);
			LNoDay.Text = String.Format(" {0}", counter[(int)ImportRecordStatus.NoDay]);
		}

		/// <summary>
		/// Rebuilds every row. Subitems are added in column order: state, department, seller, ID,
		/// short name, name, postcode, city, street, number, then days at 10–15. The index-based
		/// colouring below and RefreshRecord depend on that layout.
		/// </summary>
		private void ShowRecords()
		{
			LvPreview.Items.Clear();
			foreach (ImportRecord rec in mRecords)
			{
				ListViewItem lvItem = LvPreview.Items.Add(TranslateState(rec.State));
				lvItem.SubItems.Add(rec.Department);
				lvItem.SubItems.Add(rec.Seller);
				// Only the low 32 bits of ForeignID are displayed, and a non-positive ID shows as
				// an empty cell.
				if (rec.ForeignID > 0)
					lvItem.SubItems.Add((rec.ForeignID & 0xFFFFFFFF).ToString());
				else 
					lvItem.SubItems.Add("");
				lvItem.SubItems.Add(rec.ShortName);
				lvItem.SubItems.Add(rec.Name);
				lvItem.SubItems.Add(rec.PostCode);
				lvItem.SubItems.Add(rec.City);
				lvItem.SubItems.Add(rec.Street);
				lvItem.SubItems.Add(rec.StreetNumber);
				for (int day = 0; day < rec.Days.Length; ++day)
				{
					if (rec.Days[day] > 0) lvItem.SubItems.Add(rec.Days[day].ToString());
					else lvItem.SubItems.Add("");
				}

				lvItem.ImageIndex = (int)rec.State;
				// Without this, the per-subitem BackColor and ForeColor set below and in
				// RefreshRecords would be ignored.
				lvItem.UseItemStyleForSubItems = false;
				lvItem.Tag = rec;

				// Only Ok rows are highlighted. With no existing contractor the whole row is
				// marked. Otherwise name columns 4–5 and address columns 6–9 are marked
				// separately, depending on which part differs.
				if (rec.State == ImportRecordStatus.Ok)
				{
					if (rec.Contractor == null)
					{
						for (int i = 0; i < LvPreview.Columns.Count; ++ i)
							lvItem.SubItems[i].BackColor = mMarkColor;
					}
					else
					{
						if (rec.ContractorChanged())
							for (int n = 4; n <= 5; ++n)
								lvItem.SubItems[n].BackColor = mMarkColor;
						if (rec.AddressChanged())
							for (int n = 6; n <= 9; ++n)
								lvItem.SubItems[n].BackColor = mMarkColor;
					}
				}
			}
		}

		/// <summary>
		/// Falls back to the enum member's name when no localizer exists, and returns an empty
		/// string for a value outside the listed cases.
		/// </summary>
		private string TranslateState(ImportRecordStatus status)
		{
			if (LangTools.LC.Localizer == null)
				return status.ToString();
			switch (status)
			{
				case ImportRecordStatus.Ok:
					return LangTools.LC.Localizer["RoutePlan.ImportRecOk"];
				case ImportRecordStatus.SellerNotFound:
					return LangTools.LC.Localizer["RoutePlan.ImportRecSellerNotFound"];
				case ImportRecordStatus.NoSellerAddress:
					return LangTools.LC.Localizer["RoutePlan.ImportRecNoSellerAddress"];
				case ImportRecordStatus.NoVehicle:
					return LangTools.LC.Localizer["RoutePlan.ImportRecNoVehicle"];
				case ImportRecordStatus.AddressFail:
					return LangTools.LC.Localizer["RoutePlan.ImportRecAddressFail"];
				case ImportRecordStatus.NoDay:
					return LangTools.LC.Localizer["RoutePlan.ImportRecDayFail"];
				case ImportRecordStatus.IDDuplicated:
					return LangTools.LC.Localizer["RoutePlan.ImportRecIDDuplicated"];
				case ImportRecordStatus.Other:
					return LangTools.LC.Localizer["RoutePlan.ImportRecOther"];
			}
			return "";
		}

		/// <summary>
		/// Runs in order: the date must be a Monday, at least one record must be Ok, and if any
		/// record is not Ok the user must confirm with Yes. Each failure shows its own message and
		/// returns false.
		/// </summary>
		internal bool Check()
		{
			if (DtImportFrom.Value.DayOfWeek != DayOfWeek.Monday)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.SelectMonday"], LangTools.LC.Localizer["RoutePlan.Import"],
				                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			int nOk = 0;
			foreach (ImportRecord rec in mRecords)
			{
				if (rec.State == ImportRecordStatus.Ok)
					nOk += 1;
			}

			if (nOk == 0)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.NoRecordsToSave"], LangTools.LC.Localizer["RoutePlan.Import"],
				                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			if (mRecords.Count > nOk)
			{
				if (TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.RecordsNotOkQuestion"],
				                        LangTools.LC.Localizer["RoutePlan.Import"], 
				                        MessageBoxButtons.YesNo, 
				                        MessageBoxIconA.Question) == DialogResult.No)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true at once if geocoding already completed since the last Init. A run made by
		/// this call returns false, even when it succeeds.
		/// </summary>
		internal bool LocalizeClients()
		{
			if (mLocalized)
				return true;

			TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.StartLocalizeInfo"],
			                    LangTools.LC.Localizer["RoutePlan.Import"],
			                    MessageBoxButtons.OK,
			                    MessageBoxIconA.Information);

			// The original cursor is restored after LocalizeRecords, which catches its own
			// exceptions, so the wait cursor is not left behind.
			Cursor orgCur = Cursor;
			Cursor = Cursors.WaitCursor;
			int failCnt = 0;

			LocalizeRecords(ref failCnt);
			Cursor = orgCur;

			// Stays false if the map service is missing, returned nothing or threw, and then only
			// the counters are recalculated.
			if (mLocalized)
			{
				if (failCnt > 0)
					TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.AddressFailInfo"],
					                    LangTools.LC.Localizer["RoutePlan.Import"],
				                        MessageBoxButtons.OK,
				                        MessageBoxIconA.Information);
				else
					TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.LocalizeEndInfo"],
					                    LangTools.LC.Localizer["RoutePlan.Import"],
				                        MessageBoxButtons.OK,
				                        MessageBoxIconA.Information);
				RefreshRecords();
			}
			CalculateStates();
			return false;
		}

		/// <summary>
		/// Works in two passes that must pick the same records in the same order. The first
		/// collects one address per Ok, not Changed record that has no contractor or whose address
		/// changed. The second walks those records again and consumes the geocode results by a
		/// running index, so changing either filter misaligns results with records.
		/// </summary>
		private bool LocalizeRecords(ref int failCnt)
		{
			IMapDataService svr = Maps.MInf.ModInfo.GetMapDataSource();
			if (svr == null)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.NotMapConnection"], LangTools.LC.Localizer["RoutePlan.Import"],
			                        MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			List<MapInterface.PointToLocalize> localize = new List<MapInterface.PointToLocalize>();
			foreach (ImportRecord rec in mRecords)
			{
				// Records marked Changed are left out of geocoding in both passes.
				if (rec.State != ImportRecordStatus.Ok || rec.Changed)
					continue;

				if (rec.Contractor == null || rec.AddressChanged())
				{
					MapInterface.PointToLocalize p = new MapInterface.PointToLocalize();
					p.Country = "Polska";
					p.Zip = rec.PostCode ?? "";
					p.City = rec.City ?? "";
					p.Street = rec.Street ?? "";
					p.StreetNumber = rec.StreetNumber ?? "";
					localize.Add(p);
				}
			}
			
			try
			{
				// A result is accepted only when both the zip code and city flags are set in its
				// Information. A street-level-only match without them fails.
				MapInterface.GeocodeLevel levels = MapInterface.GeocodeLevel.ZipCode | MapInterface.GeocodeLevel.City;
				List<MapInterface.GeocodePositionPoint> results = svr.Geocode(localize, false);
				if (results != null)
				{
					// The area gets a second point lying this far south in latitude of the
					// geocoded point, with the same longitude.
					double diff = 0.0014;
					int resInd = 0;
					foreach (ImportRecord rec in mRecords)
					{
						if (rec.State != ImportRecordStatus.Ok || rec.Changed)
							continue;

						if (rec.Contractor == null)
						{
							MapInterface.GeocodePositionPoint res = results[resInd];
							rec.GeoLevel = res.Information;
							if ((res.Information & levels) == levels)
							{
								// A new contractor is created first, because the area is attached
								// to rec.Contractor afterwards.
								rec.CreateContractor();

								AreaObj area = new AreaObj();
								area.IdAreaType = 3;
								if (rec.IdTag != null)
								{
									area.TagsList.Add(rec.IdTag.Value);
									area.TagsLoaded = true;
								}
								area.Name = rec.Trim(rec.Name, 50);
								area.Info = rec.Trim(String.Format("{0} {1}, {2} {3}", rec.PostCode, rec.City, rec.Street, rec.StreetNumber), 256);
								area.Tolerance = 10;
								area.Points.Add(new AreaObj.AreaPointObj(1, res.Longitude, res.Latitude));
								area.Points.Add(new AreaObj.AreaPointObj(2, res.Longitude, res.Latitude - diff));

								rec.Contractor.ContrArea = area;
							}
							else
							{
								// Downgrading to AddressFail removes the record from the Ok count
								// used by Check. failCnt chooses the closing message in
								// LocalizeClients.
								rec.State = ImportRecordStatus.AddressFail;
								failCnt += 1;
							}

							resInd += 1;
						}
						else if (rec.AddressChanged())
						{
							MapInterface.GeocodePositionPoint res = results[resInd];
							rec.GeoLevel = res.Information;
							if ((res.Information & levels) == levels)
							{
								AreaObj area = new AreaObj();
								area.IdAreaType = 3;
								if (rec.IdTag != null)
								{
									area.TagsList.Add(rec.IdTag.Value);
									area.TagsLoaded = true;
								}
								area.Name = rec.Trim(rec.Name, 50);
								area.Info = rec.Trim(String.Format("{0} {1}, {2} {3}", rec.PostCode, rec.City, rec.Street, rec.StreetNumber), 256);
								area.Tolerance = 10;
								area.Points.Add(new AreaObj.AreaPointObj(1, res.Longitude, res.Latitude));
								area.Points.Add(new AreaObj.AreaPointObj(2, res.Longitude, res.Latitude - diff));
								((BaseCacheObj)area).Index = ((BaseCacheObj)rec.Contractor.ContrArea).Index;
								rec.Contractor.ContrArea = area;
							}
							else
							{
								rec.State = ImportRecordStatus.AddressFail;
								failCnt += 1;
							}

							resInd += 1;
						}
					}
					// Set only once every result has been matched to its record. A null result or
					// an exception leaves the flag false.
					mLocalized = true;
				}
				else
				{
					TorlafenMessageBox.Show(LangTools.LC.Localizer["RoutePlan.LocalizeError"], LangTools.LC.Localizer["RoutePlan.Import"],
				                        MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(ex.Message, LangTools.LC.Localizer["Messages.Error"], 
				                    MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Updates rows in place after geocoding. Failed rows get the new icon and text. Ok rows
		/// get their change marks, and each address cell whose level flag is missing from GeoLevel
		/// is drawn in red: postcode, city, street or number.
		/// </summary>
		private void RefreshRecords()
		{
			foreach (ListViewItem item in LvPreview.Items)
			{
				ImportRecord rec = item.Tag as ImportRecord;
				if (rec.State == ImportRecordStatus.AddressFail)
				{
					item.ImageIndex = (int)rec.State;
					item.Text = TranslateState(rec.State);
				}
				if (rec.State == ImportRecordStatus.Ok)
				{
					if (rec.ContractorChanged())
						for (int i = 4; i <= 5; ++i)
							item.SubItems[i].BackColor = mMarkColor;
					if (rec.AddressChanged())
					{
						for (int i = 6; i <= 9; ++i)
							item.SubItems[i].BackColor = mMarkColor;

						if ((rec.GeoLevel & MapInterface.GeocodeLevel.ZipCode) == 0)
							item.SubItems[6].ForeColor = Color.Red;
						if ((rec.GeoLevel & MapInterface.GeocodeLevel.City) == 0)
							item.SubItems[7].ForeColor = Color.Red;
						if ((rec.GeoLevel & MapInterface.GeocodeLevel.Street) == 0)
							item.SubItems[8].ForeColor = Color.Red;
						if ((rec.GeoLevel & MapInterface.GeocodeLevel.StreetNumber) == 0)
							item.SubItems[9].ForeColor = Color.Red;
					}
				}
			}

			LvPreview.Refresh();
		}

		/// <summary>
		/// Rewrites an existing row through the same subitem indices that ShowRecords creates. It
		/// relies on that layout, including days at 10 + day.
		/// </summary>
		private void RefreshRecord(ListViewItem item, ImportRecord rec)
		{
			item.SubItems[0].Text = TranslateState(rec.State);
			item.SubItems[1].Text = rec.Department;
			item.SubItems[2].Text = rec.Seller;
			if (rec.ForeignID > 0)
				item.SubItems[3].Text = (rec.ForeignID & 0xFFFFFFFF).ToString();
			else 
				item.SubItems[3].Text = "";
			item.SubItems[4].Text = rec.ShortName;
			item.SubItems[5].Text = rec.Name;
			item.SubItems[6].Text = rec.PostCode;
			item.SubItems[7].Text = rec.City;
			item.SubItems[8].Text = rec.Street;
			item.SubItems[9].Text = rec.StreetNumber;
			for (int day = 0; day < rec.Days.Length; ++day)
			{
				if (rec.Days[day] > 0) item.SubItems[10 + day].Text = rec.Days[day].ToString();
				else item.SubItems[10 + day].Text = "";
			}

			item.ImageIndex = (int)rec.State;
			item.UseItemStyleForSubItems = false;
			item.Tag = rec;

			if (rec.State == ImportRecordStatus.Ok)
			{
				if (rec.Contractor == null)
				{
					for (int i = 0; i < LvPreview.Columns.Count; ++ i)
						item.SubItems[i].BackColor = mMarkColor;
				}
				else
				{
					if (rec.ContractorChanged())
						for (int n = 4; n <= 5; ++n)
							item.SubItems[n].BackColor = mMarkColor;
					if (rec.AddressChanged())
						for (int n = 6; n <= 9; ++n)
							item.SubItems[n].BackColor = mMarkColor;
				}
			}
		}

		/// <summary>
		/// Shows the title as the tooltip header, with footer and body text, on a lemon-coloured
		/// SuperTooltip.
		/// </summary>
		void AddHint(System.ComponentModel.IComponent component, string title, string foot, string hint)
		{
			Tooltips.SetSuperTooltip(component, new DevComp.SuperTooltipInfo(title, foot, hint, null, null, 
			                                                                 DevComp.eTooltipColor.Lemon));
		}
		#endregion
		#region Properties
		/// <summary>
		/// Must be assigned before Init. Row 0 is not analysed.
		/// </summary>
		public List<List<string>> ImportValues
		{
			get { return mValues; }
			set { mValues = value; }
		}
		
		public ImportFilter ImportFilter
		{
			get { return mFilter; }
			set { mFilter = value; }
		}
		
		/// <summary>
		/// Returns the live list, so the caller sees the states and contractors set by analysis,
		/// editing and geocoding.
		/// </summary>
		public List<ImportRecord> Records
		{
			get { return mRecords; }
		}

		/// <summary>
		/// Not guaranteed to be a Monday until Check has passed.
		/// </summary>
		public DateTime ImportFrom
		{
			get { return DtImportFrom.Value; }
		}
		#endregion
		#region Dispose
    	/// <summary>
    	/// Disposes the designer container, which owns the state image list.
    	/// </summary>
    	protected override void Dispose(bool disposing)
    	{
    		if (disposing && (components != null))
    		{
    			components.Dispose();
    		}
    		base.Dispose(disposing);
    	}
    	#endregion
		#region InitializeComponent
    	/// <summary>
    	/// The order of columns added to LvPreview sets the subitem indices used throughout the
    	/// class. State is column 0 and the day columns are 10–15.
    	/// </summary>
    	private void InitializeComponent()
    	{
			this.components = new System.ComponentModel.Container();
			this.LvPreview = new System.Windows.Forms.ListView();
			this.ColState = new System.Windows.Forms.ColumnHeader();
			this.ColDepartment = new System.Windows.Forms.ColumnHeader();
			this.ColSeller = new System.Windows.Forms.ColumnHeader();
			this.ColContrID = new System.Windows.Forms.ColumnHeader();
			this.ColShortName = new System.Windows.Forms.ColumnHeader();
			this.ColName = new System.Windows.Forms.ColumnHeader();
			this.ColPostCode = new System.Windows.Forms.ColumnHeader();
			this.ColCity = new System.Windows.Forms.ColumnHeader();
			this.ColStreet = new System.Windows.Forms.ColumnHeader();
			this.ColStreetNumber = new System.Windows.Forms.ColumnHeader();
			this.ColPn = new System.Windows.Forms.ColumnHeader();
			this.ColWt = new System.Windows.Forms.ColumnHeader();
			this.ColSr = new System.Windows.Forms.ColumnHeader();
			this.ColCz = new System.Windows.Forms.ColumnHeader();
			this.ColPt = new System.Windows.Forms.ColumnHeader();
			this.ColSo = new System.Windows.Forms.ColumnHeader();
			this.StateImgList = new System.Windows.Forms.ImageList(this.components);
			this.LImportWeek = new System.Windows.Forms.Label();
			this.DtImportFrom = new System.Windows.Forms.DateTimePicker();
			this.LSellerNotFound = new DevComponents.DotNetBar.LabelX();
			this.LNoVehicle = new DevComponents.DotNetBar.LabelX();
			this.LNoSellerAddress = new DevComponents.DotNetBar.LabelX();
			this.LAddressFail = new DevComponents.DotNetBar.LabelX();
			this.LOther = new DevComponents.DotNetBar.LabelX();
			this.LOK = new DevComponents.DotNetBar.LabelX();
			this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
			this.LNoDay = new DevComponents.DotNetBar.LabelX();
			this.LAllRecords = new DevComponents.DotNetBar.LabelX();
			this.LIDDuplicated = new DevComponents.DotNetBar.LabelX();
			this.SuspendLayout();
			// 
			// LvPreview
			// 
			this.LvPreview.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.LvPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.LvPreview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.ColState,
									this.ColDepartment,
									this.ColSeller,
									this.ColContrID,
									this.ColShortName,
									this.ColName,
									this.ColPostCode,
									this.ColCity,
									this.ColStreet,
									this.ColStreetNumber,
									this.ColPn,
									this.ColWt,
									this.ColSr,
									this.ColCz,
									this.ColPt,
									this.ColSo});
			this.LvPreview.FullRowSelect = true;
			this.LvPreview.GridLines = true;
			this.LvPreview.HideSelection = false;
			this.LvPreview.Location = new System.Drawing.Point(3, 31);
			this.LvPreview.MultiSelect = false;
			this.LvPreview.Name = "LvPreview";
			this.LvPreview.Size = new System.Drawing.Size(848, 203);
			this.LvPreview.SmallImageList = this.StateImgList;
			this.LvPreview.TabIndex = 0;
			this.LvPreview.UseCompatibleStateImageBehavior = false;
			this.LvPreview.View = System.Windows.Forms.View.Details;
			this.LvPreview.ItemActivate += new System.EventHandler(this.OnRecordItemActivate);
			// 
			// ColState
			// 
			this.ColState.Text = "Stan";
			this.ColState.Width = 100;
			// 
			// ColDepartment
			// 
			this.ColDepartment.Text = "Oddział";
			this.ColDepartment.Width = 70;
			// 
			// ColSeller
			// 
			this.ColSeller.Text = "Przedstawiciel";
			this.ColSeller.Width = 120;
			// 
			// ColContrID
			// 
			this.ColContrID.Text = "ID";
			// 
			// ColShortName
			// 
			this.ColShortName.Text = "Nazwa skrócona";
			this.ColShortName.Width = 90;
			// 
			// ColName
			// 
			this.ColName.Text = "Nazwa";
			this.ColName.Width = 150;
			// 
			// ColPostCode
			// 
			this.ColPostCode.Text = "Kod pocztowy";
			this.ColPostCode.Width = 70;
			// 
			// ColCity
			// 
			this.ColCity.Text = "Miejscowość";
			this.ColCity.Width = 80;
			// 
			// ColStreet
			// 
			this.ColStreet.Text = "Ulica";
			this.ColStreet.Width = 120;
			// 
			// ColStreetNumber
			// 
			this.ColStreetNumber.Text = "Numer";
			// 
			// ColPn
			// 
			this.ColPn.Text = "Pn";
			this.ColPn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColPn.Width = 40;
			// 
			// ColWt
			// 
			this.ColWt.Text = "Wt";
			this.ColWt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColWt.Width = 40;
			// 
			// ColSr
			// 
			this.ColSr.Text = "Śr";
			this.ColSr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColSr.Width = 40;
			// 
			// ColCz
			// 
			this.ColCz.Text = "Czw";
			this.ColCz.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColCz.Width = 40;
			// 
			// ColPt
			// 
			this.ColPt.Text = "Pt";
			this.ColPt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColPt.Width = 40;
			// 
			// ColSo
			// 
			this.ColSo.Text = "So";
			this.ColSo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColSo.Width = 40;
			// 
			// StateImgList
			// 
			this.StateImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.StateImgList.ImageSize = new System.Drawing.Size(16, 16);
			this.StateImgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LImportWeek
			// 
			this.LImportWeek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LImportWeek.Location = new System.Drawing.Point(3, 237);
			this.LImportWeek.Name = "LImportWeek";
			this.LImportWeek.Size = new System.Drawing.Size(105, 23);
			this.LImportWeek.TabIndex = 1;
			this.LImportWeek.Text = "Import od dnia:";
			this.LImportWeek.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DtImportFrom
			// 
			this.DtImportFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.DtImportFrom.Location = new System.Drawing.Point(114, 240);
			this.DtImportFrom.Name = "DtImportFrom";
			this.DtImportFrom.Size = new System.Drawing.Size(170, 20);
			this.DtImportFrom.TabIndex = 2;
			// 
			// LSellerNotFound
			// 
			this.LSellerNotFound.BackgroundStyle.Class = "";
			this.LSellerNotFound.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LSellerNotFound.Location = new System.Drawing.Point(279, 3);
			this.LSellerNotFound.Name = "LSellerNotFound";
			this.LSellerNotFound.Size = new System.Drawing.Size(85, 23);
			this.LSellerNotFound.TabIndex = 3;
			this.LSellerNotFound.Text = " -";
			// 
			// LNoVehicle
			// 
			this.LNoVehicle.BackgroundStyle.Class = "";
			this.LNoVehicle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LNoVehicle.Location = new System.Drawing.Point(370, 3);
			this.LNoVehicle.Name = "LNoVehicle";
			this.LNoVehicle.Size = new System.Drawing.Size(85, 23);
			this.LNoVehicle.TabIndex = 4;
			this.LNoVehicle.Text = " -";
			// 
			// LNoSellerAddress
			// 
			this.LNoSellerAddress.BackgroundStyle.Class = "";
			this.LNoSellerAddress.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LNoSellerAddress.Location = new System.Drawing.Point(461, 3);
			this.LNoSellerAddress.Name = "LNoSellerAddress";
			this.LNoSellerAddress.Size = new System.Drawing.Size(85, 23);
			this.LNoSellerAddress.TabIndex = 5;
			this.LNoSellerAddress.Text = " -";
			// 
			// LAddressFail
			// 
			this.LAddressFail.BackgroundStyle.Class = "";
			this.LAddressFail.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LAddressFail.Location = new System.Drawing.Point(552, 3);
			this.LAddressFail.Name = "LAddressFail";
			this.LAddressFail.Size = new System.Drawing.Size(85, 23);
			this.LAddressFail.TabIndex = 6;
			this.LAddressFail.Text = " -";
			// 
			// LOther
			// 
			this.LOther.BackgroundStyle.Class = "";
			this.LOther.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LOther.Location = new System.Drawing.Point(734, 3);
			this.LOther.Name = "LOther";
			this.LOther.Size = new System.Drawing.Size(85, 23);
			this.LOther.TabIndex = 7;
			this.LOther.Text = " -";
			// 
			// LOK
			// 
			this.LOK.BackColor = System.Drawing.SystemColors.Control;
			this.LOK.BackgroundStyle.Class = "";
			this.LOK.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LOK.Location = new System.Drawing.Point(188, 3);
			this.LOK.Name = "LOK";
			this.LOK.Size = new System.Drawing.Size(85, 23);
			this.LOK.TabIndex = 8;
			this.LOK.Text = " -";
			// 
			// Tooltips
			// 
			this.Tooltips.HoverDelayMultiplier = 1;
			this.Tooltips.IgnoreFormActiveState = true;
			this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			// 
			// LNoDay
			// 
			this.LNoDay.BackgroundStyle.Class = "";
			this.LNoDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LNoDay.Location = new System.Drawing.Point(643, 3);
			this.LNoDay.Name = "LNoDay";
			this.LNoDay.Size = new System.Drawing.Size(85, 23);
			this.LNoDay.TabIndex = 9;
			this.LNoDay.Text = " -";
			// 
			// LAllRecords
			// 
			this.LAllRecords.BackgroundStyle.Class = "";
			this.LAllRecords.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LAllRecords.Location = new System.Drawing.Point(6, 3);
			this.LAllRecords.Name = "LAllRecords";
			this.LAllRecords.Size = new System.Drawing.Size(85, 23);
			this.LAllRecords.TabIndex = 10;
			this.LAllRecords.Text = " -";
			// 
			// LIDDuplicated
			// 
			this.LIDDuplicated.BackgroundStyle.Class = "";
			this.LIDDuplicated.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LIDDuplicated.Location = new System.Drawing.Point(97, 3);
			this.LIDDuplicated.Name = "LIDDuplicated";
			this.LIDDuplicated.Size = new System.Drawing.Size(85, 23);
			this.LIDDuplicated.TabIndex = 11;
			this.LIDDuplicated.Text = " -";
			// 
			// PrivibexImportPreviewCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LIDDuplicated);
			this.Controls.Add(this.LAllRecords);
			this.Controls.Add(this.LNoDay);
			this.Controls.Add(this.LOK);
			this.Controls.Add(this.LOther);
			this.Controls.Add(this.LAddressFail);
			this.Controls.Add(this.LNoSellerAddress);
			this.Controls.Add(this.LNoVehicle);
			this.Controls.Add(this.LSellerNotFound);
			this.Controls.Add(this.DtImportFrom);
			this.Controls.Add(this.LImportWeek);
			this.Controls.Add(this.LvPreview);
			this.Name = "ImportPreviewCanv";
			this.Size = new System.Drawing.Size(854, 269);
			this.ResumeLayout(false);
		}
		#endregion
		#region For ICanvas
		/// <summary>
		/// Forwards the canvas name to the control's Name property in both directions.
		/// </summary>
		string ICanvas.Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}
		#endregion
	}
}

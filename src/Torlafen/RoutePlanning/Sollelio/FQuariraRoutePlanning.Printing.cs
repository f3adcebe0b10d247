/*
 * Builds the printable form of a planned route and prepares this form's colors, icons, send-state
 * combo and document grid columns. FillPrintHeader makes the report header from the measure-object
 * cache and the route start date. FillPrintTable walks mCurrentPoints and flattens each point's
 * documents into multi-line text cells of the shared mDataTable, which it clears and refills on
 * each call. AddColumns goes through the AddColumn overloads, which look up saved settings by the
 * index a column will get, so the order of the calls fixes which saved width and visibility each
 * column receives.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using XPTable.Models;
using DevComponents.DotNetBar;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning.Sollelio {
	public partial class FQuariraRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize {
		#region Public functions
		/// <summary>
		/// The header is always portrait. RepParamsLine1 is set only when the cache exists and
		/// holds route.IdMO; otherwise it keeps whatever FillMembers gave it. IdMO.Value and
		/// StartTime.Value are read without null checks, so the route must carry both.
		/// </summary>
		public MSRepViewHeader FillPrintHeader(BasePlanRoute route) {
			MSRepViewHeader hdr = new MSRepViewHeader();
			hdr.FillMembers();

			hdr.Landscape = false;
			hdr.RepSymbol = "Sollelio";

			// The cast uses "as", so a cache of another type yields null and the first parameter
			// line is skipped rather than throwing.
			MeasureObjectsCache qCach = AGS.CacheMgr.GetCache(DataTypes.CardFiles.cfMOCar) as MeasureObjectsCache;
			MeasureObjectObj qMOObj;
			if(qCach != null) {
				qMOObj = qCach.GetItem(route.IdMO.Value);
				if(qMOObj != null) {
					hdr.RepParamsLine1 = string.Format("{0}, {1}", qMOObj.RefName, qMOObj.Name);
				}
			}
			// The start time is converted to local time before formatting, so a UTC time late in
			// the evening can print as the next local day.
			hdr.RepParamsLine2 = route.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd");
			return hdr;
		}

		/// <summary>
		/// Produces one row per point, in mCurrentPoints order, and returns the same mDataTable
		/// instance each time, so a table returned earlier shows the new rows too.
		/// </summary>
		DataTable FillPrintTable(BasePlanRoute route) {
			mDataTable.Rows.Clear();
			foreach (BaseRoutePlanPoint route_point in mCurrentPoints) {
				DataRow row = mDataTable.NewRow();
				StringBuilder docs = new StringBuilder("");
				StringBuilder boxes = new StringBuilder("");
				StringBuilder fuels = new StringBuilder("");
				StringBuilder annots = new StringBuilder("");

				// Empty entries are dropped before indexing. For example, "Main 1;;00-100;City;X"
				// gives "Main 1", "00-100", "City", "X", and locs becomes "Name\nMain 1;
				// 00-100\nCity"; a fourth entry and any later ones are not shown.
				string[] infos = route_point.Area.Info.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				string locs = string.Format("{0}\n", route_point.Area.Name);
				if (infos.Length > 0) { locs += infos[0]; }
				if (infos.Length > 1) { locs += "; " + infos[1]; }
				if (infos.Length > 2) { locs += "\n" + infos[2]; }
				if (route_point.DocsList.Count > 0) {
					foreach (BaseDelivDoc item in route_point.DocsList) {
						// "Inne" is the label used when the order type is null, unknown or not
						// found in the dictionary.
						string ft = "Inne";
						if (!item.IdOrderType.IsNull) {
							FuelTypes tmp = ((FuelTypes)(item.IdOrderType.Value));
							if (tmp != FuelTypes.ftUnknown) {
								if (FuelTypesDict.Dict.ContainsKey(tmp)) {
									ft = FuelTypesDict.DictShort[tmp];
								}
							}
						}
						// Each document adds exactly one line to docs, boxes and fuels, so the
						// lines of these three cells stay aligned per document; a null box count
						// prints as 0.
						docs.AppendFormat("{0}\n", item.Number);
						boxes.AppendFormat("{0}\n", item.BoxesCnt.IsNull ? 0 : item.BoxesCnt.Value);
						fuels.AppendFormat("{0}\n", ft);
						// When the contractor has no info, an empty document is created, so
						// GetValue below falls back to its "" default.
						XMLDocSupport xdoc = new XMLDocSupport("Info");
						if (!string.IsNullOrEmpty(item.Contractor.Info)) {
							string valueInfo = item.Contractor.Info;
							// Bare ampersands in the contractor info would make the XML load fail,
							// so they are escaped first; note this also double-escapes any
							// existing entity such as "&amp;".
							if (valueInfo.IndexOf("&") >= 0) {
								valueInfo = valueInfo.Replace("&", "&amp;");
							}

							xdoc.LoadXML(valueInfo);
						}
						else {
							xdoc.InitDocument();
						}
						// The phone and Nip are added to the location text only when they do not
						// already appear in it as a substring, so several documents for the same
						// contractor list them once.
						if (!string.IsNullOrEmpty(item.Contractor.Phone)) {
							if (locs.IndexOf(item.Contractor.Phone) == -1)
								locs += "\n" + item.Contractor.Phone;
						}
						if (!string.IsNullOrEmpty(item.Contractor.Nip)) {
							if (locs.IndexOf(item.Contractor.Nip) == -1)
								locs += "\n" + item.Contractor.Nip;
						}
						// Patron is also deduplicated by a substring search over the whole
						// annotation text gathered so far for this point.
						string patron = xdoc.GetValue("/Patron", "");
						if ((!string.IsNullOrEmpty(patron))&&(annots.ToString().IndexOf(patron)==-1)) {
							annots.AppendFormat("{0}\n", patron);
						}
						// Each ';' piece not already present is appended with a trailing ';'. A
						// newline follows every annotated document, even when all of its pieces
						// were duplicates, which leaves a blank line.
						if (!string.IsNullOrEmpty(item.Annotation)) {
							foreach (string an in item.Annotation.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
								if (annots.ToString().IndexOf(an) == -1)
									annots.AppendFormat("{0};", an);
							}
							annots.Append("\n");
						}
					}
					row["Localization"] = locs;
					row["DocsList"] = docs.ToString();
					row["FuelCount"] = boxes.ToString();
					row["FuelType"] = fuels.ToString();
					row["Annotation"] = annots.ToString();
				} else {
					// A point without documents but with a nonzero area order type is printed as a
					// pickup point: one box-count line, one fuel label and the "Punkt poboru"
					// prefix. Any other document-less point gets only its location, with empty
					// strings in the other cells.
					if(route_point.Area.IdOrderType != 0) {
						
						string ft = "Inne";
						FuelTypes tmpFT = ((FuelTypes)(route_point.Area.IdOrderType));
						if(tmpFT != FuelTypes.ftUnknown){
							if(FuelTypesDict.Dict.ContainsKey(tmpFT)) {
								ft = FuelTypesDict.DictShort[((FuelTypes)route_point.Area.IdOrderType)];
							}
						}

						boxes.AppendFormat("{0}\n", route_point.Area.BoxesCount);
						fuels.AppendFormat("{0}\n", ft);

						locs = "Punkt poboru\n" + locs;
					}
					row["Localization"] = locs;
					row["DocsList"] = docs.ToString();
					row["FuelCount"] = boxes.ToString();
					row["FuelType"] = fuels.ToString();
					row["Annotation"] = annots.ToString();
				}
				// The flag comes from the text prefix, so it is 1 for the pickup-point branch
				// above, and also for any area whose own name starts with that text.
				row["TankPoint"] = locs.IndexOf("Punkt poboru") == 0 ? 1 : 0;
				// ArriveTime, Distance and SegmentTime are set only when a value exists; otherwise
				// the cell keeps the column's default.
				if(route_point.SumaryTime.HasValue) {
					row["ArriveTime"] = route_point.SumaryTime.Value.ToLocalTime();
				}
				if(!route_point.SegmentLen.IsNull) {
					// The segment length is divided by 1000 as a float, for example 12500 becomes
					// 12.5.
					row["Distance"] = route_point.SegmentLen.Value/1000f;
				}
				if(!route_point.SegmentTime.IsNull) {
					row["SegmentTime"] = route_point.SegmentTime.Value;
				}
				mDataTable.Rows.Add(row);
			}
			return mDataTable;
		}
		#endregion Public functions

		#region Private functions
		
		/// <summary>
		/// Besides the colors, this creates mRightAlign, a right-aligned (Far) text style.
		/// </summary>
		private void ChangeColors() {
			PlanRouteList.BackColor = AGS.Const.ListBgColor;
			TBoxName.BackColor = AGS.Const.TextBoxBgColor;
			TBoxMO.BackColor = AGS.Const.TextBoxBgColor;
			TBoxFrom.BackColor = AGS.Const.TextBoxBgColor;
			TBoxTo.BackColor = AGS.Const.TextBoxBgColor;
			TBoxBreaks.BackColor = AGS.Const.TextBoxBgColor;
			TBoxOrder.BackColor = AGS.Const.TextBoxBgColor;

			mRightAlign = new ElementStyle();
			mRightAlign.TextAlignment = eStyleTextAlignment.Far;
		}

		void LoadImages() {
			BItemAdd.Image = Torlafen.ResData.Properties.Resources.Add16;
			BItemAddFast.Image = Torlafen.ResData.Properties.Resources.Add16;
			BItemAddWiz.Image = Torlafen.ResData.Properties.Resources.Add16;
			BItemMod.Image = Torlafen.ResData.Properties.Resources.Edit16;
			BItemDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
			BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16;
			BItemGoTo.Image = Torlafen.ResData.Properties.Resources.Go16;
			BItemGoToAreas.Image = Torlafen.ResData.Properties.Resources.AreaExist16;
			BItemGoToCar.Image = Torlafen.ResData.Properties.Resources.Car;
			BItemCfg.Image = Torlafen.ResData.Properties.Resources.Config16;
			BItemOneUp.Image = Torlafen.ResData.Properties.Resources.UpChange16;
			BItemOneDown.Image = Torlafen.ResData.Properties.Resources.DownChange16;
			BItemAnchor.Image = Torlafen.ResData.Properties.Resources.Anchor16;
			BItemOptimalize.Image = Torlafen.ResData.Properties.Resources.OptimizeRoad16;
			BItemTrace.Image = Torlafen.ResData.Properties.Resources.OptimizeRoadByOrder16;
			BItemMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
			BItemPrev.Image = Torlafen.ResData.Properties.Resources.Preview16;
			BItemPrint.Image = Torlafen.ResData.Properties.Resources.Printer16;
			BItemXLS.Image = Torlafen.ResData.Properties.Resources.ExcelExport16;
			BItemPDF.Image = Torlafen.ResData.Properties.Resources.Exportpdf16;
			BItemCancel.Image = Torlafen.ResData.Properties.Resources.Delete16;
			BItemSave.Image = Torlafen.ResData.Properties.Resources.SaveTemplate16;
			BtnUp.Image = Torlafen.ResData.Properties.Resources.UpOne16;
			BtnDown.Image = Torlafen.ResData.Properties.Resources.DownOne16;
			BtnRefresh.Image = Torlafen.ResData.Properties.Resources.Refresh16;

			MILocalizeDocOnMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
			MIChangeState.Image = Torlafen.ResData.Properties.Resources.DevExch16;
			MIDocDetails.Image = Torlafen.ResData.Properties.Resources.Empty16;
			MISetArea.Image = Torlafen.ResData.Properties.Resources.AreaExist16;
			MIGoToDocArea.Image = Torlafen.ResData.Properties.Resources.Go16;
			MILocalizeAreaOnMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
			MIGoToAreaFromTree.Image = Torlafen.ResData.Properties.Resources.Go16;
			MIAnchor.Image = Torlafen.ResData.Properties.Resources.Anchor16;

			BItemAddBase.Image = Torlafen.ResData.Properties.Resources.Home16;
			BItemAddArea.Image = Torlafen.ResData.Properties.Resources.AreaExist16;
			BItemAddExists.Image = Torlafen.ResData.Properties.Resources.AreaExist16;
			BItemAddNew.Image = Torlafen.ResData.Properties.Resources.AreaExist16;

			MIStopTime.Image = Torlafen.ResData.Properties.Resources.Time16;

			MIFuelTankPoint.Image = Torlafen.ResData.Properties.Resources.FuelBlue16;

			// Tree image list populated by root icons
			mAreaImgList = new ImageList();
			mAreaImgList.ColorDepth = ColorDepth.Depth32Bit;
			mAreaImgList.ImageSize = new Size(16, 16);
			mAreaImgList.TransparentColor = Color.Transparent;
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.AreaExist16);		//0
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.AreaNotExist16);	//1
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.Empty16);			//2
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.AreaAnchor16);		//3
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.FuelBlue16);			 //4
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.FuelAnchor16);			 //5
			TreeRoutePoints.ImageList = mAreaImgList;
		}

		/// <summary>
		/// Adds every send state except dssTransformed, in the dictionary's enumeration order,
		/// pairing each with its dictionary text.
		/// </summary>
		private void FillComboDocSendState() {
			foreach (DeliveryDocSendStates state in DDSendStates.Dict.Keys) {
				if (state == DeliveryDocSendStates.dssTransformed) { continue; }
				DDSendStatesItem dssi = new DDSendStatesItem(state, DDSendStates.Dict[state]);
				ComboDocSendState.Items.Add(dssi);
			}
		}

		/// <summary>
		/// When no localizer is set, no columns are added at all. Otherwise the order of the calls
		/// below is the column index used for the saved settings.
		/// </summary>
		private void AddColumns() {
			if (LC.Localizer == null) return;
			AddColumn(new TextColumn(LC.Localizer["RoutePlan.Contractor"], 160), ColumnAlignment.Left);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.ContrLimit"], 70), ColumnAlignment.Right, "F0");
			AddColumn(new TextColumn(LC.Localizer["RoutePlan.DocNr"], 80), ColumnAlignment.Left);
			AddColumn(new UTCColumn(LC.Localizer["RoutePlan.DeliveryDate"], 70), ColumnAlignment.Left, "yyyy-MM-dd");
			AddColumn(new TextColumn(LC.Localizer["RoutePlan.FuelType"], 100), ColumnAlignment.Left);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.FuelCount"], 80), ColumnAlignment.Right);
			AddColumn(new NumberColumn(LC.Localizer["RoutePlan.Value"], 70), ColumnAlignment.Right, "F2");
			AddColumn(new ImageColumn("", 18), ColumnAlignment.Center);
			AddColumn(new TextColumn(LC.Localizer["Common.Zip"], 60), ColumnAlignment.Left);
			AddColumn(new TextColumn(LC.Localizer["Common.City"], 100), ColumnAlignment.Left);
			AddColumn(new TextColumn(LC.Localizer["Common.Street"], 140), ColumnAlignment.Left);
			AddColumn(new TextColumn(LC.Localizer["RoutePlan.Other"], 140), ColumnAlignment.Left);
		}

		private void AddColumn(Column col, ColumnAlignment al) {
			col.Alignment = al;
			col.Sortable = true;
			// The lookup key is the form id and the current column count, which is the index this
			// column is about to take. With no saved setting, the constructor width and the
			// default visibility stay.
			ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(Info.IdForm, DocColumns.Columns.Count);
			if (cs != null) {
				col.Width = cs.Width;
				col.Visible = cs.Visible;
			}
			DocColumns.Columns.Add(col);
		}

		private void AddColumn(Column col, ColumnAlignment al, string format) {
			// The format is set before delegating, so both overloads share the alignment, sort and
			// settings logic.
			col.Format = format;
			AddColumn(col, al);
		}
		#endregion Private functions

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

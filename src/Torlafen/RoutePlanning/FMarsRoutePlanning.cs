/*
 * Shows planned routes in a list and the details of the selected route in read-only text boxes, as
 * a plugin form built on CFBaseForm. The constructor sets up icons, colours, the period filter
 * (read from configuration) and localized texts. InitContent and RefreshPlanRouteList reload the
 * list from a configurable number of days back. FormMessageProc takes add and delete operations
 * sent by the route planner map form and passes them to the route-point tree. SetContent fills the
 * detail boxes from one route, and ClearContent blanks them.
 */
using System ;
using System.Linq ;
using System.Drawing ;
using System.Data.SqlTypes ;
using System.Windows.Forms ;
using System.Collections.Generic ;
using DevComponents.DotNetBar ;
using DevComponents.AdvTree ;
using XPTable.Models ;
using XPTable.Events ;
using Torlafen.Plugins ;
using Torlafen.DataTypes ;
using Torlafen.LangTools ;
using Torlafen.Kernel ;
using Torlafen.BaseForms ;
using Kern = Torlafen.Kernel ;
using Torlafen.CommonComp ;


namespace Torlafen.RoutePlanning
{
	public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so every instance of this form shares one FormInfo; the Info property reads and
		/// writes this field.
		/// </summary>
		private static FormInfo mFormInfo ;
		/// <summary>
		/// Set only by SetGrants: false for the Forbidden and Read levels, true for any other
		/// level.
		/// </summary>
		private bool mAccessGranted ;
		/// <summary>
		/// Built in SetImages with four 16x16 images in a fixed order (0 area exists, 1 area
		/// missing, 2 empty, 3 anchor) and given to TreeRoutePoints, so tree image indexes depend
		/// on that order.
		/// </summary>
		private ImageList mAreaImgList ;
		private RPlanDataSource mMapSource ;
		private System.Data.DataTable mDataTable ;


		private List<BaseRoutePlanPoint> mRoutePoints = new List<BaseRoutePlanPoint>() ;
		/// <summary>
		/// Style whose text alignment is set to Far in the constructor.
		/// </summary>
		private ElementStyle mRightAlign = new ElementStyle() ;
		private List<int> mRouteDocsIds = new List<int>() ;
		private List<int> mRoutePtsIds = new List<int>() ;
		private Dictionary<int, int> mDictDocsIds = new Dictionary<int, int>() ;
		private int mNoIdRPP = -1 ;
		private bool mClearSegments = true ;
		private int mSwitch = -1 ;
		/// <summary>
		/// Starts 60 seconds after construction; RefreshPlanRouteList moves it to 60 seconds after
		/// each refresh.
		/// </summary>
		private DateTime mNextRefresh = DateTime.Now.AddSeconds(60) ;

		public FMarsRoutePlanning()
		{
			// Must run first, because every later step reads or changes designer-created controls.
			InitializeComponent() ;
			SetImages() ;
			ChangeColors() ;
			// The combo is filled before SelectedPeriod is set, so the configured period has an
			// item to select.
			ComboPeriod.RefreshCombo(false) ;
			// Falls back to 1 when the key is missing, and the integer is cast straight to
			// EPeriod.
			int n = AGS.Config.GetValue("/Main/RoutePlan/DocsVisiblePeriod", 1) ;
			ComboPeriod.SelectedPeriod = (EPeriod)n ;
			FillComboDocSendState() ;
			Localize() ;

			mRightAlign.TextAlignment = eStyleTextAlignment.Far ;
			// The Tags hold a signed step for each button: -1 for one up and +1 for one down.
			BItemOneUp.Tag = -1 ;
			BItemOneDown.Tag = 1 ;

			// The form opens outside edit mode: Save and Cancel are disabled and the edit-mode
			// label is hidden. The label text is a fixed literal that does not go through the
			// localizer.
			BItemSave.Enabled = false ;
			BItemCancel.Enabled = false ;
			LabelEditMode.Text = "TRYB EDYCJI PUNKTÓW TRASY" ;
			LabelEditMode.Visible = false ;
		}

		/// <summary>
		/// Does nothing when LC.Localizer is null, so every control keeps its designer text. Each
		/// AddHint call takes a title key, an empty middle argument and a description key.
		/// </summary>
		public void Localize()
		{
			if(LC.Localizer != null)
			{
				Text = LC.Localizer["RoutePlan.FMarsRoutePlanningTitle"] ;

				AddHint(BItemAdd,      LC.Localizer["RoutePlan.AddRPTitle"],      "", LC.Localizer["RoutePlan.AddRPHint"]) ;
				AddHint(BItemDel,      LC.Localizer["RoutePlan.DelRPTitle"],      "", LC.Localizer["RoutePlan.DelRPHint"]) ;
				AddHint(BItemMod,      LC.Localizer["RoutePlan.ModRPTitle"],      "", LC.Localizer["RoutePlan.ModRPHint"]) ;
				AddHint(BItemGoTo,     LC.Localizer["RoutePlan.GoToRPTitle"],     "", LC.Localizer["RoutePlan.GoToRPHint"]) ;
				AddHint(BtnEditCar,    LC.Localizer["RoutePlan.ModRPTitle"],      "", LC.Localizer["RoutePlan.ModRPCarHint"]) ;
				AddHint(BtnRefresh,    LC.Localizer["RoutePlan.BtnRefreshTitle"], "", LC.Localizer["RoutePlan.BtnRefreshHint"]) ;

				AddHint(BtnUp,         LC.Localizer["RoutePlan.UpTitle"],         "", LC.Localizer["RoutePlan.UpHint"]) ;
				AddHint(BtnDown,       LC.Localizer["RoutePlan.DownTitle"],       "", LC.Localizer["RoutePlan.DownHint"]) ;
				AddHint(BItemOneUp,    LC.Localizer["RoutePlan.OneUpTitle"],      "", LC.Localizer["RoutePlan.OneUpHint"]) ;
				AddHint(BItemOneDown,  LC.Localizer["RoutePlan.OneDonwTitle"],    "", LC.Localizer["RoutePlan.OneDonwHint"]) ;
				AddHint(BItemCancel,   LC.Localizer["RoutePlan.CancelTitle"],     "", LC.Localizer["RoutePlan.CancelHint"]) ;
				AddHint(BItemSave,     LC.Localizer["RoutePlan.SaveTitle"],       "", LC.Localizer["RoutePlan.SaveHint"]) ;
				AddHint(BItemOpt,      LC.Localizer["RoutePlan.OptTitle"],        "", LC.Localizer["RoutePlan.OptHint"]) ;
				AddHint(BItemOrder,    LC.Localizer["RoutePlan.OrderTitle"],      "", LC.Localizer["RoutePlan.OrderHint"]) ;
				AddHint(BItemMap,      LC.Localizer["RoutePlan.MapTitle"],        "", LC.Localizer["RoutePlan.MapHint"]) ;
				AddHint(BItemPrint,    LC.Localizer["RoutePlan.PrintTitle"],      "", LC.Localizer["RoutePlan.PrintHint"]) ;
				AddHint(BItemFirm,     LC.Localizer["RoutePlan.FirmTitle"],       "", LC.Localizer["RoutePlan.FirmHint"]) ;
				AddHint(BItemAnchor,   LC.Localizer["RoutePlan.AnchorTitle"],     "", LC.Localizer["RoutePlan.AnchorHint"]) ;
				AddHint(BItemAddArea,  LC.Localizer["RoutePlan.AddAreaTitle"],    "", LC.Localizer["RoutePlan.AddAreaHint"]) ;
				AddHint(BItemCfg,      LC.Localizer["RoutePlan.CfgTitle"],        "", LC.Localizer["RoutePlan.CfgHint"]) ;
				AddHint(BItemPrev,     LC.Localizer["StdReports.BItemPreviewTitle"], "", LC.Localizer["StdReports.BItemPreviewHint"]) ;
				AddHint(BItemPrev2, LC.Localizer["StdReports.BItemPreview2Title"], "", LC.Localizer["StdReports.BItemPreview2Hint"]) ;

				AddHint(BItemPdf,      LC.Localizer["StdReports.BItemDocTitle"],     "", LC.Localizer["StdReports.BItemDocHint"]) ;
				AddHint(BItemXls,      LC.Localizer["StdReports.BItemExcelTitle"],   "", LC.Localizer["StdReports.BItemExcelHint"]) ;

				AddHint(ComboPeriod,        LC.Localizer["RoutePlan.FiltrTitle"],     "", LC.Localizer["RoutePlan.ComboPeriodHint"]) ;
				AddHint(ComboDocSendState,  LC.Localizer["RoutePlan.FiltrTitle"],     "", LC.Localizer["RoutePlan.ComboDocSendStateHint"]) ;

				AddHint(BItemAddArea1,         LC.Localizer["RoutePlan.SelAreaTitle"],    "", LC.Localizer["RoutePlan.SelAreaHint"]) ;
				AddHint(BItemAddAdressArea,    LC.Localizer["RoutePlan.NewAreaTitle"],    "", LC.Localizer["RoutePlan.NewAreaHint"]) ;
				AddHint(BItemDoc,              LC.Localizer["RoutePlan.SendDocTitle"],    "", LC.Localizer["RoutePlan.SendDocDesc"]) ;

				BItemGoToAreas.Text = LC.Localizer["TrackAreas.FormClientAreasMapDesc"] ;
				BItemGoToCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"] ;
				BItemAddArea1.Text = LC.Localizer["RoutePlan.SelectArea"] ;
				BItemAddAdressArea.Text = LC.Localizer["RoutePlan.NewArea"] ;

				MItemAllowToExport.Text = LC.Localizer["RoutePlan.AllowToExport"] ;
				MItemDisallowToExport.Text = LC.Localizer["RoutePlan.DisallowToExport"] ;

				BLineRoutes.Text = LC.Localizer["RoutePlan.LastPlanroutes"] ;
				BLineInfo.Text = LC.Localizer["RoutePlan.RouteInfo"] ;
				BLinePoints.Text = LC.Localizer["RoutePlan.RoutePoints"] ;
				BLineNew.Text = LC.Localizer["RoutePlan.DocsVat"] ;

				ColHDistance.Text = LC.Localizer["RoutePlan.Distance"] ;
				ColHName.Text = LC.Localizer["RoutePlan.Name"] ;
				ColHPatron.Text = LC.Localizer["RoutePlan.Patron"] ;
				ColHDocsCnt.Text = LC.Localizer["RoutePlan.DocsCnt"] ;
				ColHValue.Text = LC.Localizer["RoutePlan.Value"] ;
				ColHBoxesCnt.Text = LC.Localizer["RoutePlan.Packs"] ;
				ColHDate.Text = LC.Localizer["RoutePlan.HDate"] ;
				ColHOpen.Text = LC.Localizer["RoutePlan.HOpen"] ;
				ColHOther.Text = LC.Localizer["RoutePlan.Other"] ;
				ColHTime.Text = LC.Localizer["RoutePlan.HTimeArrival"] ;
				ColHTime2.Text = LC.Localizer["RoutePlan.SegnentTime"] ;

				LabelName.Text = LC.Localizer["RoutePlan.Name"] ;
				LabelFrom.Text = LC.Localizer["RoutePlan.From"] ;
				LabelBreaks.Text = LC.Localizer["RoutePlan.Breaks"] ;
				LabelMO.Text = LC.Localizer["Common.LabVehicle"] ;
				LabelTo.Text = LC.Localizer["RoutePlan.To"] ;
				LabelOrder.Text = LC.Localizer["RoutePlan.VisitOrder"] ;

				TableDocuments.NoItemsText = LC.Localizer["RoutePlan.NoData"] ;
				ColContractor.Text = LC.Localizer["RoutePlan.Contractor"] ;
				ColDest.Text = LC.Localizer["RoutePlan.Destination"] ;
				ColDocNr.Text = LC.Localizer["RoutePlan.DocNr"] ;
				ColValue.Text = LC.Localizer["RoutePlan.Value"] ;
				ColBoxesCnt.Text = LC.Localizer["RoutePlan.Packs"] ;
				ColDate.Text = LC.Localizer["RoutePlan.Date"] ;
				ColPatron.Text = LC.Localizer["RoutePlan.Patron"] ;
				ColAdnote.Text = LC.Localizer["RoutePlan.Warnings"] ;
			}
		}

		/// <summary>
		/// Backed by the static mFormInfo, so a value set through one instance is seen by all of
		/// them.
		/// </summary>
		public FormInfo Info 
		{
			get {return mFormInfo ;}
			set {mFormInfo = value ;}
		}

		public Icon FormIcon 
		{
			get {return Icon ;}
		}

		/// <summary>
		/// Always returns null; this form supplies no image set.
		/// </summary>
		public Dictionary<EFormImage, Image> FormImages 
		{
			get {return null ;}
		}

		/// <summary>
		/// Always reports success once the route list has been loaded.
		/// </summary>
		public bool InitContent()
		{
			RefreshPlanRouteList() ;
			return true;
		}

		/// <summary>
		/// Reloads routes starting a configurable number of days back (default 2). For example,
		/// with days = 2 at 10:00 UTC, the list starts at 10:00 UTC two days earlier. The cutoff is
		/// in UTC, but mNextRefresh is kept in local time.
		/// </summary>
		public void RefreshPlanRouteList()
		{
			int days = AGS.Config.GetValue("/Main/RoutePlan/ShowRoutesDays", 2) ;

			PlanRouteList.RefreshList(DateTime.Now.ToUniversalTime().AddDays(-days)) ;
			mNextRefresh = DateTime.Now.AddSeconds(60) ;
		}

		/// <summary>
		/// Only OpParams messages with non-null Params from a sender named FormRoutePlannerMap are
		/// handled. args.Index is cast to MapOperationType, and values other than Del and Add fall
		/// through with no effect.
		/// </summary>
		public override void FormMessageProc(Form sender, FormMessageArgs args)
		{
			if(args.MessageType == EFormMessageType.OpParams)
			{
				if(args.Params == null)
					return ;

				if(sender.Name == "FormRoutePlannerMap")
				{
					switch((MapOperationType)args.Index)
					{
						case MapOperationType.Del:
							DelFromTree(args.Params) ;
							break ;

						case MapOperationType.Add:
							AddToTree(args.Params) ;
							break ;
					}
				}
			}
		}

		/// <summary>
		/// Only records the access flag and always returns true. Forbidden and Read give no access;
		/// every other level gives access.
		/// </summary>
		public override bool SetGrants(EUserRightLevel level)
		{
			if(level == EUserRightLevel.Forbidden || level == EUserRightLevel.Read)
				mAccessGranted = false ;
			else
				mAccessGranted = true ;

			return true ;
		}

		/// <summary>
		/// Sets static icons on toolbar buttons and menu items. It also builds the tree's area
		/// image list, where the order of the Images.Add calls fixes each image's index.
		/// </summary>
		private void SetImages()
		{
			BItemAdd.Image = Torlafen.ResData.Properties.Resources.Add16 ;
			BItemAddFast.Image = Torlafen.ResData.Properties.Resources.Add16 ;
			BItemAddWiz.Image = Torlafen.ResData.Properties.Resources.Add16 ;
			BItemMod.Image = Torlafen.ResData.Properties.Resources.Edit16 ;
			BItemDel.Image = Torlafen.ResData.Properties.Resources.Delete16 ;
			BItemGoTo.Image = Torlafen.ResData.Properties.Resources.Go16 ;
			BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16 ;

			BtnEditCar.Image = Torlafen.ResData.Properties.Resources.Edit16 ;

			BItemDoc.Image = Torlafen.ResData.Properties.Resources.XMLView16 ;
			BItemGoToAreas.Image = Torlafen.ResData.Properties.Resources.AreaExist16 ;
			BItemGoToCar.Image = Torlafen.ResData.Properties.Resources.Car ;

			BtnUp.Image = Torlafen.ResData.Properties.Resources.UpOne16 ;
			BtnDown.Image = Torlafen.ResData.Properties.Resources.DownOne16 ;
			BtnRefresh.Image = Torlafen.ResData.Properties.Resources.Refresh16 ;

			BItemOneUp.Image = Torlafen.ResData.Properties.Resources.UpChange16 ;
			BItemOneDown.Image = Torlafen.ResData.Properties.Resources.DownChange16 ;
			BItemSave.Image = Torlafen.ResData.Properties.Resources.SaveTemplate16 ;
			BItemMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16 ;
			BItemCancel.Image = Torlafen.ResData.Properties.Resources.Delete16 ;
			BItemOpt.Image = Torlafen.ResData.Properties.Resources.OptimizeRoad16 ;
			BItemOrder.Image = Torlafen.ResData.Properties.Resources.OptimizeRoadByOrder16 ;
			BItemPrint.Image = Torlafen.ResData.Properties.Resources.Printer16 ;
			BItemPrev.Image = Torlafen.ResData.Properties.Resources.Preview16 ;
			BItemPrev2.Image = Torlafen.ResData.Properties.Resources.NotePage16 ;
			BItemXls.Image = Torlafen.ResData.Properties.Resources.ExcelExport16 ;
			BItemPdf.Image = Torlafen.ResData.Properties.Resources.Exportpdf16 ;
			BItemFirm.Image = Torlafen.ResData.Properties.Resources.Home16 ;
			BItemAnchor.Image = Torlafen.ResData.Properties.Resources.Anchor16 ;
			BItemAddArea.Image = Torlafen.ResData.Properties.Resources.AreaExist16 ;
			BItemAddArea1.Image = Torlafen.ResData.Properties.Resources.AreaExist16 ;
			BItemAddAdressArea.Image = Torlafen.ResData.Properties.Resources.AreaExist16 ;
			BItemCfg.Image = Torlafen.ResData.Properties.Resources.Config16 ;

			MILocalizeDocOnMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16 ;
			MIChangeState.Image = Torlafen.ResData.Properties.Resources.DevExch16 ;
			MIDocDetails.Image = Torlafen.ResData.Properties.Resources.Empty16 ;
			MISetArea.Image = Torlafen.ResData.Properties.Resources.AreaExist16 ;
			MIGoToAreaFromDocsLst.Image = Torlafen.ResData.Properties.Resources.Go16 ;

			TStripShowMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16 ;
			MIGoToAreaFromTree.Image = Torlafen.ResData.Properties.Resources.Go16 ;
			MIAnchor.Image = Torlafen.ResData.Properties.Resources.Anchor16 ;

			MItemAllowToExport.Image = Torlafen.ResData.Properties.Resources.MapRouteYellow16 ;
			MItemDisallowToExport.Image = Torlafen.ResData.Properties.Resources.MapRoute16 ;

			mAreaImgList = new ImageList() ;
			mAreaImgList.ColorDepth = ColorDepth.Depth32Bit ;
			mAreaImgList.ImageSize = new Size(16, 16) ;
			mAreaImgList.TransparentColor = Color.Transparent ;
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.AreaExist16) ;
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.AreaNotExist16) ;
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.Empty16) ;
			mAreaImgList.Images.Add(Torlafen.ResData.Properties.Resources.AreaAnchor16) ;

			TreeRoutePoints.ImageList = mAreaImgList ;
		}

		/// <summary>
		/// Applies the shared background colours from AGS.Const to the route list and the six
		/// detail text boxes.
		/// </summary>
		private void ChangeColors()
		{
			PlanRouteList.BackColor = AGS.Const.ListBgColor ;
			TBoxName.BackColor = AGS.Const.TextBoxBgColor ;
			TBoxMO.BackColor = AGS.Const.TextBoxBgColor ;
			TBoxFrom.BackColor = AGS.Const.TextBoxBgColor ;
			TBoxTo.BackColor = AGS.Const.TextBoxBgColor ;
			TBoxBreaks.BackColor = AGS.Const.TextBoxBgColor ;
			TBoxOrder.BackColor = AGS.Const.TextBoxBgColor ;
		}

		/// <summary>
		/// Blanks the same six text boxes that SetContent fills. ActIndex is left unchanged.
		/// </summary>
		public void ClearContent()
		{
			TBoxName.Text = "" ;
			TBoxMO.Text = "" ;
			TBoxFrom.Text = "" ;
			TBoxTo.Text = "" ;
			TBoxBreaks.Text = "" ;
			TBoxOrder.Text = "" ;
		}

		/// <summary>
		/// Makes the route's IdRoutePlanner the active index, then fills each box. Reading .Value
		/// on these SqlInt32 and SqlDateTime fields throws SqlNullValueException when a field is
		/// Null, so the route must carry an id, start time and stop time.
		/// </summary>
		public void SetContent(BasePlanRoute pr)
		{
			ActIndex = pr.IdRoutePlanner.Value ;

			TBoxName.Text = pr.Name ;

			string caption = "" ;
			// The measure-object cache is looked up again on every call and cast with 'as'. The
			// cast result is only used when the route has a vehicle id above zero.
			MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache ;

			// An id of zero or below counts as no vehicle and shows the localized NoCar text. A
			// positive id that the cache does not hold leaves the caption empty.
			if(pr.IdMO.Value > 0)
			{
				MeasureObjectObj moObj = moCache.GetItem(pr.IdMO.Value) ;

				// Caption example: reference name "K12" and name "Van" give "K12; Van".
				if(moObj != null)
					caption = string.Format("{0}; {1}", moObj.RefName,moObj.Name) ;
			}
			else
				caption = LC.Localizer["RoutePlan.NoCar"] ;

			TBoxMO.Text = caption ;
			// Stored times are converted to local time before formatting. The format string puts
			// two spaces between the date and the time.
			TBoxFrom.Text = pr.StartTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss") ;
			TBoxTo.Text = pr.StopTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss") ;
			// Dividing by (SqlInt32)60 is integer division, so 150 becomes 2 and 59 becomes 0 in
			// the per-stop text.
			TBoxBreaks.Text = string.Format("{0} min/postój", pr.DefaultBreakTime/(SqlInt32)60) ;
			// The OrderPoints flag is shown as one of two fixed literals, not localized text.
			TBoxOrder.Text = (pr.OrderPoints ? "Tak" : "Nie") ;
		}
	}
}

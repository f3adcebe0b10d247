/*
 * Runs a five-page wizard (welcome, name, tags, shape, location) that collects a new area's name,
 * description, tolerance, tags and shape, and moves the map to a typed address or coordinates. The
 * constructor builds the controls, fills the county list and localizes the texts. InitContent must
 * be called afterwards to load the images and the tag list. Leaving the name page is blocked while
 * a required box is empty. Finish centres the map through BtnFind_Click, then CheckData copies the
 * inputs into a fresh BaseArea that Area exposes, and the dialog closes with OK. The county index
 * is saved on close, while the other address boxes are bound to settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using UICulture = Torlafen.MapControl.UICulture;
using Torlafen.Plugins;
using Torlafen.ResData;
using Torlafen.TrackAreas.Properties;
using Resources = Torlafen.ResData.Properties.Resources;

namespace Torlafen.TrackAreas
{
	public class FWizArea : Form, ILocalizable, IFormPlugin
	{
		/// <summary>
		/// Holds the coordinates last parsed in coordinate mode. BtnFind_Click writes it and reads
		/// it straight away.
		/// </summary>
		private LonLat mLL;

		/// <summary>
		/// Replaced on every Finish attempt, so a caller should read Area only after the dialog
		/// returns OK.
		/// </summary>
		private BaseArea mArea = new BaseArea();

		/// <summary>
		/// Used only by BtnFind_Click to geocode an address or centre the map on coordinates.
		/// </summary>
		private MapCtrl mMapCtrl;

		/// <summary>
		/// Reused across Find calls. In address mode every field is overwritten before each
		/// geocode, so nothing carries over from an earlier lookup.
		/// </summary>
		private PointToLocalize mp = new PointToLocalize();

		private int mActUnit = -1;

		private IContainer components;

		private WizardPage WizardPageWelcome;

		private Label LabelWelcome;

		private Label LabelDesc;

		private Label LabelNextInfo;

		private Wizard WizardCars;

		private WizardPage WizPageName;

		private WizardPage WizPageTags;

		public TextBox TBoxTolerance;

		private Label label1;

		private Label LabelTolerance;

		private TextBox TBoxDesc;

		private TextBox TBoxName;

		private Label Label2;

		private Label LabelName;

		private TagListView TagsAreasView;

		private ButtonX BtnTags;

		private Label LabelTags;

		private WizardPage WizPageType;

		private RadioButton RBPolyline;

		private RadioButton RBPolygon;

		private RadioButton RBCircle;

		private WizardPage WizPageAddress;

		private ComboBoxEx CBoxCounty;

		private Label LabelCountry;

		private Label LabelCounty;

		private Label LabelDistrict;

		private MaskedTextBox TBoxZipCode;

		private Label LabelCity;

		private Label LabelZipCode;

		private Label LabelStreet;

		public TextBox TBoxStreetNr;

		private Label LabelStreetNr;

		public TextBox TBoxStreet;

		public TextBox TBoxCountry;

		public TextBox TBoxCity;

		public TextBox TBoxDistrict;

		private CheckBox CheckBoxLonLat;

		public TextBox TBLonLat;

		private Button BtnFind;

		private PictureBox PictureBox1;

		private ImageList imageList1;

		public BaseArea Area => mArea;

		public FormInfo Info { get; set; }

		/// <summary>
		/// The form supplies no icon and no images of its own to its IFormPlugin host.
		/// </summary>
		public Icon FormIcon => null;

		public Dictionary<EFormImage, Image> FormImages => null;

		/// <summary>
		/// InitializeComponent must run first, because FillComboCounty and Localize both work on
		/// the controls it creates.
		/// </summary>
		public FWizArea(MapCtrl mapCtrl1)
		{
			InitializeComponent();
			FillComboCounty();
			Localize();
			mMapCtrl = mapCtrl1;
		}

		/// <summary>
		/// When LC.Localizer is null, every text keeps the value set in InitializeComponent.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				base.Text = LC.Localizer["TrackAreas.FWizAreaTitle"];
				WizardCars.BackButtonText = LC.Localizer["Common.BackButtonText"];
				WizardCars.NextButtonText = LC.Localizer["Common.NextButtonText"];
				WizardCars.FinishButtonText = LC.Localizer["Common.Button_Save"];
				WizardCars.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
				WizardCars.HelpButtonText = LC.Localizer["Common.Button_Help"];
				LabelWelcome.Text = "Kreator dodawania obszarów";
				LabelDesc.Text = "";
				LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
				LabelCountry.Text = LC.Localizer["Maps.Country"];
				LabelCounty.Text = LC.Localizer["Maps.County"];
				LabelDistrict.Text = LC.Localizer["Maps.District"];
				LabelCity.Text = LC.Localizer["Maps.City"];
				LabelZipCode.Text = LC.Localizer["Maps.ZipCode"];
				LabelStreet.Text = LC.Localizer["Maps.Street"];
				LabelStreetNr.Text = LC.Localizer["Maps.StreetNr"];
				LabelName.Text = LC.Localizer["TrackAreas.LabelName"];
				Label2.Text = LC.Localizer["TrackAreas.LabelDesc"];
				LabelTolerance.Text = LC.Localizer["TrackAreas.LabelTolerance"];
				LabelTags.Text = LC.Localizer["TrackAreas.BLineTags"];
				CheckBoxLonLat.Text = LC.Localizer["TrackAreas.Cooordinates"];
			}
		}

		/// <summary>
		/// Images and the tag list load here, not in the constructor.
		/// </summary>
		public void InitContent()
		{
			BtnFind.Image = Resources.Zoom16;
			FillListViewTag(null);
			PictureBox1.Image = Resources.Area1_200;
		}

		/// <summary>
		/// Left empty on purpose, because moves between pages are checked in WizardPageChanging
		/// instead.
		/// </summary>
		private void WizardCars_NextButtonClick(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Answering No leaves the wizard open on its current page.
		/// </summary>
		private void WizardCars_CancelButtonClick(object sender, CancelEventArgs e)
		{
			if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MsgCancelWizard"], LC.Localizer["CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
			{
				Close();
			}
		}

		private void WizardCars_FinishButtonClick(object sender, CancelEventArgs e)
		{
			// A new area on each Finish attempt keeps values from a rejected attempt out of the
			// result that Area exposes.
			mArea = new BaseArea();
			// The map is centred from the address or coordinates on every Finish, even if Find was
			// never pressed, so shaping by mouse starts at that spot. The handler never reads its
			// EventArgs, so passing null is harmless.
			BtnFind_Click(this, null);
			// The dialog closes with OK only when CheckData succeeds. An unparsable tolerance
			// keeps the wizard open.
			if (CheckData(ref mArea))
			{
				base.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void WizardCars_WizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
		{
			// Only the name page is checked, on any move away from it, including Back. Tolerance
			// is checked here only for being non-empty; it is parsed at Finish.
			if (e.OldPage == WizPageName && (TBoxName.Text.Trim().Length <= 0 || TBoxDesc.Text.Trim().Length <= 0 || TBoxTolerance.Text.Trim().Length <= 0))
			{
				TorlafenMessageBox.Show(LC.Localizer["TrackAreas.FeelRequiredFields"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
				e.Cancel = true;
			}
			if (e.NewPage == WizPageName)
			{
				TBoxName.Focus();
			}
		}

		/// <summary>
		/// Repeats the focus step from WizardPageChanging once the name page has become the current
		/// page.
		/// </summary>
		private void WizardCars_WizardPageChanged(object sender, WizardPageChangeEventArgs e)
		{
			if (e.NewPage == WizPageName)
			{
				TBoxName.Focus();
			}
		}

		/// <summary>
		/// "FWizArea" is the help topic key passed to AGS.ShowHelp.
		/// </summary>
		private void WizardCars_HelpButtonClick(object sender, CancelEventArgs e)
		{
			AGS.ShowHelp((Control)this, "FWizArea");
		}

		/// <summary>
		/// TBLonLat starts disabled to match the unchecked state. Toggling swaps which input
		/// BtnFind_Click reads.
		/// </summary>
		private void CheckBoxLonLat_CheckedChanged(object sender, EventArgs e)
		{
			bool isLocation = CheckBoxLonLat.Checked;
			TBLonLat.Enabled = isLocation;
			TBoxCountry.Enabled = !isLocation;
			CBoxCounty.Enabled = !isLocation;
			TBoxDistrict.Enabled = !isLocation;
			TBoxCity.Enabled = !isLocation;
			TBoxZipCode.Enabled = !isLocation;
			TBoxStreet.Enabled = !isLocation;
			TBoxStreetNr.Enabled = !isLocation;
		}

		/// <summary>
		/// Runs in one of two modes chosen by CheckBoxLonLat: address mode fills mp and geocodes
		/// it, and coordinate mode parses TBLonLat and centres the map. Finish calls this handler
		/// too.
		/// </summary>
		private void BtnFind_Click(object sender, EventArgs e)
		{
			if (!CheckBoxLonLat.Checked)
			{
				// With the mask "00-000", MaskCompleted is true only when all five digits are
				// typed. For example, "00-12" is not complete.
				if (TBoxCity.Text.Length <= 0 && !TBoxZipCode.MaskCompleted)
				{
					TorlafenMessageBox.Show(string.Format(LC.Localizer["Maps.CityOrZipErr"], LC.Localizer["Maps.City"], LC.Localizer["Maps.ZipCode"]), LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
				}
				mp.Country = TBoxCountry.Text;
				// Index 0 is the localized "no matter" entry added first in FillComboCounty. It
				// maps to an empty county.
				mp.County = ((CBoxCounty.SelectedIndex == 0) ? "" : CBoxCounty.SelectedItem.ToString());
				mp.District = TBoxDistrict.Text;
				mp.City = TBoxCity.Text;
				mp.Zip = TBoxZipCode.Text;
				mp.Street = TBoxStreet.Text;
				mp.StreetNumber = TBoxStreetNr.Text;
				// When a zip code is typed but no country is given, the country defaults so the
				// geocoder gets one.
				if (TBoxZipCode.Text.Length > 1 && mp.Country.Length == 0)
				{
					mp.Country = "Polska";
				}
				// A result of zero means no location was found, and the map stays where it was.
				if (mMapCtrl.ShowGeocodeOne(mp) == 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Maps.NoFindedLocation"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Asterisk);
				}
			}
			else
			{
				mLL = ParseTxtToLL();
				// A parse failure (null) and a value whose magnitude is over 180 share one error
				// message, and both return before the map moves.
				if (mLL == null || Math.Abs(mLL.Longitude) > 180.0 || Math.Abs(mLL.Latitude) > 180.0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Maps.BadFormatLL"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
					return;
				}
				// The cross is turned on before centring, so the chosen midpoint is marked on the
				// map.
				mMapCtrl.MapCrossVisible = true;
				mMapCtrl.MapShowMidPoint(mLL, 12);
			}
		}

		private void FWizArea_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The county choice persists across runs. The other address boxes are bound to
			// settings instead.
			Settings.Default.CountyIdx = CBoxCounty.SelectedIndex;
			Settings.Default.Save();
		}

		/// <summary>
		/// All three shape buttons share this handler. It fires for the button losing the check
		/// too, so the picture follows whichever one is checked.
		/// </summary>
		private void RBCircle_CheckedChanged(object sender, EventArgs e)
		{
			if (RBCircle.Checked)
			{
				PictureBox1.Image = Resources.Area1_200;
			}
			if (RBPolygon.Checked)
			{
				PictureBox1.Image = Resources.Area2_200;
			}
			if (RBPolyline.Checked)
			{
				PictureBox1.Image = Resources.Area3_200;
			}
		}

		/// <summary>
		/// Writes straight into the area passed by ref, so on a false return that area may already
		/// hold the name and description. Name and description are trimmed before the emptiness
		/// check.
		/// </summary>
		private bool CheckData(ref BaseArea area)
		{
			area.Name = TBoxName.Text.Trim();
			area.Info = TBoxDesc.Text.Trim();
			if (area.Name.Length <= 0 || area.Info.Length <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["TrackAreas.FeelRequiredFields"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
				return false;
			}
			// The parse uses the current culture. The default "20" gives 20; whether "2.5" or
			// "2,5" parses depends on the decimal separator in use.
			if (!double.TryParse(TBoxTolerance.Text.Trim(), out var w))
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.msgErrAreaTolerance"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return false;
			}
			area.Tolerance = w;
			// Only the tags checked at Finish end up in the area.
			area.TagsList.Clear();
			// Each checked item yields an int, which is stored as is in TagsList.
			foreach (int checkedTag in TagsAreasView.CheckedItemsLst())
			{
				area.TagsList.Add(checkedTag);
			}
			// RBCircle starts checked, so exactly one shape is always set.
			if (RBCircle.Checked)
			{
				area.AreaType = AreaTypes.ZoneCircle;
			}
			if (RBPolygon.Checked)
			{
				area.AreaType = AreaTypes.ZonePolygon;
			}
			if (RBPolyline.Checked)
			{
				area.AreaType = AreaTypes.ZonePolyline;
			}
			return true;
		}

		/// <summary>
		/// Clearing first keeps a repeated call from adding the entries twice. The list ends up
		/// with 17 items: the localized "no matter" entry at index 0, then 16 fixed names.
		/// </summary>
		private void FillComboCounty()
		{
			CBoxCounty.Items.Clear();
			CBoxCounty.Items.Add(LC.Localizer["Maps.NoMatters"]);
			CBoxCounty.Items.Add("dolnośląskie");
			CBoxCounty.Items.Add("kujawsko-pomorskie");
			CBoxCounty.Items.Add("łódzkie");
			CBoxCounty.Items.Add("lubelskie");
			CBoxCounty.Items.Add("lubuskie");
			CBoxCounty.Items.Add("małopolskie");
			CBoxCounty.Items.Add("mazowieckie");
			CBoxCounty.Items.Add("opolskie");
			CBoxCounty.Items.Add("podkarpackie");
			CBoxCounty.Items.Add("podlaskie");
			CBoxCounty.Items.Add("pomorskie");
			CBoxCounty.Items.Add("śląskie");
			CBoxCounty.Items.Add("świętokrzyskie");
			CBoxCounty.Items.Add("warmińsko-mazurskie");
			CBoxCounty.Items.Add("wielkopolskie");
			CBoxCounty.Items.Add("zachodniopomorskie");
			int nr = Settings.Default.CountyIdx;
			// The saved index is restored only when it fits the current list. Otherwise nothing is
			// selected.
			if (nr < CBoxCounty.Items.Count && nr >= 0)
			{
				// For example, a saved value of 5 selects the sixth item. A saved -1 or a value of
				// 17 or more leaves the combo with nothing selected.
				CBoxCounty.SelectedIndex = nr;
			}
		}

		private LonLat ParseTxtToLL()
		{
			string text = TBLonLat.Text;
			string lonTxt = "";
			string latTxt = "";
			if (text.Length == 0)
			{
				// Empty text, and text with none of the three separators, both yield null. The
				// caller treats null as a format error.
				return null;
			}
			// The search starts at index 1, so a separator in the first character never splits the
			// text. Space is tried first, then ';', then ','. The first part is latitude and the
			// second is longitude. Example: "52.23 21.01" gives lat 52.23 and lon 21.01.
			int idx = text.IndexOf(" ", 1);
			if (idx > 0)
			{
				latTxt = text.Substring(0, idx);
				// Latitude is everything before the separator and longitude everything after it.
				// GetLL trims both parts later.
				lonTxt = text.Substring(idx + 1, text.Length - idx - 1);
				return GetLL(latTxt, lonTxt);
			}
			idx = text.IndexOf(";", 1);
			if (idx > 0)
			{
				latTxt = text.Substring(0, idx);
				lonTxt = text.Substring(idx + 1, text.Length - idx - 1);
				return GetLL(latTxt, lonTxt);
			}
			idx = text.IndexOf(",", 1);
			// Example: "52.23,21.01" has no space or ';', so it splits at the comma into "52.23"
			// and "21.01".
			if (idx > 0)
			{
				latTxt = text.Substring(0, idx);
				lonTxt = text.Substring(idx + 1, text.Length - idx - 1);
				return GetLL(latTxt, lonTxt);
			}
			return null;
		}

		/// <summary>
		/// Returns null as soon as either part fails to parse, so a LonLat is built only when both
		/// numbers parse. The -1 starting values are always replaced, because TryParse assigns its
		/// out value.
		/// </summary>
		private LonLat GetLL(string latTxt, string lonTxt)
		{
			double lon = -1.0;
			double lat = -1.0;
			latTxt = latTxt.Trim();
			// Example: "52.2; 21.0" splits at the space into "52.2;" and "21.0". Removing ';' lets
			// the first part parse.
			latTxt = latTxt.Replace(";", "");
			latTxt = UICulture.Sep2Local(latTxt);
			// double.TryParse uses the current culture, so the decimal separator must already
			// match it.
			if (!double.TryParse(latTxt, out lat))
			{
				return null;
			}
			lonTxt = lonTxt.Trim();
			lonTxt = lonTxt.Replace(";", "");
			lonTxt = UICulture.Sep2Local(lonTxt);
			if (!double.TryParse(lonTxt, out lon))
			{
				return null;
			}
			// The constructor takes longitude first, the reverse of the typed order.
			return new LonLat(lon, lat);
		}

		/// <summary>
		/// InitContent calls this with null, so every tag starts unchecked. Clear removes earlier
		/// items, so a repeated call rebuilds the list rather than adding to it.
		/// </summary>
		private void FillListViewTag(string[] buf)
		{
			TagsAreasView.BeginUpdate();
			TagsAreasView.Clear();
			if (!(AGS.CacheMgr.GetCache(DataTypes.CardFiles.TrackAreaTag) is AreaTagsCache areaTagsCache))
			{
				// Without a tag cache the list stays empty and no tags can be chosen.
				return;
			}
			foreach (AreaTagsObj item in areaTagsCache.Items)
			{
				if (buf != null)
				{
					// buf lists tag names to pre-check. Null leaves every tag unchecked.
					TagsAreasView.Add(item, Array.IndexOf(buf, item.TagName) >= 0);
				}
				else
				{
					TagsAreasView.Add(item, false);
				}
			}
			TagsAreasView.EndUpdate();
		}

		/// <summary>
		/// components holds imageList1, the one component created with it. The child controls are
		/// released by the base Form through its Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adds the pages in the order the wizard shows them: welcome, name, tags, shape, location.
		/// It wires every handler in this class, sets the defaults (tolerance "20", circle checked,
		/// TBLonLat disabled), and binds District, City, Street, StreetNr and ZipCode to settings
		/// with OnPropertyChanged. Typed values go straight into Settings.Default, and
		/// FWizArea_FormClosing then saves them. TBoxCountry is not bound.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FWizArea));
			this.WizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
			this.LabelWelcome = new System.Windows.Forms.Label();
			this.LabelDesc = new System.Windows.Forms.Label();
			this.LabelNextInfo = new System.Windows.Forms.Label();
			this.WizardCars = new DevComponents.DotNetBar.Wizard();
			this.WizPageName = new DevComponents.DotNetBar.WizardPage();
			this.TBoxTolerance = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LabelTolerance = new System.Windows.Forms.Label();
			this.TBoxDesc = new System.Windows.Forms.TextBox();
			this.TBoxName = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.LabelName = new System.Windows.Forms.Label();
			this.WizPageTags = new DevComponents.DotNetBar.WizardPage();
			this.BtnTags = new DevComponents.DotNetBar.ButtonX();
			this.LabelTags = new System.Windows.Forms.Label();
			this.WizPageType = new DevComponents.DotNetBar.WizardPage();
			this.RBPolyline = new System.Windows.Forms.RadioButton();
			this.RBPolygon = new System.Windows.Forms.RadioButton();
			this.RBCircle = new System.Windows.Forms.RadioButton();
			this.WizPageAddress = new DevComponents.DotNetBar.WizardPage();
			this.BtnFind = new System.Windows.Forms.Button();
			this.CheckBoxLonLat = new System.Windows.Forms.CheckBox();
			this.CBoxCounty = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LabelCountry = new System.Windows.Forms.Label();
			this.LabelCounty = new System.Windows.Forms.Label();
			this.LabelDistrict = new System.Windows.Forms.Label();
			this.LabelCity = new System.Windows.Forms.Label();
			this.LabelZipCode = new System.Windows.Forms.Label();
			this.LabelStreet = new System.Windows.Forms.Label();
			this.LabelStreetNr = new System.Windows.Forms.Label();
			this.TBoxCountry = new System.Windows.Forms.TextBox();
			this.TBoxZipCode = new System.Windows.Forms.MaskedTextBox();
			this.TBLonLat = new System.Windows.Forms.TextBox();
			this.TBoxStreetNr = new System.Windows.Forms.TextBox();
			this.TBoxStreet = new System.Windows.Forms.TextBox();
			this.TBoxCity = new System.Windows.Forms.TextBox();
			this.TBoxDistrict = new System.Windows.Forms.TextBox();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.TagsAreasView = new Torlafen.CommonComp.TagListView();
			this.WizardPageWelcome.SuspendLayout();
			this.WizardCars.SuspendLayout();
			this.WizPageName.SuspendLayout();
			this.WizPageTags.SuspendLayout();
			this.WizPageType.SuspendLayout();
			this.WizPageAddress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
			base.SuspendLayout();
			//
			// WizardPageWelcome
			//
			this.WizardPageWelcome.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.WizardPageWelcome.BackColor = System.Drawing.Color.White;
			this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
			this.WizardPageWelcome.Controls.Add(this.LabelDesc);
			this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
			this.WizardPageWelcome.InteriorPage = false;
			this.WizardPageWelcome.Location = new System.Drawing.Point(0, 0);
			this.WizardPageWelcome.Name = "WizardPageWelcome";
			this.WizardPageWelcome.Size = new System.Drawing.Size(651, 346);
			this.WizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
			this.WizardPageWelcome.Style.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WizardPageWelcome.Style.BackgroundImage")));
			this.WizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizardPageWelcome.Style.Class = "";
			this.WizardPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.StyleMouseDown.Class = "";
			this.WizardPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.StyleMouseOver.Class = "";
			this.WizardPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.TabIndex = 7;
			//
			// LabelWelcome
			//
			this.LabelWelcome.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new System.Drawing.Size(427, 66);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			//
			// LabelDesc
			//
			this.LabelDesc.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
			this.LabelDesc.Location = new System.Drawing.Point(210, 100);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new System.Drawing.Size(426, 214);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief de" +
				"scription of the process wizard is covering.>";
			//
			// LabelNextInfo
			//
			this.LabelNextInfo.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			this.LabelNextInfo.Location = new System.Drawing.Point(210, 323);
			this.LabelNextInfo.Name = "LabelNextInfo";
			this.LabelNextInfo.Size = new System.Drawing.Size(398, 13);
			this.LabelNextInfo.TabIndex = 2;
			this.LabelNextInfo.Text = "To continue, click Next.";
			//
			// WizardCars
			//
			this.WizardCars.Cursor = System.Windows.Forms.Cursors.Default;
			this.WizardCars.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardCars.FinishButtonAlwaysVisible = true;
			this.WizardCars.FinishButtonTabIndex = 3;
			this.WizardCars.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.WizardCars.FooterStyle.BackColorGradientAngle = 90;
			this.WizardCars.FooterStyle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WizardCars.FooterStyle.BackgroundImage")));
			this.WizardCars.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizardCars.FooterStyle.BorderBottomWidth = 1;
			this.WizardCars.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardCars.FooterStyle.BorderLeftWidth = 1;
			this.WizardCars.FooterStyle.BorderRightWidth = 1;
			this.WizardCars.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardCars.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.WizardCars.FooterStyle.BorderTopWidth = 1;
			this.WizardCars.FooterStyle.Class = "";
			this.WizardCars.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardCars.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardCars.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardCars.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.Yes;
			this.WizardCars.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WizardCars.HeaderImage = ((System.Drawing.Image)(resources.GetObject("WizardCars.HeaderImage")));
			this.WizardCars.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.WizardCars.HeaderStyle.BackColorGradientAngle = 90;
			this.WizardCars.HeaderStyle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("WizardCars.HeaderStyle.BackgroundImage")));
			this.WizardCars.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
			this.WizardCars.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardCars.HeaderStyle.BorderBottomWidth = 1;
			this.WizardCars.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardCars.HeaderStyle.BorderLeftWidth = 1;
			this.WizardCars.HeaderStyle.BorderRightWidth = 1;
			this.WizardCars.HeaderStyle.BorderTopWidth = 1;
			this.WizardCars.HeaderStyle.Class = "";
			this.WizardCars.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardCars.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardCars.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardCars.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.WizardCars.Location = new System.Drawing.Point(0, 0);
			this.WizardCars.Name = "WizardCars";
			this.WizardCars.Size = new System.Drawing.Size(651, 392);
			this.WizardCars.TabIndex = 0;
			this.WizardCars.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizardPageWelcome,
            this.WizPageName,
            this.WizPageTags,
            this.WizPageType,
            this.WizPageAddress});
			this.WizardCars.WizardPageChanged += new DevComponents.DotNetBar.WizardPageChangeEventHandler(WizardCars_WizardPageChanged);
			this.WizardCars.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardCars_CancelButtonClick);
			this.WizardCars.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardCars_NextButtonClick);
			this.WizardCars.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(WizardCars_WizardPageChanging);
			this.WizardCars.FinishButtonClick += new System.ComponentModel.CancelEventHandler(WizardCars_FinishButtonClick);
			this.WizardCars.HelpButtonClick += new System.ComponentModel.CancelEventHandler(WizardCars_HelpButtonClick);
			//
			// WizPageName
			//
			this.WizPageName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.WizPageName.AntiAlias = false;
			this.WizPageName.Controls.Add(this.TBoxTolerance);
			this.WizPageName.Controls.Add(this.label1);
			this.WizPageName.Controls.Add(this.LabelTolerance);
			this.WizPageName.Controls.Add(this.TBoxDesc);
			this.WizPageName.Controls.Add(this.TBoxName);
			this.WizPageName.Controls.Add(this.Label2);
			this.WizPageName.Controls.Add(this.LabelName);
			this.WizPageName.Location = new System.Drawing.Point(7, 72);
			this.WizPageName.Name = "WizPageName";
			this.WizPageName.PageDescription = "Podaj nazwę, opis i tolerancję nowego obszaru. Wypełnienie tych danych jest koni" +
				"eczne";
			this.WizPageName.PageTitle = "Podstawowe dane dotyczące obszaru";
			this.WizPageName.Size = new System.Drawing.Size(637, 262);
			this.WizPageName.Style.Class = "";
			this.WizPageName.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageName.StyleMouseDown.Class = "";
			this.WizPageName.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageName.StyleMouseOver.Class = "";
			this.WizPageName.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageName.TabIndex = 0;
			//
			// TBoxTolerance
			//
			this.TBoxTolerance.Location = new System.Drawing.Point(228, 152);
			this.TBoxTolerance.MaxLength = 8;
			this.TBoxTolerance.Name = "TBoxTolerance";
			this.TBoxTolerance.Size = new System.Drawing.Size(75, 20);
			this.TBoxTolerance.TabIndex = 2;
			this.TBoxTolerance.Text = "20";
			this.TBoxTolerance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(302, 151);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 20);
			this.label1.TabIndex = 6;
			this.label1.Text = "metry";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// LabelTolerance
			//
			this.LabelTolerance.Location = new System.Drawing.Point(156, 151);
			this.LabelTolerance.Name = "LabelTolerance";
			this.LabelTolerance.Size = new System.Drawing.Size(66, 20);
			this.LabelTolerance.TabIndex = 5;
			this.LabelTolerance.Text = "---Tolerancja";
			this.LabelTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// TBoxDesc
			//
			this.TBoxDesc.Location = new System.Drawing.Point(228, 121);
			this.TBoxDesc.MaxLength = 100;
			this.TBoxDesc.Name = "TBoxDesc";
			this.TBoxDesc.Size = new System.Drawing.Size(253, 20);
			this.TBoxDesc.TabIndex = 1;
			//
			// TBoxName
			//
			this.TBoxName.Location = new System.Drawing.Point(228, 90);
			this.TBoxName.MaxLength = 50;
			this.TBoxName.Name = "TBoxName";
			this.TBoxName.Size = new System.Drawing.Size(253, 20);
			this.TBoxName.TabIndex = 0;
			//
			// Label2
			//
			this.Label2.Location = new System.Drawing.Point(156, 122);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(66, 20);
			this.Label2.TabIndex = 4;
			this.Label2.Text = "---Opis";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelName
			//
			this.LabelName.Location = new System.Drawing.Point(156, 93);
			this.LabelName.Name = "LabelName";
			this.LabelName.Size = new System.Drawing.Size(66, 20);
			this.LabelName.TabIndex = 3;
			this.LabelName.Text = "---Nazwa";
			this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// WizPageTags
			//
			this.WizPageTags.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.WizPageTags.AntiAlias = false;
			this.WizPageTags.Controls.Add(this.TagsAreasView);
			this.WizPageTags.Controls.Add(this.BtnTags);
			this.WizPageTags.Controls.Add(this.LabelTags);
			this.WizPageTags.Location = new System.Drawing.Point(7, 72);
			this.WizPageTags.Name = "WizPageTags";
			this.WizPageTags.PageDescription = "Zaznacz odpowiednie tagi (kategorie) pasujące do nowego obszaru. Możesz zaznaczyć" +
				" jeden lub wiele tagów, możesz również pominąć ten krok";
			this.WizPageTags.PageTitle = "Tagi obszarów";
			this.WizPageTags.Size = new System.Drawing.Size(637, 262);
			this.WizPageTags.Style.Class = "";
			this.WizPageTags.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageTags.StyleMouseDown.Class = "";
			this.WizPageTags.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageTags.StyleMouseOver.Class = "";
			this.WizPageTags.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageTags.TabIndex = 9;
			//
			// BtnTags
			//
			this.BtnTags.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnTags.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BtnTags.Location = new System.Drawing.Point(558, 212);
			this.BtnTags.Name = "BtnTags";
			this.BtnTags.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
			this.BtnTags.Size = new System.Drawing.Size(20, 20);
			this.BtnTags.TabIndex = 57;
			this.BtnTags.Text = "...";
			//
			// LabelTags
			//
			this.LabelTags.Location = new System.Drawing.Point(58, 30);
			this.LabelTags.Name = "LabelTags";
			this.LabelTags.Size = new System.Drawing.Size(78, 24);
			this.LabelTags.TabIndex = 56;
			this.LabelTags.Text = "---Tagi obszaru";
			this.LabelTags.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// WizPageType
			//
			this.WizPageType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.WizPageType.AntiAlias = false;
			this.WizPageType.Controls.Add(this.PictureBox1);
			this.WizPageType.Controls.Add(this.RBPolyline);
			this.WizPageType.Controls.Add(this.RBPolygon);
			this.WizPageType.Controls.Add(this.RBCircle);
			this.WizPageType.Location = new System.Drawing.Point(7, 72);
			this.WizPageType.Name = "WizPageType";
			this.WizPageType.PageDescription = "Wybierz kształt obrysowujący obszar. ";
			this.WizPageType.PageTitle = "Kształt obszaru";
			this.WizPageType.Size = new System.Drawing.Size(637, 262);
			this.WizPageType.Style.Class = "";
			this.WizPageType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageType.StyleMouseDown.Class = "";
			this.WizPageType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageType.StyleMouseOver.Class = "";
			this.WizPageType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageType.TabIndex = 0;
			//
			// RBPolyline
			//
			this.RBPolyline.AutoSize = true;
			this.RBPolyline.Location = new System.Drawing.Point(118, 127);
			this.RBPolyline.Name = "RBPolyline";
			this.RBPolyline.Size = new System.Drawing.Size(47, 17);
			this.RBPolyline.TabIndex = 2;
			this.RBPolyline.Text = "Linia";
			this.RBPolyline.UseVisualStyleBackColor = true;
			this.RBPolyline.CheckedChanged += new System.EventHandler(this.RBCircle_CheckedChanged);
			//
			// RBPolygon
			//
			this.RBPolygon.AutoSize = true;
			this.RBPolygon.Location = new System.Drawing.Point(118, 104);
			this.RBPolygon.Name = "RBPolygon";
			this.RBPolygon.Size = new System.Drawing.Size(70, 17);
			this.RBPolygon.TabIndex = 1;
			this.RBPolygon.Text = "Wielobok";
			this.RBPolygon.UseVisualStyleBackColor = true;
			this.RBPolygon.CheckedChanged += new System.EventHandler(this.RBCircle_CheckedChanged);
			//
			// RBCircle
			//
			this.RBCircle.AutoSize = true;
			this.RBCircle.Checked = true;
			this.RBCircle.Location = new System.Drawing.Point(118, 81);
			this.RBCircle.Name = "RBCircle";
			this.RBCircle.Size = new System.Drawing.Size(54, 17);
			this.RBCircle.TabIndex = 0;
			this.RBCircle.TabStop = true;
			this.RBCircle.Text = "Okrąg";
			this.RBCircle.UseVisualStyleBackColor = true;
			this.RBCircle.CheckedChanged += new System.EventHandler(this.RBCircle_CheckedChanged);
			//
			// WizPageAddress
			//
			this.WizPageAddress.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.WizPageAddress.AntiAlias = false;
			this.WizPageAddress.Controls.Add(this.BtnFind);
			this.WizPageAddress.Controls.Add(this.CheckBoxLonLat);
			this.WizPageAddress.Controls.Add(this.CBoxCounty);
			this.WizPageAddress.Controls.Add(this.LabelCountry);
			this.WizPageAddress.Controls.Add(this.LabelCounty);
			this.WizPageAddress.Controls.Add(this.LabelDistrict);
			this.WizPageAddress.Controls.Add(this.LabelCity);
			this.WizPageAddress.Controls.Add(this.LabelZipCode);
			this.WizPageAddress.Controls.Add(this.LabelStreet);
			this.WizPageAddress.Controls.Add(this.LabelStreetNr);
			this.WizPageAddress.Controls.Add(this.TBoxCountry);
			this.WizPageAddress.Controls.Add(this.TBoxZipCode);
			this.WizPageAddress.Controls.Add(this.TBLonLat);
			this.WizPageAddress.Controls.Add(this.TBoxStreetNr);
			this.WizPageAddress.Controls.Add(this.TBoxStreet);
			this.WizPageAddress.Controls.Add(this.TBoxCity);
			this.WizPageAddress.Controls.Add(this.TBoxDistrict);
			this.WizPageAddress.Location = new System.Drawing.Point(7, 72);
			this.WizPageAddress.Name = "WizPageAddress";
			this.WizPageAddress.PageDescription = "Wypełnij pola adresowe aby ustawić mapę w odpowiedniej lokalizacji.  Po wciśnięci" +
				"u przycisku \"Zakończ\" będzie można jeszcze skorygować położenie i kształt obszar" +
				"u na mapie za  pomocą myszki.";
			this.WizPageAddress.PageTitle = "Położenie obszaru";
			this.WizPageAddress.Size = new System.Drawing.Size(637, 262);
			this.WizPageAddress.Style.Class = "";
			this.WizPageAddress.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageAddress.StyleMouseDown.Class = "";
			this.WizPageAddress.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageAddress.StyleMouseOver.Class = "";
			this.WizPageAddress.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizPageAddress.TabIndex = 11;
			//
			// BtnFind
			//
			this.BtnFind.Location = new System.Drawing.Point(541, 24);
			this.BtnFind.Name = "BtnFind";
			this.BtnFind.Size = new System.Drawing.Size(28, 25);
			this.BtnFind.TabIndex = 43;
			this.BtnFind.UseVisualStyleBackColor = true;
			this.BtnFind.Click += new System.EventHandler(this.BtnFind_Click);
			//
			// CheckBoxLonLat
			//
			this.CheckBoxLonLat.AutoSize = true;
			this.CheckBoxLonLat.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.CheckBoxLonLat.Location = new System.Drawing.Point(140, 198);
			this.CheckBoxLonLat.Name = "CheckBoxLonLat";
			this.CheckBoxLonLat.Size = new System.Drawing.Size(99, 17);
			this.CheckBoxLonLat.TabIndex = 42;
			this.CheckBoxLonLat.Text = "---Współrzędne";
			this.CheckBoxLonLat.UseVisualStyleBackColor = true;
			this.CheckBoxLonLat.CheckedChanged += new System.EventHandler(this.CheckBoxLonLat_CheckedChanged);
			//
			// CBoxCounty
			//
			this.CBoxCounty.DisplayMember = "Text";
			this.CBoxCounty.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxCounty.DropDownHeight = 240;
			this.CBoxCounty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxCounty.FormattingEnabled = true;
			this.CBoxCounty.IntegralHeight = false;
			this.CBoxCounty.ItemHeight = 14;
			this.CBoxCounty.Location = new System.Drawing.Point(240, 54);
			this.CBoxCounty.Name = "CBoxCounty";
			this.CBoxCounty.Size = new System.Drawing.Size(161, 20);
			this.CBoxCounty.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxCounty.TabIndex = 33;
			//
			// LabelCountry
			//
			this.LabelCountry.Location = new System.Drawing.Point(138, 34);
			this.LabelCountry.Name = "LabelCountry";
			this.LabelCountry.Size = new System.Drawing.Size(100, 13);
			this.LabelCountry.TabIndex = 35;
			this.LabelCountry.Text = "---Kraj";
			this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelCounty
			//
			this.LabelCounty.Location = new System.Drawing.Point(138, 58);
			this.LabelCounty.Name = "LabelCounty";
			this.LabelCounty.Size = new System.Drawing.Size(100, 13);
			this.LabelCounty.TabIndex = 36;
			this.LabelCounty.Text = "---Województwo";
			this.LabelCounty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelDistrict
			//
			this.LabelDistrict.Location = new System.Drawing.Point(138, 80);
			this.LabelDistrict.Name = "LabelDistrict";
			this.LabelDistrict.Size = new System.Drawing.Size(100, 13);
			this.LabelDistrict.TabIndex = 37;
			this.LabelDistrict.Text = "---Powiat";
			this.LabelDistrict.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelCity
			//
			this.LabelCity.Location = new System.Drawing.Point(138, 103);
			this.LabelCity.Name = "LabelCity";
			this.LabelCity.Size = new System.Drawing.Size(100, 13);
			this.LabelCity.TabIndex = 38;
			this.LabelCity.Text = "---Miasto";
			this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelZipCode
			//
			this.LabelZipCode.Location = new System.Drawing.Point(138, 126);
			this.LabelZipCode.Name = "LabelZipCode";
			this.LabelZipCode.Size = new System.Drawing.Size(100, 13);
			this.LabelZipCode.TabIndex = 39;
			this.LabelZipCode.Text = "---Kod";
			this.LabelZipCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelStreet
			//
			this.LabelStreet.Location = new System.Drawing.Point(138, 149);
			this.LabelStreet.Name = "LabelStreet";
			this.LabelStreet.Size = new System.Drawing.Size(100, 13);
			this.LabelStreet.TabIndex = 40;
			this.LabelStreet.Text = "---Ulica";
			this.LabelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// LabelStreetNr
			//
			this.LabelStreetNr.Location = new System.Drawing.Point(138, 172);
			this.LabelStreetNr.Name = "LabelStreetNr";
			this.LabelStreetNr.Size = new System.Drawing.Size(100, 13);
			this.LabelStreetNr.TabIndex = 41;
			this.LabelStreetNr.Text = "---Nr lokalu";
			this.LabelStreetNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// TBoxCountry
			//
			this.TBoxCountry.Location = new System.Drawing.Point(240, 31);
			this.TBoxCountry.MaxLength = 50;
			this.TBoxCountry.Name = "TBoxCountry";
			this.TBoxCountry.Size = new System.Drawing.Size(161, 20);
			this.TBoxCountry.TabIndex = 32;
			//
			// TBoxZipCode
			//
			this.TBoxZipCode.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Torlafen.TrackAreas.Properties.Settings.Default, "ZipCode", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.TBoxZipCode.Location = new System.Drawing.Point(240, 123);
			this.TBoxZipCode.Mask = "00-000";
			this.TBoxZipCode.Name = "TBoxZipCode";
			this.TBoxZipCode.Size = new System.Drawing.Size(161, 20);
			this.TBoxZipCode.TabIndex = 29;
			//
			// TBLonLat
			//
			this.TBLonLat.Enabled = false;
			this.TBLonLat.Location = new System.Drawing.Point(240, 195);
			this.TBLonLat.MaxLength = 50;
			this.TBLonLat.Name = "TBLonLat";
			this.TBLonLat.Size = new System.Drawing.Size(161, 20);
			this.TBLonLat.TabIndex = 31;
			//
			// TBoxStreetNr
			//
			this.TBoxStreetNr.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Torlafen.TrackAreas.Properties.Settings.Default, "StreetNr", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.TBoxStreetNr.Location = new System.Drawing.Point(240, 169);
			this.TBoxStreetNr.MaxLength = 50;
			this.TBoxStreetNr.Name = "TBoxStreetNr";
			this.TBoxStreetNr.Size = new System.Drawing.Size(161, 20);
			this.TBoxStreetNr.TabIndex = 31;
			this.TBoxStreetNr.Text = global::Torlafen.TrackAreas.Properties.Settings.Default.StreetNr;
			//
			// TBoxStreet
			//
			this.TBoxStreet.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Torlafen.TrackAreas.Properties.Settings.Default, "Street", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.TBoxStreet.Location = new System.Drawing.Point(240, 146);
			this.TBoxStreet.MaxLength = 50;
			this.TBoxStreet.Name = "TBoxStreet";
			this.TBoxStreet.Size = new System.Drawing.Size(161, 20);
			this.TBoxStreet.TabIndex = 30;
			this.TBoxStreet.Text = global::Torlafen.TrackAreas.Properties.Settings.Default.Street;
			//
			// TBoxCity
			//
			this.TBoxCity.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Torlafen.TrackAreas.Properties.Settings.Default, "City", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.TBoxCity.Location = new System.Drawing.Point(240, 100);
			this.TBoxCity.MaxLength = 50;
			this.TBoxCity.Name = "TBoxCity";
			this.TBoxCity.Size = new System.Drawing.Size(161, 20);
			this.TBoxCity.TabIndex = 28;
			this.TBoxCity.Text = global::Torlafen.TrackAreas.Properties.Settings.Default.City;
			//
			// TBoxDistrict
			//
			this.TBoxDistrict.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Torlafen.TrackAreas.Properties.Settings.Default, "District", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.TBoxDistrict.Location = new System.Drawing.Point(240, 77);
			this.TBoxDistrict.MaxLength = 50;
			this.TBoxDistrict.Name = "TBoxDistrict";
			this.TBoxDistrict.Size = new System.Drawing.Size(161, 20);
			this.TBoxDistrict.TabIndex = 34;
			this.TBoxDistrict.Text = global::Torlafen.TrackAreas.Properties.Settings.Default.District;
			//
			// PictureBox1
			//
			this.PictureBox1.Location = new System.Drawing.Point(252, 25);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(235, 206);
			this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.PictureBox1.TabIndex = 1;
			this.PictureBox1.TabStop = false;
			//
			// imageList1
			//
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			//
			// TagsAreasView
			//
			this.TagsAreasView.Location = new System.Drawing.Point(141, 34);
			this.TagsAreasView.Name = "TagsAreasView";
			this.TagsAreasView.Size = new System.Drawing.Size(413, 199);
			this.TagsAreasView.TabIndex = 58;
			//
			// FWizArea
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(651, 392);
			this.Controls.Add(this.WizardCars);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWizArea";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FWizArea";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FWizArea_FormClosing);
			this.WizardPageWelcome.ResumeLayout(false);
			this.WizardCars.ResumeLayout(false);
			this.WizPageName.ResumeLayout(false);
			this.WizPageName.PerformLayout();
			this.WizPageTags.ResumeLayout(false);
			this.WizPageType.ResumeLayout(false);
			this.WizPageType.PerformLayout();
			this.WizPageAddress.ResumeLayout(false);
			this.WizPageAddress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
			base.ResumeLayout(false);
		}
	}
}

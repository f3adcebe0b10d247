/*
 * Shows one imported client record in an editable dialog and lets the user place the client on a
 * map. On open, it checks the seller, geocodes the address and draws a circular area before the
 * user changes anything. The caller sets Record before the form loads. OnFormLoad fills the status
 * image list, adds the area layer and calls SetupContent, which fills the controls and runs a
 * first geocode. After that, the Localize button or a double-click on the map updates mGP, the
 * address label and the drawn area. OnOkClick validates the fields in a fixed order and calls
 * ReadFromContent, which writes back into the record and may create or replace the contractor's
 * area. The label ImageIndex values carry geocode results from the localize step to the OK checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.Maps;
using Torlafen.MapInterface;
using Torlafen.LangTools;
using Torlafen.MapControl;
using FentaTo;
using Torlafen.DataTypes;
using FentaTo.Log;

namespace Torlafen.RoutePlanning.Sollenia
{
    internal partial class FSolleniaEditRecord : Form, ILocalizable
    {
        /// <summary>
        /// The record is edited in place: ReadFromContent and OnOkClick write straight into this
        /// object. It stays null until the Record property is set.
        /// </summary>
        private ImportRecord mRecord = null;
        /// <summary>
        /// Holds the last located point, set either by geocoding or by a map double-click.
        /// OnOkClick refuses to save while it is null, and ReadFromContent takes the area centre
        /// and GeoLevel from it.
        /// </summary>
        private GeocodePositionPoint mGP = null;
        /// <summary>
        /// Added to the map once in OnFormLoad. AddArea and SetupContent clear it before adding, so
        /// it holds at most one object at a time.
        /// </summary>
        private Layer mAreaLayer = new Layer();
        /// <summary>
        /// Only a map double-click sets this, and nothing resets it.
        /// </summary>
        private bool mAreaMoved = false;
        /// <summary>
        /// Designer container that owns StateImgList. Dispose releases it.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private OkCancelLogo okCancelLogo1;
        private TextBox TBoxDepartment;
        private Label LDepartment;
        private TextBox TBoxLogo;
        private Label LLogo;
        private TextBox TBoxClientID;
        private Label LClientID;
        private TextBox TBoxSeller;
        private Label LSeller;
        private TextBox TBoxName;
        private Label LName;
        private CheckBox ChBoxSaturday;
        private CheckBox ChBoxFriday;
        private CheckBox ChBoxThursday;
        private CheckBox ChBoxWednesday;
        private CheckBox ChBoxTuesday;
        private CheckBox ChBoxMonday;
        private TextBox TBoxStreetNumber;
        private Label LStreetNumber;
        private TextBox TBoxStreet;
        private Label LStreet;
        private TextBox TBoxPostCode;
        private Label LPostCode;
        private TextBox TBoxCity;
        private Label LCity;
        private Torlafen.MapControl.MapCtrl MapView;
        /// <summary>
        /// Starts empty and is filled in OnFormLoad. Every label with an ImageList points here, so
        /// its ImageIndex picks one of these icons.
        /// </summary>
        private ImageList StateImgList;
        /// <summary>
        /// Its Click is wired to OnBtnLocalizeClick, so this is the geocode button.
        /// </summary>
        private Button button1;
        /// <summary>
        /// Receives the reverse-geocoded address text from Degeocode. The same text is then passed
        /// to AddArea as the area description.
        /// </summary>
        private Label LCrossAddress;
        private Button BtnCheckWorker;

        /// <summary>
        /// Content is not filled here because Record is normally set after construction.
        /// SetupContent runs from OnFormLoad instead.
        /// </summary>
        public FSolleniaEditRecord()
        {
            InitializeComponent();
            // The map shows the same data source that OnBtnLocalizeClick and Degeocode later
            // query.
            MapView.SetMapSource(Maps.MInf.ModInfo.GetMapDataSource());
            Localize();
        }

        public void Localize()
        {
            // Without a localizer, the designer texts stay in place.
            if (LC.Localizer == null) //safe guard
                return;
            // Label and day check-box texts come from localizer keys and replace the designer's
            // placeholder texts.
            LDepartment.Text = LC.Localizer["RoutePlan.LabelDepartment"];
            LSeller.Text = LC.Localizer["RoutePlan.LabelSeller"];
            LClientID.Text = LC.Localizer["RoutePlan.LabelClientID"];
            LLogo.Text = LC.Localizer["RoutePlan.LabelShortName"];
            LName.Text = LC.Localizer["CardFiles.LabelNameL2"];
            LPostCode.Text = LC.Localizer["CardFiles.LabelPostCode"];
            LCity.Text = LC.Localizer["CardFiles.LabelCity"];
            LStreet.Text = LC.Localizer["CardFiles.LabelStreet"];
            LStreetNumber.Text = LC.Localizer["CardFiles.LabelStreetNumber"];
            ChBoxMonday.Text = LC.Localizer["Common.Monday"];
            ChBoxTuesday.Text = LC.Localizer["Common.Tuesday"];
            ChBoxWednesday.Text = LC.Localizer["Common.Wednesday"];
            ChBoxThursday.Text = LC.Localizer["Common.Thursday"];
            ChBoxFriday.Text = LC.Localizer["Common.Friday"];
            ChBoxSaturday.Text = LC.Localizer["Common.Saturday"];
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // The order of these images fixes the ImageIndex values used across the form: 0 OK, 1
            // seller not found, 2 no vehicle, 3 no worker area, 4 address part not matched by the
            // geocoder. Appending or reordering images changes what every label shows.
            StateImgList.Images.Add(ResData.Properties.Resources.OKCircle16);
            StateImgList.Images.Add(ResData.Properties.Resources.ErrorUser16);
            StateImgList.Images.Add(ResData.Properties.Resources.Car);
            StateImgList.Images.Add(ResData.Properties.Resources.AreaNotExist16);
            StateImgList.Images.Add(ResData.Properties.Resources.MapGlobeRed16);
            StateImgList.Images.Add(ResData.Properties.Resources.AutoGenRep16);
            StateImgList.Images.Add(ResData.Properties.Resources.ErrorCircle16);
            BtnCheckWorker.Image = ResData.Properties.Resources.PlayGreen16;
            // The department box is read-only and is never written back, so it gets the read-only
            // background colour. SetupContent uses the same colour for a read-only ID box.
            TBoxDepartment.BackColor = Const.TextBoxBgColor;
            // The designer turns the scale and slider off, and this load step turns them on.
            MapView.MapScaleVisible = true;
            MapView.MapSliderVisible = true;
            // The layer must be on the map before SetupContent fills it.
            MapView.LayersLst.Add(mAreaLayer);
            // Runs after the image list is filled, so the ImageIndex values SetupContent sets
            // already have icons behind them.
            SetupContent();
        }

        /// <summary>
        /// These are the same seller checks OnOkClick runs, but nothing is stored. Keep the two in
        /// step. Checking stops at the first failure.
        /// </summary>
        private void OnBtnCheckWorkerClick(object sender, EventArgs e)
        {
            // Trimming means a seller made only of spaces counts as empty.
            if (TBoxSeller.Text.Trim() == String.Empty)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoSeller"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 7;
                return;
            }
            else
            {
                // Set to the OK icon before the lookups, so each failure below overwrites it with
                // its own icon. When every check passes, the icon stays OK and no message appears.
                LSeller.ImageIndex = 0;
            }
            int? idWorker = DataSearch.GetWorkerID(TBoxSeller.Text.Trim());
            if (idWorker == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRSellerNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 1;
                return;
            }
            // The vehicle lookup depends on the worker ID found just above, so the checks cannot
            // be reordered.
            if (DataSearch.GetMeasureObjectID(idWorker) == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRVehicleNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 2;
                return;
            }
            // The worker area is looked up by the seller text, not by idWorker.
            if (DataSearch.GetWorkerArea(TBoxSeller.Text.Trim()) == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRWorkerAreaNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 3;
                return;
            }
        }

        /// <summary>
        /// Runs the checks in this order: client ID (only when editable), seller, worker, vehicle,
        /// worker area, name and short name, at least one day, city and post code, located point,
        /// geocode match, street precision. It writes the record only if every check passes.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
            // Reset first so every early return below leaves the dialog open. Only the last line
            // of this method sets OK.
            this.DialogResult = DialogResult.None;
            long clientID;
            int no;
            // Computed before the ReadOnly branch because it is also passed to ReadFromContent
            // when the ID box is read-only.
            clientID = DataSearch.MakeForeignID(mRecord.Department, TBoxClientID.Text.Trim());
            if (!TBoxClientID.ReadOnly)
            { //TBoxClientID.ReadOnly == false, when mRecord.ForeignID is zero or mState is IDDuplicated
                // The ID must parse as Int32, which matches the low 32 bits shown in SetupContent.
                if (TBoxClientID.Text.Trim() == String.Empty || !Int32.TryParse(TBoxClientID.Text.Trim(), out no))
                {
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoClientID"], LC.Localizer["RoutePlan.Import"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    LClientID.ImageIndex = 7;
                    return;
                }
                LClientID.ImageIndex = 0;
                // MakeForeignID combines the department with the typed text. A result of zero or
                // less is rejected even when the text parsed as an Int32.
                if (clientID <= 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRClientIDError"], LC.Localizer["RoutePlan.Import"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    LClientID.ImageIndex = 7;
                    return;
                }
                // Any existing contractor with this ID stops saving, whichever button the user
                // presses.
                if (DataSearch.FindContractor(clientID) != null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRClientExists"], LC.Localizer["RoutePlan.Import"],
                        MessageBoxButtons.YesNo, MessageBoxIconA.Question);
                    LClientID.ImageIndex = 7;
                    return;
                }
            }
            // Same chain as OnBtnCheckWorkerClick. Here the worker ID, vehicle ID and worker area
            // are kept so they can be written into the record at the end.
            if (TBoxSeller.Text.Trim() == String.Empty)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoSeller"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 7;
                return;
            }
            LSeller.ImageIndex = 0;
            int? idWorker = DataSearch.GetWorkerID(TBoxSeller.Text.Trim());
            if (idWorker == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRSellerNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 1;
                return;
            }
            int? measObj = DataSearch.GetMeasureObjectID(idWorker);
            if (measObj == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRVehicleNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 2;
                return;
            }
            AreaObj workerArea = DataSearch.GetWorkerArea(TBoxSeller.Text.Trim());
            if (workerArea == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRWorkerAreaNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                LSeller.ImageIndex = 3;
                return;
            }
            // One message covers both fields. If both are empty, both labels are marked.
            if (TBoxName.Text.Trim() == String.Empty || TBoxLogo.Text.Trim() == String.Empty)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoNameOrLogo"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                if (TBoxName.Text.Trim() == String.Empty)
                    LName.ImageIndex = 7;
                if (TBoxLogo.Text.Trim() == String.Empty)
                    LLogo.ImageIndex = 7;
                return;
            }
            else
            {
                // The OK icons are set only when both fields are filled.
                LName.ImageIndex = 0;
                LLogo.ImageIndex = 0;
            }
            // At least one of the six days must be ticked. This failure marks no label.
            if (!ChBoxMonday.Checked && !ChBoxTuesday.Checked && !ChBoxWednesday.Checked &&
                !ChBoxThursday.Checked && !ChBoxFriday.Checked && !ChBoxSaturday.Checked)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoSelectedDay"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            // Only city and post code are required here. Street and number may stay empty, and
            // their labels then get no icon from geocoding.
            if (TBoxCity.Text.Trim() == String.Empty || TBoxPostCode.Text.Trim() == String.Empty)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoAddress"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                if (TBoxCity.Text.Trim() == String.Empty)
                    LCity.ImageIndex = 7;
                if (TBoxPostCode.Text.Trim() == String.Empty)
                    LPostCode.ImageIndex = 7;
                return;
            }
            // mGP stays null until a geocode call returns a result or a point is picked on the
            // map.
            if (mGP == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRAddressNotLocalized"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            // Empty city or post code has already returned above, so a positive index here can
            // only come from geocoding. Index 4 means the geocoder did not match that part, and
            // that blocks saving.
            if (LCity.ImageIndex > 0 || LPostCode.ImageIndex > 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRAddressNotFound"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            // An imprecise street or number is only a soft warning, and the user may accept it. An
            // imprecise city or post code (above) is a hard stop.
            if (LStreet.ImageIndex > 0 || LStreetNumber.ImageIndex > 0)
            {
                if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRAddressPrecisionQuery"], LC.Localizer["RoutePlan.Import"],
                     MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
                    return;
            }
            // ReadFromContent may create the contractor and its area, so it runs before the worker
            // fields are filled in.
            ReadFromContent(clientID);
            // These values come from the seller checks above, not from ReadFromContent.
            mRecord.IdMeasureObject = measObj;
            mRecord.IdWorker = idWorker;
            mRecord.WorkerArea = workerArea;
            mRecord.Changed = true;
            // The record is marked Ok and changed only after every check above has passed.
            mRecord.State = ImportRecordStatus.Ok;
            // When the form is shown with ShowDialog, setting OK closes it and returns this result
            // to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Builds a one-point geocode request from the four address boxes. It then updates mGP, the
        /// four address label icons, LCrossAddress and the drawn area. SetupContent calls it with
        /// null arguments, and it reads neither.
        /// </summary>
        private void OnBtnLocalizeClick(object sender, EventArgs e)
        {
            List<PointToLocalize> ptls = new List<PointToLocalize>();
            PointToLocalize ptl = new PointToLocalize();
            // The country is a fixed value and is not taken from the record.
            ptl.Country = "Polska";
            ptl.Zip = TBoxPostCode.Text.Trim();
            ptl.City = TBoxCity.Text.Trim();
            ptl.Street = TBoxStreet.Text.Trim();
            ptl.StreetNumber = TBoxStreetNumber.Text.Trim();
            ptls.Add(ptl);
            try
            {
                // On success mGP is replaced. If Information is zero, mGP is reset to null further
                // down, and OnOkClick will not save until a point is found.
                List<GeocodePositionPoint> gps = Maps.MInf.ModInfo.GetMapDataSource().Geocode(ptls, false);
                // Exactly one point is sent, so the first result belongs to it. If the list is
                // empty, the exception is handled by the catch below.
                mGP = gps[0];
                // With no precision reported, the labels and the map are left unchanged.
                if (mGP.Information > 0)
                {
                    // 0 shows the OK icon and 4 shows the unmatched icon. -1 shows no icon because
                    // that field was empty and there was nothing to match.
                    if (ptl.Zip != String.Empty)
                        LPostCode.ImageIndex = ((mGP.Information & GeocodeLevel.ZipCode) > 0) ? 0 : 4;
                    else
                        LPostCode.ImageIndex = -1;
                    if (ptl.City != String.Empty)
                        LCity.ImageIndex = ((mGP.Information & GeocodeLevel.City) > 0) ? 0 : 4;
                    else
                        LCity.ImageIndex = -1;
                    // Example: Information has the ZipCode and City bits and the street box is
                    // filled. Street then gets icon 4, and OnOkClick asks before saving. With an
                    // empty street box it gets -1, and no question is asked.
                    if (ptl.Street != String.Empty)
                        LStreet.ImageIndex = ((mGP.Information & GeocodeLevel.Street) > 0) ? 0 : 4;
                    else
                        LStreet.ImageIndex = -1;
                    if (ptl.StreetNumber != String.Empty)
                        LStreetNumber.ImageIndex = ((mGP.Information & GeocodeLevel.StreetNumber) > 0) ? 0 : 4;
                    else
                        LStreetNumber.ImageIndex = -1;
                    // Degeocode must run before AddArea because AddArea receives the LCrossAddress
                    // text that Degeocode just set.
                    Degeocode(mGP.Longitude, mGP.Latitude);
                    // Replaces whatever area was shown, including the saved contractor area that
                    // SetupContent drew.
                    AddArea(mGP.Longitude, mGP.Latitude, LCrossAddress.Text);
                }
                else
                    mGP = null;
            }
            catch (Exception ex)
            {
                // mGP is assigned only after Geocode returns, so after a failure it keeps its
                // previous value.
                Logs.Log(Logs.LogLevel.Error, ex);
                // Only the error message is shown. The label icons and the map stay as they were.
                Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.LocalizeError"], LC.Localizer["RoutePlan.Import"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Lets the user place the client by hand when geocoding is missing or off.
        /// </summary>
        private void OnMapDoubleClick(object sender, LonLatEventArgs e, ref bool allowDefAction)
        {
            // Keeps the map control from running its own double-click action.
            allowDefAction = false;
            // Same order as after geocoding: LCrossAddress must be refreshed before it is passed
            // to AddArea.
            Degeocode(e.LL.Longitude, e.LL.Latitude);
            // A picked point is recorded with AllPrecision, so it is treated as an exact location.
            mGP = new GeocodePositionPoint(e.LL.Longitude, e.LL.Latitude, GeocodeLevel.ZipCode | GeocodeLevel.City | GeocodeLevel.Street | GeocodeLevel.StreetNumber);
            // The address label icons are not touched here. An icon 4 left on the city or post
            // code by an earlier geocode still blocks OnOkClick after a point is picked.
            AddArea(e.LL.Longitude, e.LL.Latitude, LCrossAddress.Text);
            // Forces ReadFromContent to rebuild the area of an existing contractor even when the
            // address text is unchanged.
            mAreaMoved = true;
        }
        
        /// <summary>
        /// Reverse-geocodes one point and writes a single line of text into LCrossAddress.
        /// </summary>
        private void Degeocode(double lon, double lat)
        {
            try
            {
                List<PositionPoint> points = new List<PositionPoint>();
                points.Add(new PositionPoint(lon, lat));
                // One point is sent, so the first description belongs to it. An empty result or a
                // failed call falls into the catch.
                PointDescription pd = Maps.MInf.ModInfo.GetMapDataSource().Degeocode(points, null)[0];
                // Example: AreaName2 "A", AreaName3 "B", zip "00-001", no city and street "S" give
                // "p.A, gm.B, 00-001  S". GetName turns the missing city into an empty string,
                // which leaves two spaces.
                LCrossAddress.Text = String.Format("p.{0}, gm.{1}, {2} {3} {4}",
                    pd.AreaName2, pd.AreaName3, pd.Zip, GetName(pd.City), GetName(pd.Street));
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                // Cleared so that a failed lookup leaves no stale address text for the area
                // description.
                LCrossAddress.Text = "";
            }
        }

        /// <summary>
        /// Replaces the area on the map with a new one at the given point and shows it.
        /// </summary>
        private void AddArea(double lon, double lat, string desc)
        {
            // Clearing first keeps the layer at a single area.
            mAreaLayer.Clear();
            mAreaLayer.Add(CreateArea(lon, lat, desc));
            MapView.ShowLayerOnMap(mAreaLayer);
        }

        /// <summary>
        /// Builds a map circle for display only. It is not stored. ReadFromContent builds the
        /// stored area separately, with a 0.0014 offset, so the drawn circle is a little larger
        /// than the saved one.
        /// </summary>
        private MapObject CreateArea(double lon, double lat, string desc)
        {
            CircleArea pa = new CircleArea();
            pa.CenterPoint = new LonLat(lon, lat);
            // The border is 0.0015 degrees of latitude south of the centre. At about 111 km per
            // degree, that gives a radius of roughly 167 m.
            pa.BorderPoint = new LonLat(lon, lat - 0.0015);
            // An alpha of 80 out of 255 keeps the green fill see-through over the map.
            pa.FillColor = Color.FromArgb(80, Color.Green);
            pa.Color = Color.Red;
            pa.FrameImage = ResData.Properties.Resources.ObjectRound24;
            pa.IdArea = -1;
            pa.Visible = true;
            // The description is left empty. The address text goes into CarRefNr and CarDesc
            // instead.
            pa.Desc = "";
            pa.FrameVisible = false;
            pa.DescVisible = true;
            // The name is the localized type label followed by the client type name taken from
            // AreaTypesDict.
            pa.Name = LC.Localizer["Common.LabelType"] + ": " + AreaTypesDict.Dict[AreaTypes.Client];
            pa.CarRefNr = desc;
            pa.CarDesc = desc;
            pa.ColorFrame = Color.FromArgb(150, Color.DarkBlue);
            return pa;

        }
        
        /// <summary>
        /// Lets Degeocode format a missing city or street as an empty string.
        /// </summary>
        private string GetName(NamedPoint np)
        {
            if (np == null)
                return "";
            return np.Name;
        }

        /// <summary>
        /// Copies the record into the controls, sets status icons from the record state, shows any
        /// saved area and then geocodes the loaded address.
        /// </summary>
        private void SetupContent()
        {
            // Without a record, only the map is redrawn. No fields are filled and no geocoding
            // runs.
            if (mRecord == null)
            {
                MapView.MapRefresh();
                return;
            }
            TBoxCity.Text = mRecord.City;
            // Only the low 32 bits are shown. For example, a ForeignID of 0x10000002A displays as
            // 42. This matches the Int32 parse that OnOkClick applies to an edited ID.
            if (mRecord.ForeignID > 0)
                TBoxClientID.Text = (mRecord.ForeignID & 0xFFFFFFFFL).ToString();
            else
                TBoxClientID.Text = "";

            // The designer makes this box read-only. It becomes editable only when there is no ID
            // or the ID is duplicated, and a read-only box gets the same background as the
            // department box.
            if (mRecord.ForeignID <= 0 || mRecord.State == ImportRecordStatus.IDDuplicated)
                TBoxClientID.ReadOnly = false;
            else
                TBoxClientID.BackColor = Const.TextBoxBgColor;
            // The department is shown only. ReadFromContent never writes it back.
            TBoxDepartment.Text = mRecord.Department;
            TBoxLogo.Text = mRecord.ShortName;
            TBoxName.Text = mRecord.Name;
            TBoxPostCode.Text = mRecord.PostCode;
            // Only the text is loaded here. The seller is checked again in OnOkClick and is not
            // trusted from the record state.
            TBoxSeller.Text = mRecord.Seller;
            TBoxStreet.Text = mRecord.Street;
            TBoxStreetNumber.Text = mRecord.StreetNumber;

            // Days is indexed 0..5 for Monday..Saturday, so it needs at least six entries.
            ChBoxMonday.Checked = mRecord.Days[0] > 0;
            // Tag keeps the record's original nonzero day value, so ReadFromContent writes it back
            // unchanged. A day ticked only in the dialog is saved as 1, and an unticked day is
            // saved as 0.
            ChBoxMonday.Tag = (mRecord.Days[0] > 0) ? mRecord.Days[0] : 1;
            ChBoxTuesday.Checked = mRecord.Days[1] > 0;
            ChBoxTuesday.Tag = (mRecord.Days[1] > 0) ? mRecord.Days[1] : 1;
            ChBoxWednesday.Checked = mRecord.Days[2] > 0;
            ChBoxWednesday.Tag = (mRecord.Days[2] > 0) ? mRecord.Days[2] : 1;
            ChBoxThursday.Checked = mRecord.Days[3] > 0;
            ChBoxThursday.Tag = (mRecord.Days[3] > 0) ? mRecord.Days[3] : 1;
            ChBoxFriday.Checked = mRecord.Days[4] > 0;
            ChBoxFriday.Tag = (mRecord.Days[4] > 0) ? mRecord.Days[4] : 1;
            ChBoxSaturday.Checked = mRecord.Days[5] > 0;
            ChBoxSaturday.Tag = (mRecord.Days[5] > 0) ? mRecord.Days[5] : 1;

            // States not listed here leave the label icons as they are.
            switch (mRecord.State)
            {
                // Only the Ok state marks both the seller and the client ID as good.
                case ImportRecordStatus.Ok:
                    LSeller.ImageIndex = 0;
                    LClientID.ImageIndex = 0;
                    break;
                case ImportRecordStatus.NoSellerAddress:
                    LSeller.ImageIndex = 3;
                    break;
                case ImportRecordStatus.NoVehicle:
                    LSeller.ImageIndex = 2;
                    break;
                case ImportRecordStatus.SellerNotFound:
                    LSeller.ImageIndex = 1;
                    break;
                case ImportRecordStatus.Other:
                    LClientID.ImageIndex = 7;
                    break;
            }
            // Shows the contractor's saved area, if any, before the address is geocoded again.
            if (mRecord.Contractor != null && mRecord.Contractor.ContrArea != null)
            {
                // Converts the contractor's stored area into a map object, with its description
                // and frame hidden.
                BaseArea ba = new Torlafen.MapControl.BaseArea();
                ba.BaseAreaFromCacheObj(mRecord.Contractor.ContrArea);
                MapObject mo = ba.GetMapObject(FentaTo.CacheRefreshType.ByVisibilityMap);
                mo.DescVisible = false;
                mo.FrameVisible = false;
                // This saved area stays visible only if the geocode call below fails or reports no
                // precision. Otherwise AddArea replaces it.
                mAreaLayer.Clear();
                mAreaLayer.Add(mo);
            }
            // Geocodes the loaded address on open so that mGP and the field icons reflect the
            // record straight away.
            OnBtnLocalizeClick(null, null);
        }

        /// <summary>
        /// Called only from OnOkClick after mGP has been checked for null, because mGP is read
        /// below without a check.
        /// </summary>
        private void ReadFromContent(long foreignId)
        {
            // Text fields are stored trimmed, matching the trimmed values that OnOkClick
            // validated.
            mRecord.Name = TBoxName.Text.Trim();
            mRecord.ShortName = TBoxLogo.Text.Trim();
            mRecord.City = TBoxCity.Text.Trim();
            mRecord.Street = TBoxStreet.Text.Trim();
            mRecord.StreetNumber = TBoxStreetNumber.Text.Trim();
            mRecord.PostCode = TBoxPostCode.Text.Trim();
            mRecord.Seller = TBoxSeller.Text.Trim();
            mRecord.Days[0] = (ChBoxMonday.Checked) ? (int)ChBoxMonday.Tag : 0;
            mRecord.Days[1] = (ChBoxTuesday.Checked) ? (int)ChBoxTuesday.Tag : 0;
            mRecord.Days[2] = (ChBoxWednesday.Checked) ? (int)ChBoxWednesday.Tag : 0;
            mRecord.Days[3] = (ChBoxThursday.Checked) ? (int)ChBoxThursday.Tag : 0;
            mRecord.Days[4] = (ChBoxFriday.Checked) ? (int)ChBoxFriday.Tag : 0;
            mRecord.Days[5] = (ChBoxSaturday.Checked) ? (int)ChBoxSaturday.Tag : 0;
            // After a map pick this holds all four precision levels. After geocoding it holds
            // whatever levels the geocoder reported.
            mRecord.GeoLevel = mGP.Information;
            // The ForeignID is assigned only when a new contractor is created. An existing
            // contractor keeps its ID even if the box was edited.
            if (mRecord.Contractor == null)
            {
                mRecord.ForeignID = foreignId;
                // The lines below use mRecord.Contractor right after this call.
                mRecord.CreateContractor();
                AreaObj aobj = new AreaObj();
                aobj.IdAreaType = (int)AreaTypes.Client;
                if (mRecord.IdTag != null)
                {
                    aobj.TagsList.Add(mRecord.IdTag.Value);
                    aobj.TagsLoaded = true;
                }
                // The name and info text pass through mRecord.Trim with limits of 50 and 256.
                aobj.Name = mRecord.Trim(mRecord.Name, 50);
                // Example: post code "00-001", city "C", street "S" and number "5" give "00-001 C,
                // S 5".
                aobj.Info = mRecord.Trim(String.Format("{0} {1}, {2} {3}",
                    mRecord.PostCode, mRecord.City, mRecord.Street, mRecord.StreetNumber), 256);
                aobj.Tolerance = 10;
                // Point 1 is the centre and point 2 lies on the border. This is the same centre
                // and border layout that CreateArea uses for the drawn circle.
                aobj.Points.Add(new AreaObj.AreaPointObj(1, mGP.Longitude, mGP.Latitude)); //center pt
                // 0.0014 degrees of latitude south of the centre is a radius of roughly 155 m
                // (0.0014 × 111 km).
                aobj.Points.Add(new AreaObj.AreaPointObj(2, mGP.Longitude, mGP.Latitude - 0.0014)); //border pt
                mRecord.Contractor.ContrArea = aobj;
            }
            else if (mRecord.AddressChanged() || mAreaMoved)
            {
                // A fresh AreaObj replaces the old one instead of editing it, and only Index is
                // carried over. Without an address change or a map pick, the existing area is left
                // untouched.
                AreaObj aobj = new AreaObj();
                aobj.IdAreaType = (int)AreaTypes.Client;
                if (mRecord.IdTag != null)
                {
                    aobj.TagsList.Add(mRecord.IdTag.Value);
                    aobj.TagsLoaded = true;
                }
                aobj.Name = mRecord.Trim(mRecord.Name, 50);
                aobj.Info = mRecord.Trim(String.Format("{0} {1}, {2} {3}",
                    mRecord.PostCode, mRecord.City, mRecord.Street, mRecord.StreetNumber), 256);
                aobj.Tolerance = 10;
                aobj.Points.Clear();
                aobj.Points.Add(new AreaObj.AreaPointObj(1, mGP.Longitude, mGP.Latitude)); //center pt
                aobj.Points.Add(new AreaObj.AreaPointObj(2, mGP.Longitude, mGP.Latitude - 0.0014)); //border pt
                // Keeps the Index of the area being replaced on the new area.
                if (mRecord.Contractor.ContrArea != null)
                    aobj.Index = mRecord.Contractor.ContrArea.Index;
                mRecord.Contractor.ContrArea = aobj;
            }
        }

        /// <summary>
        /// Must be set before the form loads, because OnFormLoad reads it through SetupContent.
        /// </summary>
        public ImportRecord Record
        {
            // Must be set before the form loads.
            get { return mRecord; }
            set { mRecord = value; }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, and with it the image list, before the base form
            // cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BtnCheckWorker = new System.Windows.Forms.Button();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.LName = new System.Windows.Forms.Label();
            this.StateImgList = new System.Windows.Forms.ImageList(this.components);
            this.TBoxLogo = new System.Windows.Forms.TextBox();
            this.LLogo = new System.Windows.Forms.Label();
            this.TBoxClientID = new System.Windows.Forms.TextBox();
            this.LClientID = new System.Windows.Forms.Label();
            this.TBoxSeller = new System.Windows.Forms.TextBox();
            this.LSeller = new System.Windows.Forms.Label();
            this.TBoxDepartment = new System.Windows.Forms.TextBox();
            this.LDepartment = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ChBoxSaturday = new System.Windows.Forms.CheckBox();
            this.ChBoxFriday = new System.Windows.Forms.CheckBox();
            this.ChBoxThursday = new System.Windows.Forms.CheckBox();
            this.ChBoxWednesday = new System.Windows.Forms.CheckBox();
            this.ChBoxTuesday = new System.Windows.Forms.CheckBox();
            this.ChBoxMonday = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.LCrossAddress = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.MapView = new Torlafen.MapControl.MapCtrl();
            this.TBoxStreetNumber = new System.Windows.Forms.TextBox();
            this.LStreetNumber = new System.Windows.Forms.Label();
            this.TBoxStreet = new System.Windows.Forms.TextBox();
            this.LStreet = new System.Windows.Forms.Label();
            this.TBoxPostCode = new System.Windows.Forms.TextBox();
            this.LPostCode = new System.Windows.Forms.Label();
            this.TBoxCity = new System.Windows.Forms.TextBox();
            this.LCity = new System.Windows.Forms.Label();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.BtnCheckWorker);
            this.groupBox1.Controls.Add(this.TBoxName);
            this.groupBox1.Controls.Add(this.LName);
            this.groupBox1.Controls.Add(this.TBoxLogo);
            this.groupBox1.Controls.Add(this.LLogo);
            this.groupBox1.Controls.Add(this.TBoxClientID);
            this.groupBox1.Controls.Add(this.LClientID);
            this.groupBox1.Controls.Add(this.TBoxSeller);
            this.groupBox1.Controls.Add(this.LSeller);
            this.groupBox1.Controls.Add(this.TBoxDepartment);
            this.groupBox1.Controls.Add(this.LDepartment);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(573, 163);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dane kontrahenta";
            // 
            // BtnCheckWorker
            // 
            this.BtnCheckWorker.Location = new System.Drawing.Point(332, 73);
            this.BtnCheckWorker.Name = "BtnCheckWorker";
            this.BtnCheckWorker.Size = new System.Drawing.Size(26, 24);
            this.BtnCheckWorker.TabIndex = 10;
            this.BtnCheckWorker.UseVisualStyleBackColor = true;
            this.BtnCheckWorker.Click += new System.EventHandler(this.OnBtnCheckWorkerClick);
            // 
            // TBoxName
            // 
            this.TBoxName.Location = new System.Drawing.Point(151, 126);
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.Size = new System.Drawing.Size(320, 20);
            this.TBoxName.TabIndex = 9;
            // 
            // LName
            // 
            this.LName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LName.ImageList = this.StateImgList;
            this.LName.Location = new System.Drawing.Point(15, 125);
            this.LName.Name = "LName";
            this.LName.Size = new System.Drawing.Size(130, 20);
            this.LName.TabIndex = 8;
            this.LName.Text = "-Pełna nazwa";
            this.LName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // StateImgList
            // 
            this.StateImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.StateImgList.ImageSize = new System.Drawing.Size(16, 16);
            this.StateImgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TBoxLogo
            // 
            this.TBoxLogo.Location = new System.Drawing.Point(151, 101);
            this.TBoxLogo.Name = "TBoxLogo";
            this.TBoxLogo.Size = new System.Drawing.Size(172, 20);
            this.TBoxLogo.TabIndex = 7;
            // 
            // LLogo
            // 
            this.LLogo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LLogo.ImageList = this.StateImgList;
            this.LLogo.Location = new System.Drawing.Point(15, 100);
            this.LLogo.Name = "LLogo";
            this.LLogo.Size = new System.Drawing.Size(130, 20);
            this.LLogo.TabIndex = 6;
            this.LLogo.Text = "-Logo / nazwa skr.";
            this.LLogo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxClientID
            // 
            this.TBoxClientID.Location = new System.Drawing.Point(151, 49);
            this.TBoxClientID.Name = "TBoxClientID";
            this.TBoxClientID.ReadOnly = true;
            this.TBoxClientID.Size = new System.Drawing.Size(100, 20);
            this.TBoxClientID.TabIndex = 5;
            // 
            // LClientID
            // 
            this.LClientID.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LClientID.ImageList = this.StateImgList;
            this.LClientID.Location = new System.Drawing.Point(15, 48);
            this.LClientID.Name = "LClientID";
            this.LClientID.Size = new System.Drawing.Size(130, 20);
            this.LClientID.TabIndex = 4;
            this.LClientID.Text = "-Kontr ID";
            this.LClientID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxSeller
            // 
            this.TBoxSeller.Location = new System.Drawing.Point(151, 75);
            this.TBoxSeller.Name = "TBoxSeller";
            this.TBoxSeller.Size = new System.Drawing.Size(172, 20);
            this.TBoxSeller.TabIndex = 3;
            // 
            // LSeller
            // 
            this.LSeller.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LSeller.ImageList = this.StateImgList;
            this.LSeller.Location = new System.Drawing.Point(15, 74);
            this.LSeller.Name = "LSeller";
            this.LSeller.Size = new System.Drawing.Size(130, 20);
            this.LSeller.TabIndex = 2;
            this.LSeller.Text = "-Przedstawiciel";
            this.LSeller.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxDepartment
            // 
            this.TBoxDepartment.Location = new System.Drawing.Point(151, 23);
            this.TBoxDepartment.Name = "TBoxDepartment";
            this.TBoxDepartment.ReadOnly = true;
            this.TBoxDepartment.Size = new System.Drawing.Size(100, 20);
            this.TBoxDepartment.TabIndex = 1;
            // 
            // LDepartment
            // 
            this.LDepartment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LDepartment.ImageList = this.StateImgList;
            this.LDepartment.Location = new System.Drawing.Point(15, 22);
            this.LDepartment.Name = "LDepartment";
            this.LDepartment.Size = new System.Drawing.Size(130, 20);
            this.LDepartment.TabIndex = 0;
            this.LDepartment.Text = "-Oddział";
            this.LDepartment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.ChBoxSaturday);
            this.groupBox2.Controls.Add(this.ChBoxFriday);
            this.groupBox2.Controls.Add(this.ChBoxThursday);
            this.groupBox2.Controls.Add(this.ChBoxWednesday);
            this.groupBox2.Controls.Add(this.ChBoxTuesday);
            this.groupBox2.Controls.Add(this.ChBoxMonday);
            this.groupBox2.Location = new System.Drawing.Point(591, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(248, 163);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Odwiedziny";
            // 
            // ChBoxSaturday
            // 
            this.ChBoxSaturday.AutoSize = true;
            this.ChBoxSaturday.Location = new System.Drawing.Point(27, 137);
            this.ChBoxSaturday.Name = "ChBoxSaturday";
            this.ChBoxSaturday.Size = new System.Drawing.Size(63, 17);
            this.ChBoxSaturday.TabIndex = 5;
            this.ChBoxSaturday.Text = "-Sobota";
            this.ChBoxSaturday.UseVisualStyleBackColor = true;
            // 
            // ChBoxFriday
            // 
            this.ChBoxFriday.AutoSize = true;
            this.ChBoxFriday.Location = new System.Drawing.Point(27, 114);
            this.ChBoxFriday.Name = "ChBoxFriday";
            this.ChBoxFriday.Size = new System.Drawing.Size(59, 17);
            this.ChBoxFriday.TabIndex = 4;
            this.ChBoxFriday.Text = "-Piątek";
            this.ChBoxFriday.UseVisualStyleBackColor = true;
            // 
            // ChBoxThursday
            // 
            this.ChBoxThursday.AutoSize = true;
            this.ChBoxThursday.Location = new System.Drawing.Point(27, 91);
            this.ChBoxThursday.Name = "ChBoxThursday";
            this.ChBoxThursday.Size = new System.Drawing.Size(73, 17);
            this.ChBoxThursday.TabIndex = 3;
            this.ChBoxThursday.Text = "-Czwartek";
            this.ChBoxThursday.UseVisualStyleBackColor = true;
            // 
            // ChBoxWednesday
            // 
            this.ChBoxWednesday.AutoSize = true;
            this.ChBoxWednesday.Location = new System.Drawing.Point(27, 68);
            this.ChBoxWednesday.Name = "ChBoxWednesday";
            this.ChBoxWednesday.Size = new System.Drawing.Size(57, 17);
            this.ChBoxWednesday.TabIndex = 2;
            this.ChBoxWednesday.Text = "-Środa";
            this.ChBoxWednesday.UseVisualStyleBackColor = true;
            // 
            // ChBoxTuesday
            // 
            this.ChBoxTuesday.AutoSize = true;
            this.ChBoxTuesday.Location = new System.Drawing.Point(27, 45);
            this.ChBoxTuesday.Name = "ChBoxTuesday";
            this.ChBoxTuesday.Size = new System.Drawing.Size(64, 17);
            this.ChBoxTuesday.TabIndex = 1;
            this.ChBoxTuesday.Text = "-Wtorek";
            this.ChBoxTuesday.UseVisualStyleBackColor = true;
            // 
            // ChBoxMonday
            // 
            this.ChBoxMonday.AutoSize = true;
            this.ChBoxMonday.Location = new System.Drawing.Point(27, 22);
            this.ChBoxMonday.Name = "ChBoxMonday";
            this.ChBoxMonday.Size = new System.Drawing.Size(91, 17);
            this.ChBoxMonday.TabIndex = 0;
            this.ChBoxMonday.Text = "-Poniedziałek";
            this.ChBoxMonday.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.LCrossAddress);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Controls.Add(this.MapView);
            this.groupBox3.Controls.Add(this.TBoxStreetNumber);
            this.groupBox3.Controls.Add(this.LStreetNumber);
            this.groupBox3.Controls.Add(this.TBoxStreet);
            this.groupBox3.Controls.Add(this.LStreet);
            this.groupBox3.Controls.Add(this.TBoxPostCode);
            this.groupBox3.Controls.Add(this.LPostCode);
            this.groupBox3.Controls.Add(this.TBoxCity);
            this.groupBox3.Controls.Add(this.LCity);
            this.groupBox3.Location = new System.Drawing.Point(12, 181);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(827, 348);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Dane adresowe";
            // 
            // LCrossAddress
            // 
            this.LCrossAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LCrossAddress.Location = new System.Drawing.Point(332, 322);
            this.LCrossAddress.Name = "LCrossAddress";
            this.LCrossAddress.Size = new System.Drawing.Size(489, 19);
            this.LCrossAddress.TabIndex = 16;
            this.LCrossAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(125, 150);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "Lokalizuj";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.OnBtnLocalizeClick);
            // 
            // MapView
            // 
            this.MapView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MapView.AnimationPanelVisible = false;
            this.MapView.BackColor = System.Drawing.Color.Transparent;
            this.MapView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MapView.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapView.EditedArea = null;
            this.MapView.EditorObj = null;
            this.MapView.EmptyMap = false;
            this.MapView.Location = new System.Drawing.Point(332, 18);
            this.MapView.MapCrossVisible = false;
            this.MapView.MapFocusOnComplete = false;
            this.MapView.MapScaleVisible = false;
            this.MapView.MapSliderVisible = false;
            this.MapView.MapZoomBkgColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(100)))), ((int)(((byte)(149)))), ((int)(((byte)(237)))));
            this.MapView.Name = "MapView";
            this.MapView.Size = new System.Drawing.Size(489, 301);
            this.MapView.TabIndex = 14;
            this.MapView.OnMapDoubleClick += new Torlafen.MapControl.DoubleClickDelegate(this.OnMapDoubleClick);
            // 
            // TBoxStreetNumber
            // 
            this.TBoxStreetNumber.Location = new System.Drawing.Point(125, 97);
            this.TBoxStreetNumber.Name = "TBoxStreetNumber";
            this.TBoxStreetNumber.Size = new System.Drawing.Size(100, 20);
            this.TBoxStreetNumber.TabIndex = 13;
            // 
            // LStreetNumber
            // 
            this.LStreetNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LStreetNumber.ImageList = this.StateImgList;
            this.LStreetNumber.Location = new System.Drawing.Point(15, 96);
            this.LStreetNumber.Name = "LStreetNumber";
            this.LStreetNumber.Size = new System.Drawing.Size(104, 20);
            this.LStreetNumber.TabIndex = 12;
            this.LStreetNumber.Text = "-Numer";
            this.LStreetNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxStreet
            // 
            this.TBoxStreet.Location = new System.Drawing.Point(125, 71);
            this.TBoxStreet.Name = "TBoxStreet";
            this.TBoxStreet.Size = new System.Drawing.Size(198, 20);
            this.TBoxStreet.TabIndex = 11;
            // 
            // LStreet
            // 
            this.LStreet.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LStreet.ImageList = this.StateImgList;
            this.LStreet.Location = new System.Drawing.Point(15, 70);
            this.LStreet.Name = "LStreet";
            this.LStreet.Size = new System.Drawing.Size(104, 20);
            this.LStreet.TabIndex = 10;
            this.LStreet.Text = "-Ulica";
            this.LStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxPostCode
            // 
            this.TBoxPostCode.Location = new System.Drawing.Point(125, 19);
            this.TBoxPostCode.Name = "TBoxPostCode";
            this.TBoxPostCode.Size = new System.Drawing.Size(100, 20);
            this.TBoxPostCode.TabIndex = 9;
            // 
            // LPostCode
            // 
            this.LPostCode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LPostCode.ImageList = this.StateImgList;
            this.LPostCode.Location = new System.Drawing.Point(15, 18);
            this.LPostCode.Name = "LPostCode";
            this.LPostCode.Size = new System.Drawing.Size(104, 20);
            this.LPostCode.TabIndex = 8;
            this.LPostCode.Text = "-Kod";
            this.LPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCity
            // 
            this.TBoxCity.Location = new System.Drawing.Point(125, 45);
            this.TBoxCity.Name = "TBoxCity";
            this.TBoxCity.Size = new System.Drawing.Size(198, 20);
            this.TBoxCity.TabIndex = 7;
            // 
            // LCity
            // 
            this.LCity.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LCity.ImageList = this.StateImgList;
            this.LCity.Location = new System.Drawing.Point(15, 44);
            this.LCity.Name = "LCity";
            this.LCity.Size = new System.Drawing.Size(104, 20);
            this.LCity.TabIndex = 6;
            this.LCity.Text = "-Miejscowość";
            this.LCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 535);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(851, 48);
            this.okCancelLogo1.TabIndex = 3;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOkClick);
            // 
            // FSolleniaEditRecord
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 583);
            this.Controls.Add(this.okCancelLogo1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FSolleniaEditRecord";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edycja adresu";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

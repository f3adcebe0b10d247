/*
 * Lets the user edit one import record: order fields, a grid of waste categories with counts, and
 * an address that must be geocoded on the map before it is accepted. The second constructor builds
 * the record from a delivery document, reading the contractor's address and the document's XML
 * annotation. On load, SetupContent copies the record into the controls and geocodes its address
 * when a city or postcode is present. The localize button and a map double-click pass through
 * SetGreenArea, which updates mGP, mMO and the field states, while mAddr keeps the last address
 * that geocoded. On OK, ReadFromContent validates everything and writes back into mRecord only if
 * every check passes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using DevComponents.Editors;
using Torlafen.MapInterface;
using static Torlafen.Maps.MInf;
using Torlafen.Utils;
using FentaTo;
using Torlafen.MapControl;
using Torlafen.DataTypes;
using FentaTo.Log;
using Torlafen.LangTools;
using static Torlafen.Kernel.AGS;

namespace Torlafen.RoutePlanning.Privibex
{
  internal partial class FPrivibexEditRecord : Form, ILocalizable
  {
    /// <summary>
    /// Added to the map in OnFormLoad and cleared in SetupContent; RefreshMap shows it only while
    /// it holds objects.
    /// </summary>
    private Layer mAreaLayer = new Layer();
    /// <summary>
    /// The record being edited. When null, the controls stay empty; ReadFromContent writes the
    /// accepted values back into it.
    /// </summary>
    private BaseImportRecord mRecord = null;
    /// <summary>
    /// Snapshot of the address as typed at the last successful localization, or null after a failed
    /// one. CheckAddress compares it with the current input, so editing the address after
    /// localizing forces a new localization.
    /// </summary>
    private BaseAddress mAddr = null;

    /// <summary>
    /// Last accepted geocode. It is cleared on failure, and in SetupContent when the record already
    /// has an area. ReadFromContent builds the address area from it only when it is non-null.
    /// </summary>
    private GeocodePositionPoint mGP = null;
    /// <summary>
    /// Green marker circle at the current geocode; null when geocoding failed or was never
    /// attempted.
    /// </summary>
    private MapObject mMO = null;
    /// <summary>
    /// Map object built from the area the record already had, or null when there was none.
    /// </summary>
    private MapObject mOldMO = null;
    /// <summary>
    /// Combo items shared by every category combo, built once in the constructor. GetComboBox
    /// selects by (int)category and ReadIngridients casts SelectedIndex back, so the code relies on
    /// each item's position matching its category's numeric value.
    /// </summary>
    private ComboItem[] mItems;

    public BaseImportRecord Record
    {
      get { return mRecord; }
      set { mRecord = value; }
    }

    public FPrivibexEditRecord()
    {
      // InitializeComponent must run first, because the following lines use MapView and the labels
      // it creates.
      InitializeComponent();
      MapView.SetMapSource(ModInfo.GetMapDataSource());
      Localize();
      mItems = GetCategoryComboItems();
    }

    public FPrivibexEditRecord(BaseDelivDoc doc)
      : this()
    {
      BaseImportRecord r = new BaseImportRecord();
      BaseContractor ctr = doc.Contractor;
      BaseAddress addr = new BaseAddress();
      // Starts unchanged; only ReadFromContent marks the address as changed.
      addr.Chenged = false;
      addr.PostCode = ctr.PostCode;
      addr.City = ctr.City;
      // The contractor's Info is an XML document with an info root; only its district value is
      // read from it.
      if (!string.IsNullOrEmpty(ctr.Info))
      {
        XMLDocSupport xmlinfo = new XMLDocSupport("info");
        xmlinfo.LoadXML(ctr.Info);
        addr.District = xmlinfo.GetValue("/district");
      }
      addr.Street = ctr.StreetAdr;
      addr.StreetNumber = ctr.StreetNumber;
      addr.FlatNumber = ctr.LocalNumber;
      AreaCache a = CacheMgr.GetCache(DataTypes.CardFiles.Cdmwe_Area, CacheRefreshType.OnlyMemory) as AreaCache;
      if (a != null && !doc.IdArea.IsNull)
      {
        // The area is looked up only when the cache is available and doc.IdArea has a value.
        AreaObj ao = a.GetItem(doc.IdArea.Value);
        addr.Area = ao;
      }
      r.Address = addr;
      r.Phone = ctr.Phone;
      // A missing document date becomes DateFailValue, which ReadFromContent later rejects as a
      // creation date, so the user has to pick one.
      if (!doc.Date.IsNull)
        r.CreatDate = doc.Date.Value;
      else
        r.CreatDate = BaseImportRecord.DateFailValue;
      r.NumberZIO = doc.Number;
      List<OrderIngredient> ingList = new List<OrderIngredient>();
      // All further fields come from the annotation XML; without an annotation they keep the
      // defaults of a new record and the ingredient list stays empty.
      if (!string.IsNullOrEmpty(doc.Annotation))
      {
        XMLDocSupport xmlann = new XMLDocSupport("annotation");
        xmlann.LoadXML(doc.Annotation);
        r.AddrAnnotation = xmlann.GetValue("/addressAnnotation");
        // Text that does not parse as a date becomes DateFailValue rather than staying at the
        // value TryParse leaves behind.
        if (!DateTime.TryParse(xmlann.GetValue("/receptDate"), out r.ReceiptDate))
          r.ReceiptDate = BaseImportRecord.DateFailValue;
        r.ReceiptDateInfo = xmlann.GetValue("/receptDateInfo");
        r.OperatorRole = xmlann.GetValue("/role");
        r.OrderAnnotation = xmlann.GetValue("/orderAnnotation");
        r.PlaceZSEE = xmlann.GetValue("/placeZSEE");
        // Each type node gives one ingredient: its inner text is mapped to a category and its
        // count attribute to a number. For example, count="3" gives 3, and count="x" leaves 0.
        var typesLst = xmlann.SelectNodes("/typeList/type");
        if (typesLst != null && typesLst.Count > 0)
        {
          foreach (System.Xml.XmlNode node in typesLst)
          {
            OrderIngredient oi = new OrderIngredient();
            oi.TypeNameZIO = ImportCategory.GetCategoryEnum(node.InnerText);
            string stCount = node.SelectSingleNode("attribute::count").Value;
            oi.Count = 0;
            int.TryParse(stCount, out oi.Count);
            ingList.Add(oi);
          }
        }
      }
      // Assigned even when empty, so a record built here never has null Ingredients.
      r.Ingredients = ingList;
      mRecord = r;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
      // Images are appended in this order, so indices 0 to 6 of StateImgList follow it.
      StateImgList.Images.Add(ResData.Properties.Resources.OKCircle16);
      StateImgList.Images.Add(ResData.Properties.Resources.ErrorUser16);
      StateImgList.Images.Add(ResData.Properties.Resources.Car);
      StateImgList.Images.Add(ResData.Properties.Resources.AreaNotExist16);
      StateImgList.Images.Add(ResData.Properties.Resources.MapGlobeRed16);

      StateImgList.Images.Add(ResData.Properties.Resources.AutoGenRep16);
      StateImgList.Images.Add(ResData.Properties.Resources.ErrorCircle16);

      BtnAddIng.Image = ResData.Properties.Resources.Add16;
      BtnDelIng.Image = ResData.Properties.Resources.Delete16;

      MapView.MapScaleVisible = true;
      MapView.MapSliderVisible = true;
      // The layer must be in the map before SetupContent, because RefreshMap displays it by
      // reference.
      MapView.LayersLst.Add(mAreaLayer);
      SetupContent();
    }

    private void OnOkClick(object sender, EventArgs e)
    {
      // Reset first so that a failed ReadFromContent keeps the dialog open; only a successful read
      // sets OK.
      this.DialogResult = DialogResult.None;
      if (ReadFromContent())
        this.DialogResult = DialogResult.OK;
    }

    private void OnBtnLocalizeClick(object sender, EventArgs e)
    {
      // Builds a fresh address from the input fields; its Point is what gets geocoded.
      BaseAddress addr = GetAddr(AddrInp);
      PointToLocalize pt = addr.Point;
      GeocodePositionPoint gp = LocalizeAddr(pt);
      // mAddr is set only on success, and CheckAddress will later require it to equal the current
      // input.
      if (SetGreenArea(gp, pt, false))
        mAddr = addr;
      else
        mAddr = null;
    }

    private void OnMapDoubleClick(object sender, LonLatEventArgs e, ref bool allowDefAction)
    {
      // Suppresses the map's own double-click behaviour in every case.
      allowDefAction = false;
      // Manual placement is allowed only after the typed address has geocoded at least once.
      if (mAddr != null)
      {
        // The clicked point is treated as known down to street level but not street number.
        // Passing manual as true therefore leaves the street-number state Unknow.
        GeocodePositionPoint gp = new GeocodePositionPoint(e.LL.Longitude, e.LL.Latitude,
          GeocodeLevel.Country | GeocodeLevel.County | GeocodeLevel.District
          | GeocodeLevel.City | GeocodeLevel.ZipCode | GeocodeLevel.Street);
        SetGreenArea(gp, mAddr.Point, true);
      }
    }

    private void BtnAddIng_Click(object sender, EventArgs e)
    {
      // A new row starts with Unknow category and count 0, so ReadIngridients counts it as an
      // error until the user picks a category and a count above zero.
      OrderIngredient oi = new OrderIngredient();
      oi.Count = 0;
      oi.TypeNameZIO = EPrivibexCategory.Unknow;

      DevComponents.AdvTree.Node node = GetIngridientNode(oi);
      AtIngridients.Nodes.Add(node);
    }

    private void BtnDelIng_Click(object sender, EventArgs e)
    {
      // Does nothing when no row is selected.
      if (AtIngridients.SelectedNode != null)
      {
        AtIngridients.Nodes.Remove(AtIngridients.SelectedNode);
      }
    }

    /// <summary>
    /// Accepts a geocode only if it carries some information level. It reverse-geocodes the point
    /// to a description and sets the field states. A field is Error when the geocode lacks that
    /// level, Warning when the decoded name differs ignoring case (for example "abc" against "ABC"
    /// is still Ok), Ok otherwise, and Unknow when the input field is empty. It always ends with
    /// RefreshMap and returns whether the geocode was accepted.
    /// </summary>
    private bool SetGreenArea(GeocodePositionPoint gp, PointToLocalize pt, bool manual)
    {
      bool res = false;
      if (gp != null && gp.Information > GeocodeLevel.Undefined)
      {
        mGP = gp;
        PointDescription d = Decode(mGP);
        string desc = GetDesc(d);
        LCrossAddress.Text = desc;
        mMO = CreateGreenMapObj(mGP.Longitude, mGP.Latitude);
        mMO.CarDesc = desc;
        mMO.CarRefNr = desc;
        // When Decode failed, d is null, so a level that is present gives Ok without a name
        // comparison.
        if (pt.Zip != string.Empty)
        {
          if ((gp.Information & GeocodeLevel.ZipCode) <= 0)
            AddrInp.PostCodeState = EAddressStat.Error;
          else if (d != null && !string.Equals(pt.Zip, d.Zip, StringComparison.OrdinalIgnoreCase))
            AddrInp.PostCodeState = EAddressStat.Warning;
          else
            AddrInp.PostCodeState = EAddressStat.Ok;
        }
        else
          AddrInp.PostCodeState = EAddressStat.Unknow;

        if (pt.City != string.Empty)
        {
          if ((gp.Information & GeocodeLevel.City) <= 0)
            AddrInp.CityState = EAddressStat.Error;
          else if (d != null && d.City != null && !string.Equals(pt.City, d.City.Name, StringComparison.OrdinalIgnoreCase))
            AddrInp.CityState = EAddressStat.Warning;
          else
            AddrInp.CityState = EAddressStat.Ok;
        }
        else
          AddrInp.CityState = EAddressStat.Unknow;

        if (pt.Street != string.Empty)
        {
          if ((gp.Information & GeocodeLevel.Street) <= 0)
            AddrInp.StreetState = EAddressStat.Error;
          else if (d != null && d.Street != null && !string.Equals(pt.Street, d.Street.Name, StringComparison.OrdinalIgnoreCase))
            AddrInp.StreetState = EAddressStat.Warning;
          else
            AddrInp.StreetState = EAddressStat.Ok;
        }
        else
          AddrInp.StreetState = EAddressStat.Unknow;

        // The street number is never compared by name: Ok when the geocode reached street-number
        // level, otherwise Warning, and Unknow for manual placement.
        if (pt.StreetNumber != string.Empty && !manual)
          AddrInp.StreetNumberState = ((gp.Information & GeocodeLevel.StreetNumber) > 0) ? EAddressStat.Ok : EAddressStat.Warning;
        else
          AddrInp.StreetNumberState = EAddressStat.Unknow;
        res = true;
      }
      else
      {
        // On failure the postcode and city are marked Error and the street fields Unknow; the
        // previous marker and geocode are dropped.
        mGP = null;
        mMO = null;
        LCrossAddress.Text = LC.Localizer["RoutePlan.EIRAddressNotLocalized"];
        AddrInp.PostCodeState = EAddressStat.Error;
        AddrInp.CityState = EAddressStat.Error;
        AddrInp.StreetState = EAddressStat.Unknow;
        AddrInp.StreetNumberState = EAddressStat.Unknow;
        res = false;
      }
      RefreshMap();
      return res;
    }

    /// <summary>
    /// Geocodes a one-element list and takes the first result. On any exception it logs, shows a
    /// message box and returns null, which SetGreenArea treats as a failure.
    /// </summary>
    private GeocodePositionPoint LocalizeAddr(PointToLocalize pt)
    {
      GeocodePositionPoint gp;
      List<PointToLocalize> ptLst = new List<PointToLocalize>();
      ptLst.Add(pt);
      try
      {
        gp = ModInfo.GetMapDataSource().Geocode(ptLst, false)[0];
      }
      catch (Exception e)
      {
        FentaTo.Log.Logs.Log(Logs.LogLevel.Error, e);
        Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.LocalizeError"], LC.Localizer["RoutePlan.FPrivibexEditRecord"],MessageBoxButtons.OK, MessageBoxIconA.Error);
        gp = null;
      }
      return gp;
    }

    /// <summary>
    /// Reverse-geocodes a single point. Failures are only logged and return null, with no message
    /// to the user.
    /// </summary>
    private PointDescription Decode(PositionPoint pp)
    {
      PointDescription desc;
      List<PositionPoint> ppList = new List<PositionPoint>();
      ppList.Add(pp);
      try
      {
        desc = ModInfo.GetMapDataSource().Degeocode(ppList, null)[0];
      }
      catch (Exception e)
      {
        FentaTo.Log.Logs.Log(Logs.LogLevel.Error, e);
        desc = null;
      }
      return desc;
    }

    /// <summary>
    /// Null names become empty. For example, AreaName2 "X", AreaName3 "Y", Zip "Z", city "C",
    /// street "S" give "p.X, gm.Y, Z C S".
    /// </summary>
    private string GetDesc(PointDescription pd)
    {
      if (pd == null)
        return string.Empty;
      string cityName = (pd.City != null) ? pd.City.Name ?? string.Empty : string.Empty;
      string streetName = (pd.Street != null) ? pd.Street.Name ?? string.Empty : string.Empty;
      return string.Format("p.{0}, gm.{1}, {2} {3} {4}", pd.AreaName2, pd.AreaName3, pd.Zip, cityName, streetName);
    }

    /// <summary>
    /// Separators appear only before non-empty parts. For example, postcode "P", city "C", street
    /// "S", number "5" and an empty flat give "P C, S, 5"; adding flat "2" gives "P C, S, 5/2".
    /// </summary>
    private string GetDesc(BaseAddress addr)
    {
      if (addr == null)
        return string.Empty;
      string postcode = addr.PostCode ?? string.Empty;
      string city = addr.City ?? string.Empty;
      string street = addr.Street ?? string.Empty;
      string sstr = (street.Length > 0) ? ", " : string.Empty;
      string stNumber = addr.StreetNumber ?? string.Empty;
      string ssNumber = (stNumber.Length > 0) ? ", " : string.Empty;
      string flat = addr.FlatNumber ?? string.Empty;
      string sflat = (flat.Length > 0) ? "/" : string.Empty;
      return string.Format("{0} {1}{2}{3}{4}{5}{6}{7}", postcode, city, sstr, street, ssNumber, stNumber, sflat, flat);
    }

    private MapObject CreateGreenMapObj(double lon,double lat)
    {
      // The border point lies 0.0015 degrees of latitude south of the centre, which sets the
      // radius to about 170 m, with a mostly transparent green fill.
      CircleArea c = new CircleArea()
      {
        CenterPoint = new LonLat(lon, lat),
        BorderPoint = new LonLat(lon, lat - 0.0015),
        FillColor = Color.FromArgb(80, Color.Green),
      };
      c.Color = Color.Red;
      c.FrameImage = ResData.Properties.Resources.ObjectRound24;
      // The -1 id keeps the marker apart from real areas, which come from the area cache.
      c.IdArea = -1;
      c.Visible = true;
      c.Desc = string.Empty;
      c.FrameVisible = false;
      c.DescVisible = true;
      c.Name = LC.Localizer["Common.LabelType"] + ": " + AreaTypesDict.Dict[AreaTypes.Error];
      c.ColorFrame = Color.FromArgb(150, Color.DarkBlue);
      return c;
    }

    private MapObject CreateBlueMapObj(AreaObj area)
    {
      // Returns null for a record without an area, and SetupContent relies on that null.
      if (area == null)
        return null;
     
      BaseArea a=new BaseArea();
      a.BaseAreaFromCacheObj(area);
      MapObject mo = a.GetMapObject(CacheRefreshType.Normal);
      mo.DescVisible=false;
      mo.FrameVisible = false;
      return mo;
    }

    private void SetupContent()
    {
      // Without a record, only the empty map is drawn.
      if (mRecord == null)
        MapView.MapRefresh();
      else
      {
        TBoxNumberZIO.Text = mRecord.NumberZIO;
        TBoxPlaceZSEE.Text = mRecord.PlaceZSEE;
        TBoxPhone.Text = mRecord.Phone;
        TBoxAddrAnnotation.Text = mRecord.AddrAnnotation;
        // May receive DateFailValue from the document constructor.
        DtpCreatDate.Value = mRecord.CreatDate;
        DtpReceptDate.Value = mRecord.ReceiptDate;
        TBoxReceiptDate.Text = mRecord.ReceiptDateInfo;
        TBoxOperatorRole.Text = mRecord.OperatorRole;
        TBoxOrderAnnotation.Text = mRecord.OrderAnnotation;
        //Ingredients
        if (mRecord.Ingredients != null)
        {
          foreach (OrderIngredient oi in mRecord.Ingredients)
          {
            DevComponents.AdvTree.Node node = GetIngridientNode(oi);
            AtIngridients.Nodes.Add(node);
          }
        }
        //Address
        if (mRecord.Address == null)
          mRecord.Address = new BaseAddress();
        // The address is guaranteed non-null from this point on.
        SetAddressInp(mRecord.Address, AddrInp);
        mAreaLayer.Clear();
        mOldMO = CreateBlueMapObj(mRecord.Address.Area);
        // Without a city and postcode there is nothing to geocode, so mAddr stays null and OK will
        // demand a localization first.
        if (string.IsNullOrEmpty(mRecord.Address.City) && string.IsNullOrEmpty(mRecord.Address.PostCode))
            mMO = null;
        else
          OnBtnLocalizeClick(null, null);
        // When the record already had an area, the fresh geocode is dropped, so ReadFromContent
        // keeps that area unless the user localizes again.
        if (mOldMO != null)
          mGP = null;
        RefreshMap();
      }
    }

    private void SetAddressInp(BaseAddress addr, AddressInput inp)
    {
      // A null address clears every field.
      if (addr != null)
      {
        inp.PostCode = addr.PostCode;
        inp.District = addr.District;
        inp.City = addr.City;
        inp.Street = addr.Street;
        inp.StreetNumber = addr.StreetNumber;
        inp.FlatNumber = addr.FlatNumber;
      }
      else
      {
        inp.PostCode = string.Empty;
        inp.District = string.Empty;
        inp.City = string.Empty;
        inp.Street = string.Empty;
        inp.StreetNumber = string.Empty;
        inp.FlatNumber = string.Empty;
      }
    }

    /// <summary>
    /// Cell 0 hosts the category combo and cell 1 the count input. ReadIngridients reads these
    /// hosted controls, not the Tag.
    /// </summary>
    private DevComponents.AdvTree.Node GetIngridientNode(OrderIngredient i)
    {
      DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
      node.Editable = true;
      node.FullRowBackground = true;
      node.Selectable = true;

      DevComponents.DotNetBar.Controls.ComboBoxEx e = GetComboBox(i.TypeNameZIO, i.UnknowTypeNameZIO);

      node.Cells[0].HostedControl = e;
      node.Cells[0].Editable = true;

      DevComponents.AdvTree.Cell cell = new DevComponents.AdvTree.Cell();
      cell.HostedControl = GetIntegerInp(i.Count);
      cell.Editable = true;

      node.Cells.Add(cell);

      node.Tag = i;

      return node;
    }

    private IntegerInput GetIntegerInp(int val)
    {
      IntegerInput ret = new IntegerInput();
      ret.BackgroundStyle.Class = "DateTimeInputBackground";
      ret.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      ret.ShowUpDown = true;
      // With a minimum of 0 and no empty state, the count is never negative or blank; zero is
      // rejected later by ReadIngridients.
      ret.MinValue = 0;
      ret.AllowEmptyState = false;
      ret.Increment = 1;
      ret.Height = 20;
      ret.Value = val;
      return ret;
    }

    private DevComponents.DotNetBar.Controls.ComboBoxEx GetComboBox(EPrivibexCategory e, string text)
    {
      DevComponents.DotNetBar.Controls.ComboBoxEx cb = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      cb.DropDownStyle = ComboBoxStyle.DropDownList;
      cb.Items.AddRange(mItems);
      // A known category becomes a fixed list with its item selected.
      if (e != EPrivibexCategory.Unknow)
        cb.SelectedIndex = (int)e;
      else
      {
        // An unknown category gets an editable combo with no selection. The watermark shows the
        // source's unrecognised text when there is one, or the localized prompt otherwise.
        cb.DropDownStyle = ComboBoxStyle.DropDown;
        cb.WatermarkEnabled = true;
        cb.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
        cb.WatermarkText = LC.Localizer["RoutePlan.SelectGarbageType"];
        cb.Enter += new EventHandler(cat_Enter);
        cb.Leave += new EventHandler(cat_Leave);
        if (!string.IsNullOrEmpty(text))
          cb.WatermarkText = text;
        cb.SelectedIndex = -1;
      }
      return cb;
    }

    private void cat_Enter(object sender, EventArgs e)
    {
      // Switches to a fixed list on focus so the user can only pick an existing category.
      DevComponents.DotNetBar.Controls.ComboBoxEx cb = (DevComponents.DotNetBar.Controls.ComboBoxEx)sender;
      cb.DropDownStyle = ComboBoxStyle.DropDownList;
    }

    private void cat_Leave(object sender, EventArgs e)
    {
      DevComponents.DotNetBar.Controls.ComboBoxEx cb = (DevComponents.DotNetBar.Controls.ComboBoxEx)sender;

      // Without a valid pick, the combo reverts to editable style so the watermark shows again.
      if (cb.SelectedIndex < 0 || cb.SelectedIndex >= cb.Items.Count)
      {
        cb.DropDownStyle = ComboBoxStyle.DropDown;
        return;
      }
      // After a valid pick, both handlers are removed, so the combo stays a fixed list from then
      // on.
      cb.Enter -= new EventHandler(cat_Enter);
      cb.Leave -= new EventHandler(cat_Leave);
    }

    private ComboItem[] GetCategoryComboItems()
    {
      // One item per CategoryName value, in the dictionary's enumeration order.
      ComboItem[] lst = new ComboItem[ImportCategory.CategoryName.Count];
      int i = 0;
      foreach (string s in ImportCategory.CategoryName.Values)
      {
        lst[i] = new ComboItem(s);
        i++;
      }
      return lst;
    }

    private bool ReadFromContent()
    {
      List<OrderIngredient> ingLst = null;
      string nr = null, ph = null, place = null;

      nr = TBoxNumberZIO.Text.Trim();
      place = TBoxPlaceZSEE.Text.Trim();
      ph = TBoxPhone.Text.Trim();
      DateTime dt = DtpCreatDate.Value;

      // The number, place and phone are required after trimming, and the creation date must not be
      // DateFailValue.
      if (nr == string.Empty || place == string.Empty || ph == string.Empty || dt == BaseImportRecord.DateFailValue)
      {
        Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRNoData"], LC.Localizer["RoutePlan.FPrivibexEditRecord"],
          MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }

      // Each check returns before mRecord is touched, so a rejected OK leaves the record as it
      // was.
      if (!CheckAddress())
        return false;

      if (!ReadIngridients(out  ingLst))
        return false;

      mRecord.PlaceZSEE = place;
      mRecord.NumberZIO = nr;
      mRecord.Phone = ph;
      mRecord.CreatDate = dt;
      mRecord.AddrAnnotation = TBoxAddrAnnotation.Text.Trim();
      mRecord.ReceiptDate = DtpReceptDate.Value;
      mRecord.ReceiptDateInfo = TBoxReceiptDate.Text.Trim();
      mRecord.OperatorRole = TBoxOperatorRole.Text.Trim();
      mRecord.OrderAnnotation = TBoxOrderAnnotation.Text.Trim();
      //Address
      if (mRecord.Address == null || !BaseAddress.Equals(mRecord.Address, mAddr))
      {
        mRecord.Address = mAddr;
        mRecord.Address.Chenged = true;
      }
      // Builds the record's area from the current geocode and marks the address changed.
      if (mGP != null)
      {
        mRecord.Address.CreateAreaObj(mGP);
        mRecord.Address.Chenged = true;
      }
      mRecord.State = ImportRecordStatus.Ok;

      //Ingredients
      mRecord.Ingredients = ingLst;
      // A record without ingredients is reset from Ok to NoOrder.
      if (ingLst == null || ingLst.Count <= 0)
      {
        ingLst = null;
        mRecord.StateSet(ImportRecordStatus.NoOrder);
      }

      return true;
    }

    private bool ReadIngridients(out List<OrderIngredient> ingList)
    {
      bool dupl = false;
      bool err = false;
      ingList = null;
      // Each row with a category known to CategoryName and a count above zero is merged by
      // category. For example, two rows of the same category with counts 3 and 4 give one
      // ingredient with count 7 and raise the duplicate prompt.
      if (AtIngridients.Nodes != null && AtIngridients.Nodes.Count > 0)
      {
        ingList = new List<OrderIngredient>();
        foreach (DevComponents.AdvTree.Node node in AtIngridients.Nodes)
        {
          int ti = ((DevComponents.DotNetBar.Controls.ComboBoxEx)node.Cells[0].HostedControl).SelectedIndex;
          int cnt = ((IntegerInput)node.Cells[1].HostedControl).Value;
          if (ImportCategory.CategoryName.ContainsKey((EPrivibexCategory)ti) && cnt > 0)
          {
            OrderIngredient i = null;
            foreach (OrderIngredient j in ingList)
            {
              if ((int)j.TypeNameZIO == ti)
              {
                i = j;
                dupl = true;
                break;
              }
            }
            if (i == null)
            {
              i = new OrderIngredient();
              i.TypeNameZIO = (EPrivibexCategory)ti;
              ingList.Add(i);
            }
            i.Count += cnt;
          }
          else
            err = true;
        }
        // When no row survives, the list becomes null rather than empty.
        if (ingList.Count <= 0)
          ingList = null;
      }
      // The error prompt comes first, then the duplicate prompt; answering No to either aborts the
      // save.
      if (err)
      {
        DialogResult res = Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIROrderError"],
          LC.Localizer["RoutePlan.FPrivibexEditRecord"],
          MessageBoxButtons.YesNo, MessageBoxIconA.Question);
        if (res == DialogResult.No)
          return false;
      }
      if (dupl)
      {
        DialogResult res = Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIROrderDuplicate"],
          LC.Localizer["RoutePlan.FPrivibexEditRecord"],
          MessageBoxButtons.YesNo, MessageBoxIconA.Question);
        if (res == DialogResult.No)
          return false;
      }
      return true;
    }

    private bool CheckAddress()
    {
      BaseAddress addr = GetAddr(AddrInp);
      // The current input must be exactly the address that last geocoded successfully.
      if (mAddr == null || !BaseAddress.Equals(mAddr, addr))
      {
        Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRAddressNotLocalized"],
          LC.Localizer["RoutePlan.FPrivibexEditRecord"],
          MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      // Any Error state needs the user's confirmation; Warning states pass without a prompt.
      if (AddrInp.PostCodeState == EAddressStat.Error || AddrInp.CityState == EAddressStat.Error 
        || AddrInp.StreetState == EAddressStat.Error
        || AddrInp.StreetNumberState == EAddressStat.Error)
      {
        DialogResult res = Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.EIRAddressPrecisionQuery"],
          LC.Localizer["RoutePlan.FPrivibexEditRecord"],
          MessageBoxButtons.YesNo,
          MessageBoxIconA.Question);
        if (res == DialogResult.No)
          return false;
      }
      return true;
    }

    private BaseAddress GetAddr(AddressInput inp)
    {
      // The new address carries only the six typed fields and no area.
      return new BaseAddress()
      {
        PostCode = inp.PostCode,
        City = inp.City,
        District = inp.District,
        Street = inp.Street,
        StreetNumber = inp.StreetNumber,
        FlatNumber = inp.FlatNumber
      };
    }

    public void Localize()
    {
      // Without a localizer, the designer's placeholder texts remain.
      if (LC.Localizer == null)
        return;
      Text = LC.Localizer["RoutePlan.FPrivibexEditRecord"];
      LNumberZIO.Text = LC.Localizer["RoutePlan.LabNumberZIO"];
      LPlaceZSEE.Text = LC.Localizer["RoutePlan.LabPlaceZSEE"];
      LPhone.Text = LC.Localizer["Common.Phone"];
      LCreatDate.Text = LC.Localizer["RoutePlan.LabCreatDate"];
      LReceiptDate.Text = LC.Localizer["RoutePlan.LabReceiptDate"];
      LOperatorRole.Text = LC.Localizer["RoutePlan.LabOperatorRole"];
      LOrderAnnotation.Text = LC.Localizer["RoutePlan.LabOrderAnnotation"];
      ColTypNameZIO.Text = LC.Localizer["RoutePlan.LabTypeNameZIO"];
      ColCount.Text = LC.Localizer["RoutePlan.LabCount"];
      LOrderType.Text = LC.Localizer["RoutePlan.LOrderType"];
      LAddrAnnotation.Text = LC.Localizer["RoutePlan.LabAddrAnnotation"];
      LReceptDateAnnotation.Text= LC.Localizer["RoutePlan.LabCreatDateAnnotation"];
      BtnLocalize.Text = LC.Localizer["RoutePlan.LabLocalize"];
    }

    /// <summary>
    /// Shows the record's area on the map, or only redraws the map when it has none.
    /// </summary>
    private void RefreshMap()
    {
      if (mAreaLayer.Count > 0)
        MapView.ShowLayerOnMap(mAreaLayer);
      else
        MapView.MapRefresh();
    }
  }
}

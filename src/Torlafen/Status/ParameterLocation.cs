using System;
using System.Data.SqlClient;
using System.Text;
using System.Drawing;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.LangTools;

namespace Torlafen.Status
{
  /// <summary>
  /// Przechowuje ostatnie współrzędne oraz czas ich otrzymania
  /// </summary>
  public class ParameterLocation:Parameter
  {
    /// <summary>
    /// Informacja o zmianie współrzędnych samochodu
    /// </summary>
    public event EventHandler<LocationChangeEventArgs> LocationChange;

    /// <summary>
    /// When false, the address paragraph in ToHtml gets wrap='none' so it stays on one line.
    /// </summary>
    public static bool AllowWrap = false;
    /// <summary>
    /// Distance limit between the last degeocoded point and a new reading; at or below it, SetValue
    /// accepts the reading at once and keeps the existing DeGeo description.
    /// </summary>
    private const double MinDistanceToDegeo = 0.007; //minimalna odległosć do współrzędnych degeo, po jakiej stwierdzane jest,
                                                     // że są to inne koordynaty i należy na nowo je odczytać z bazy

    private readonly TimeSpan MinutesToRedAlert = TimeSpan.FromMinutes(20); //czas, po jakim współrzędne schodzą na czerwono

    /// <summary>
    /// nowe współrzędne nie zaakceptowane (pozyskiwane)
    /// w momencie wyzwolenia zmiany
    /// </summary>
    public PositionPoint NewLocation;
    /// <summary>
    /// Aktualne współrzędne
    /// </summary>
    public PositionPoint Location = null;
    /// <summary>
    /// nowy czas nie zaakceptowany (pozyskiwany)
    /// </summary>
    public DateTime NewTime = DateTime.MinValue;
    /// <summary>
    /// Współrzędne punktowe zaokrąglone wg zasad degeocode
    /// </summary>
    public PositionPoint DeGeoLocation;
    /// <summary>
    /// Opis współrzędnych punktowych zaokrąglonych wg zasad degeocode
    /// </summary>
    public PointDescription DeGeo = null;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="id"></param>
    public ParameterLocation(int id)
      : base(id)
    {
    }
    /// <summary>
    /// Zwraca lokalizację w postaci tekstu
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return ToString(true, false);
    }
    /// <summary>
    /// Zwraca lokalizację w postaci tekstu
    /// </summary>
    /// <param name="html">czy ma być formatowanie w html</param>
    /// <param name="selected">czy pozycja jest zaznaczona czy nie</param>
    /// <returns></returns>
    public string ToString(bool html, bool selected)
    {
      if (html)
        return ToHtml(selected);
      if (DeGeo != null)
      {
        // Points inside "polska" use the short description; any other country gets the variant
        // that includes the country.
        if (DeGeo.AreaName0.ToLower() == "polska")
          return MapTools.PlaceDesc(DeGeo);
        else
          return MapTools.PlaceDesc(DeGeo, true);
      }
      // Coordinates of 361 or more are treated as invalid and give an empty string, the same limit
      // SetValue applies to incoming values.
      if (Location != null && Location.Latitude<361d && Location.Longitude<361d)
        return Location.ToString("{X}3 {k} - {x}3 {K}");
      else
        return "";
    }
    /// <summary>
    /// Zwraca opis lokacji samochodu
    /// </summary>
    /// <returns>lokacja w postaci html</returns>
    private string ToHtml(bool selected)
    {
      if (Location == null)
        return "";
      StringBuilder sb = new StringBuilder("");
      
      // Time is converted to local before the comparison because DateTime.Now is local; a reading
      // older than MinutesToRedAlert (20 minutes) is shown in gray.
      bool red = DateTime.Now - Time.ToLocalTime() > MinutesToRedAlert;

      // Selected rows use the system highlight text colour as hex, e.g. R=255, G=255, B=255 gives
      // "#FFFFFF"; unselected rows replace it below.
      string color = string.Format("#{0:X2}{1:X2}{2:X2}", SystemColors.HighlightText.R, SystemColors.HighlightText.G, SystemColors.HighlightText.B);

      if (DeGeo == null)
      {
        if (!selected)
          color = red ? "gray" : "blue";
        sb.AppendFormat(
          "[<font color='{1}'>{0}</font>]",
          Location.ToString("{X}3{o} {k} - {x}3{o} {K}"),
          color
          );
      }
      else
      {
        if (!selected)
          color = red ? "gray" : "black";

        string dr = "";
        if(!AllowWrap)
          dr =" wrap='none'";

        string wojewodztwo = "";
        // The country name is printed in bold only for points outside "polska", so domestic
        // addresses start with AreaName3.
        if (DeGeo.AreaName0.ToLower() != "polska")
          wojewodztwo=string.Format("<b>{0}</b>; ", GMarkupLabel.Normalize(DeGeo.AreaName0));

        sb.AppendFormat(
          "<p{4}><font color='{3}'>{0}<b>{1}</b>; {2}; ",
          wojewodztwo, GMarkupLabel.Normalize(DeGeo.AreaName3), DeGeo.Zip, color, dr
          );
        // The city is added only when it differs from AreaName3, so the same name is not printed
        // twice.
        if (DeGeo.City.Name.Length > 0 && String.Compare(DeGeo.AreaName3, DeGeo.City.Name) != 0)
        {
          sb.AppendFormat("{0}", GMarkupLabel.Normalize(DeGeo.City.Name));
        }

        // "; " follows when a street exists or there is no house number; a lone house number gets
        // just a space.
        if (DeGeo.Street.Name.Length > 0 || DeGeo.HouseNr.Name.Length==0)
          sb.Append("; ");
        else
          sb.Append(" ");

        string str = "";
        if (DeGeo.Street.Name.Length > 0)
          str = DeGeo.Street.Name;
        if (DeGeo.HouseNr.Name.Length > 0)
          str = str + (str == "" ? "" : " ") + DeGeo.HouseNr.Name;

        // A street or house number wins over the road name; "dr." with the road is the fallback
        // only when both are empty.
        if (str != "")
        {
          sb.AppendFormat("{0};", GMarkupLabel.Normalize(str));
        }
        else if (DeGeo.Road.Name.Length > 0)
        {
          sb.AppendFormat("dr. {0};", GMarkupLabel.Normalize(DeGeo.Road.Name));
        }
        sb.AppendFormat("</font></p>");

      }
      return sb.ToString();
    }
    /// <summary>
    /// alternatywne html wyświetlenia informacji o punkcie
    /// </summary>
    public string ToHtml2()
    {
      if (Location == null)
        return "";
      StringBuilder sb = new StringBuilder("");
      // Unlike ToHtml, this variant also prints the timestamp, red when stale, and always forces
      // wrap='none'.
      bool red = DateTime.Now - Time.ToLocalTime() > MinutesToRedAlert;
      if (DeGeo == null)
      {
        sb.AppendFormat(
          "<font color='{1}'>{0}</font><br/>",
          Time.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss"),
          red ? "red" : "black"
          );
        sb.AppendFormat(
          "[<font color='{1}'>{0}</font>]",
          Location.ToString("{X}3{o} {k} - {x}3{o} {K}"),
          red ? "gray" : "blue"
          );
      }
      else
      {
        sb.AppendFormat(
          "<font color='{1}'>{0}</font><br/>",
          Time.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss"),
          red ? "red" : "black"
          );

        sb.AppendFormat(
          "[<font color='{1}'>{0}</font>]<br/>",
          Location.ToString("{X}3{o} {k} - {x}3{o} {K}"),
          red ? "gray" : "blue"
          );

        string wojewodztwo="";
        if (DeGeo.AreaName0.ToLower() != "polska")
          wojewodztwo=string.Format("<b>{0}</b>; ", GMarkupLabel.Normalize(DeGeo.AreaName0));

        sb.AppendFormat(
          "<p wrap='none'><font color='{3}'>{0}<b>{1}</b>; {2};<br/>",
          wojewodztwo, GMarkupLabel.Normalize(DeGeo.AreaName3), DeGeo.Zip, red ? "gray" : "black"
          );
        if (DeGeo.City.Name.Length > 0 && String.Compare(DeGeo.AreaName3, DeGeo.City.Name) != 0)
        {
          sb.AppendFormat("{0}; ", GMarkupLabel.Normalize(DeGeo.City.Name));
        }

        if (DeGeo.Street.Name.Length > 0 || DeGeo.HouseNr.Name.Length == 0)
          sb.Append("; ");
        else
          sb.Append(" ");

        string str = "";
        if (DeGeo.Street.Name.Length > 0)
          str = DeGeo.Street.Name;
        if (DeGeo.HouseNr.Name.Length > 0)
          str = str + (str == "" ? "" : " ") + DeGeo.HouseNr.Name;

        if (str != "")
        {
          sb.AppendFormat("{0};", GMarkupLabel.Normalize(str));
        }
        else if (DeGeo.Road.Name.Length > 0)
        {
          sb.AppendFormat("dr. {0};", GMarkupLabel.Normalize(DeGeo.Road.Name));
        }
        sb.AppendFormat("</font></p>");

      }
      return sb.ToString();

    }
    /// <summary>
    /// akceptuje nowe punkty degecodu
    /// </summary>
    /// <param name="pdesc"></param>
    public void AcceptNewValue(PointDescription pdesc, bool newDegeo)
    {
      if (newDegeo)
      {
        DeGeo = pdesc;
        DeGeoLocation = NewLocation;
      }
      Location = NewLocation;
      NewLocation = null;
      Time = NewTime;
      NewTime = DateTime.MinValue;
    }
    /// <summary>
    /// Wprowadza wartość
    /// </summary>
    /// <param name="val"></param>
    /// <param name="dt"></param>
    public override void SetValue(object val, DateTime dt)
    {
      // Marked initialized even when the value is rejected below.
      IsInitialized = true;
      double[] loc = val as double[];
      if (loc == null)
        return;
      if (loc.Length != 2)
        return;
      // Both coordinates must be below 361; anything else is ignored without raising
      // LocationChange.
      if (loc[0] < 361 && loc[1] < 361)
      {
        // A still-pending location is accepted first, so an unprocessed reading is never silently
        // overwritten.
        if (NewLocation != null)
          AcceptNewValue(null, false);
        NewLocation=new PositionPoint();
        NewTime = dt;
        NewLocation.Latitude = loc[0];
        NewLocation.Longitude = loc[1];

        // Raised before the distance check, so handlers see every new point even if it is accepted
        // immediately below.
        if(LocationChange!=null)
          LocationChange(this, new LocationChangeEventArgs(NewLocation, NewTime));

        //blokuje zmianę współrzędnych DEGECOD jeżeli ruch jest w bardzo małym regionie
        if (DeGeoLocation != null && 
          LonLat.GetLen(
            new LonLat(DeGeoLocation.Longitude, DeGeoLocation.Latitude), 
            new LonLat(NewLocation.Longitude, NewLocation.Latitude)) 
        <= MinDistanceToDegeo)
        {
          AcceptNewValue(null, false);
        }

        // Without the maps module there is no degeocoding, so the new point is accepted at once.
        if (!AGS.IsMapsModuleLoaded)
        {
          AcceptNewValue(null, false);
        }
      }
    }
    /// <summary>
    /// Tłumaczy parametr z obiektu ParamValue
    /// </summary>
    /// <returns></returns>
    protected override bool Translate(ParamValue p)
    {
      LocationValue pv = p as LocationValue;
      if (pv == null)
        return false;
      NewTime = pv.Time;
      NewLocation=new PositionPoint();
      NewLocation.Latitude = pv.Latitude;
      NewLocation.Longitude = pv.Longitude;
      // The first translated value becomes Location directly, as a separate PositionPoint from
      // NewLocation, so NewLocation stays pending.
      if (Location == null)
      {
        Time = NewTime;
        Location=new PositionPoint();
        Location.Latitude = NewLocation.Latitude;
        Location.Longitude = NewLocation.Longitude;
      }
      else
      {
        if (!AGS.IsMapsModuleLoaded)
        {
          AcceptNewValue(null, false);
        }
      }

      return true;
    }
  }
  /// <summary>
  /// Epanduje zmianę lokalizacji pojazdu
  /// </summary>
  public class LocationChangeEventArgs:EventArgs
  {
    /// <summary>
    /// Nowa lokalizacja pojazdu
    /// </summary>
    public PositionPoint NewLocation { get; private set; }
    /// <summary>
    /// Czas otrzymania nowych współrzędnych
    /// </summary>
    public DateTime Time { get; private set; }

    /// <summary>
    /// Carries the pending location and its time at the moment SetValue raises LocationChange.
    /// </summary>
    public LocationChangeEventArgs(PositionPoint location, DateTime time)
      : base()
    {
      NewLocation = location;
      Time = time;
    }
  }
}

/*
 * Shows one vehicle as a map point. SetData copies a MOInfo record and its StGroup onto the
 * inherited point, adds the vehicle's last location as a point, and builds the HTML tooltip
 * through GetPointDesc. The icon is rebuilt only when the ignition state, group or RFID value
 * changes. The tooltip degeocodes the position through the maps module when the location has no
 * description, and GenerateImage draws a status overlay onto the chosen icon.
 */
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.MapInterface;

namespace Torlafen.Status
{
	public class VehiclePoint : PointsExt
	{
		public VehiclePoint(int id)
			: base()
		{
			base.IdMO = id;
			base.DescVisible = true;
			base.Visible = true;
			base.ArrowLen = 20;
		}

		/// <summary>
		/// These cache what the current icon was built from. mLastState starts at None, which
		/// SetData never computes, so the first call always builds an icon.
		/// </summary>
		long mLastRFID;
		EIconStates mLastState = EIconStates.None;
		int GroupID = -2;

		internal void SetData(MOInfo moi, StGroup group)
		{
			// Nazov
			Name = "";

			// Popis
			CarDesc = moi.Name;
			ToolTipHeading = moi.Name;
			CarRefNr = moi.RefName;
			// The driver line is filled only when the frame-driver setting is on; otherwise null
			// keeps it out of the frame and the tooltip.
			Driver = AGS.StatusFrameDriver ? moi.RFIDDesc : null;
			if (AGS.StatusShortFrames)
				FrameRenderer = new SimpleFrameRenderer(this);
			else
				FrameRenderer = new DefaultFrameRenderer(this);
			if (moi.RFIDType == ParameterRFID.IdTypeE.Trailer)
			{
				// For a trailer the RFID description is appended to the reference, so "AB123"
				// becomes "AB123 + [description]".
				CarRefNr += " + [" + moi.RFIDDesc + "]"; // podvesne
			}

			ColorFont = group.ColorText;
			ColorFrame = group.ColorBack;

			// Posledny bod
			if (moi.Location != null)
			{
				var Location = moi.Location;
				if (Location != null && Location.Location != null)
				{
					PointInfo pi = new PointInfo();
					pi.Latitude  = Location.Location.Latitude;
					pi.Longitude = Location.Location.Longitude;

					pi.EvtTime   = Location.Time;
					pi.PointDesc = Location.DeGeo;

					if (moi.IgnitionOn.HasValue)
						if (moi.IgnitionOn.Value)
						{
							// Speed is set only when ignition is known and on. The value is
							// rounded and negatives are dropped: 3.6 gives 4, -0.4 rounds to 0 and
							// is kept, and -1.2 gives -1 and is skipped.
							int si = (int)System.Math.Round(moi.SpeedValue);
							if (si >= 0)
							{
								pi.Speed = si;
							}
						}

					AddPointExt(pi);
					// The hint is built before Name is set from the location below, so Name is
					// still the empty string here and its line is left out of the tooltip.
					HtmlHint = GetPointDesc(pi, Driver);

					Name = Location.ToString(false, false);
				}
			}

			// Ikona vozidla - zapaly / nezaplaty
			EIconStates st = EIconStates.Active;
			// Unknown ignition counts as not active.
			if (!moi.IgnitionOn.HasValue || !moi.IgnitionOn.Value)
				st = EIconStates.NotActive;
			if (st != mLastState || GroupID != group.IdGroup || moi.RFIDValue != mLastRFID)
			{
				if (moi.RFIDType == ParameterRFID.IdTypeE.Trailer) // podvesne
				{
					// Trailers use icon 13 instead of the group's icon. With a negative IconIndex,
					// PointImage keeps its previous image, but the cached values below are still
					// updated.
					if (group.IconIndex >= 0)
						PointImage = GenerateImage(SGP.IconsLists.GetImage(st, 13), SGP.IconsLists.GetMSImage(moi.GetMSValue()));
				}
				else
				{
					if (group.IconIndex >= 0)
						PointImage = GenerateImage(SGP.IconsLists.GetImage(st, group.IconIndex), SGP.IconsLists.GetMSImage(moi.GetMSValue()));
				}
				ArrowVisible = (st != EIconStates.NotActive);
				mLastState   = st;
				mLastRFID    = moi.RFIDValue;
				GroupID      = group.IdGroup;
			}
		}

		string GetPointDesc(PointInfo pi, string driver)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Two wrap paragraphs are opened here and closed together at the end.
			sb.Append("<p wrap='none'>"); // koli opere
			sb.Append("<p wrap='none'>");
			if (!string.IsNullOrEmpty(ToolTipHeading))
			{
				sb.Append("<div align='center'><u><b>" + GMarkupLabel.Normalize(ToolTipHeading) + "</b></u></div>");
			}
			if (!string.IsNullOrEmpty(Name))
			{
				sb.Append(GMarkupLabel.Normalize(Name) + "<br/>");
			}
			if (!string.IsNullOrEmpty(driver))
			{
				sb.Append(GMarkupLabel.Normalize(driver) + "<br/>");
			}
			if (!string.IsNullOrEmpty(Desc))
			{
				sb.Append(GMarkupLabel.Normalize(Desc) + "<br/>");
			}
			// Unlike the other parts, pi.Desc is appended without GMarkupLabel.Normalize.
			if (pi.Desc != null)
			{
				sb.Append(pi.Desc + "<br/>");
			}
			if (pi.PointDesc == null)
			{
				// Calls the coordinate overload, which may return null, in which case no place
				// line is written.
				pi.PointDesc = GetPointDesc(pi.Longitude, pi.Latitude);
			}
			if (pi.PointDesc != null)
			{
				string s = PointDescText(pi.PointDesc);
				if (!string.IsNullOrEmpty(s))
				{
					sb.Append(s + "<br/>");
				}
			}
			if (AGS.Config.GetValue("/Main/Degeocode/ShowCoords", false))
			{
				// When the coordinate display setting is on, the format comes from configuration
				// and defaults to "{X}5; {x}5".
				string c1 = pi.FromatString(AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5"));
				sb.Append("<b>GPS:</b><font color='#0078af'> [" + c1 + "] </font><br/>");
			}

			if (pi.EvtTime.HasValue)
			{
				sb.Append(LangTools.LC.Localizer["Maps.PointTime"] + ":&nbsp;" + pi.EvtTime.Value.ToLocalTime().ToString() + "<br/>");
			}
			if (pi.Speed.HasValue)
			{
				sb.Append(LangTools.LC.Localizer["Maps.Speed"] + " :&nbsp;" + pi.Speed.Value.ToString() + " km/h<br/>");
			}
			sb.Append("</p></p>");
			return sb.ToString();
		}

		/// <summary>
		/// Heading of the tooltip: the vehicle's name.
		/// </summary>
		public string ToolTipHeading;

		/// <summary>
		/// Degeocodes a point for the tooltip; null when the maps module is not loaded or the map
		/// service fails.
		/// </summary>
		PointDescription GetPointDesc(double lon, double lat)
		{
			if (!AGS.IsMapsModuleLoaded)
				return null;
			try
			{
				PositionPoint p = new PositionPoint();
				p.Longitude = lon;
				p.Latitude = lat;
				System.Collections.Generic.List<PointDescription> l = Maps.MInf.ModInfo.GetMapDataSource().Degeocode(new System.Collections.Generic.List<PositionPoint> { p }, null);
				// Only the first degeocoded result is used; an empty or null list gives null.
				return l != null && l.Count > 0 ? l[0] : null;
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// The place of a degeocoded point, with its country.
		/// </summary>
		string PointDescText(PointDescription pd)
		{
			return MapTools.PlaceDesc(pd, true);
		}

		Image GenerateImage(Image image, Image ico)
		{
			// The canvas has the base icon's size. The overlay is drawn at 16×16 starting at x 0,
			// y 16.
			Bitmap bitmap = new Bitmap(image.Width, image.Height);

			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.DrawImage(image, 0, 0);
			if (ico != null)
				graphics.DrawImage(ico, 0, 16, 16, 16);

			return bitmap;
		}
	}
}

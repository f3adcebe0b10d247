/*
 * A configuration page for report options that moves values between its editors and AGS.Config.
 * SetContent reads each setting by path, with a default, into the matching control, and GetContent
 * writes the controls back under the same paths. The other-parameters type is kept in config as an
 * integer and cast to and from RslotPoOtherParamType. The overloads that take an object throw
 * NotSupportedException.
 */
using System;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.GpsReports
{
	public partial class ReportsDetCfgCanv : System.Windows.Forms.UserControl, IConfigCanvas, ILocalizable
	{
		public ReportsDetCfgCanv()
		{
			InitializeComponent();
			// The designer has created both combos by now, and they are refreshed before any
			// selection is assigned to them.
			ComboDateTimeFormatRszdaPo.RefreshCombo();
			ComboRslotPoParamTypes.RefreshCombo();
			Localize();
		}
		#region ILocalizable Members

		public void Localize()
		{
			// With no localizer, the designer's placeholder captions stay on screen.
			if (LC.Localizer != null)
			{
				this.LabelFuelForLen.Text = LC.Localizer[@"GpsReports.LabelFuelForLen"];
				this.Bevel_RSLOT_PO.Text = LC.Localizer[@"GpsReports.Bevel_RSLOT_PO"];
				this.BevelLineAccuracy.Text = LC.Localizer[@"GpsReports.BevelLineAccuracy"];
				this.LabelKm.Text = LC.Localizer[@"GpsReports.LabelKm"];
				this.LabelOtherParams.Text = LC.Localizer[@"GpsReports.CheckOtherParams"];
				this.LabelFuelAcc.Text = LC.Localizer[@"StdReports.LabelFuelAcc"];
				this.BevelRoutePoints.Text = LC.Localizer[@"StdReports.BevelRoutePoints"];
				this.LabelRoutePoints.Text = LC.Localizer[@"StdReports.LabelRoutePoints"];
				this.Bevel_RSZDA_PO.Text = LC.Localizer[@"StdReports.Bevel_RSZDA_PO"];
				this.LabelFormatRszdaPo.Text = LC.Localizer[@"StdReports.LabelFormatRszdaPo"];
			}
		}

		#endregion
		#region IConfigCanvas Members
		public void InitContent()
		{
		}

		public string MenuItemName
		{
			get { return LC.Localizer[@"GpsReports.ReportsDetCfgName"]; }
		}

		public void SetContent()
		{
			// These are the defaults used when a path yields nothing: fuel distance 10 km, route
			// point size 2 and date format yyyy-MM-dd HH:mm:ss.
			InputFuelLen.Value = AGS.Config.GetValue(@"/Reports/RSLOT_PO/FuelDistance", 10);
			InputSizeRoutePts.Value = AGS.Config.GetValue(@"/Reports/SizeRoutePts", 2);
			InputFuelLen.Value = AGS.Config.GetValue(@"/Reports/RSLOT_PO/FuelDistance", 10);
			ComboDateTimeFormatRszdaPo.SelectedFormat = AGS.Config.GetValue("/Reports/RSZDA_PO/DateColumnFormat", @"yyyy-MM-dd HH:mm:ss");
			int otherParamsType = AGS.Config.GetValue("/Reports/RSLOT_PO/OtherParamsType", 0);
			ComboRslotPoParamTypes.SelectedType = (RslotPoOtherParamType)otherParamsType;
		}

		public bool GetContent()
		{
			AGS.Config.PutValue(@"/Reports/RSLOT_PO/FuelDistance", InputFuelLen.Value);
			AGS.Config.PutValue(@"/Reports/SizeRoutePts", InputSizeRoutePts.Value);
			AGS.Config.PutValue("/Reports/RSZDA_PO/DateColumnFormat", ComboDateTimeFormatRszdaPo.SelectedFormat);
			AGS.Config.PutValue("/Reports/RSLOT_PO/OtherParamsType", (int)ComboRslotPoParamTypes.SelectedType);
			// No validation happens here, so the result is always true.
			return true;
			
		}

		public bool GetContent(ref object cnt)
		{
			throw new NotSupportedException();
		}

		public void SetContent(object cnt)
		{
			throw new NotSupportedException();
		}

		string IConfigCanvas.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}
		
		#endregion

		
	}
}

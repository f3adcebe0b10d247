/*
 * Adds to IReportParameters a vehicle (MOID, VehicleName), layout switches and two date pairs: a
 * nullable EppStart/EppStop and a required ReportStartDate/ReportStopDate.
 */
using System;

namespace Torlafen.Kernel
{
	/// <summary>
	/// Interface for report parameters
	/// </summary>
	public interface IEppPoParameters: IReportParameters
	{		
		int MOID { get; }
		string VehicleName { get; }
		string DefaultDescription { get; }
		int Len { get; }
		bool ShowDriverName { get; }		
		bool ShowCounterStartRoute { get; }
		bool ShowCounterEndRoute { get; }
		bool EmptyColSignature { get; }
		bool DriverNameFillEmpty { get; }
		/// <summary>
		/// This is the only member here with a setter, so callers can change it after the
		/// parameters are built.
		/// </summary>
		bool PutLogedUserNameToTaxpayerSign { get; set; }
        bool StreetName { get; }
		bool HideAddress { get; }
        bool WeekClear { get; }
        bool ShowAreas { get; }  //Show speeding areas
		DateTime? EppStart { get; }
		DateTime? EppStop { get; }
		DateTime ReportStartDate { get; }
		DateTime ReportStopDate { get; }
	}
}

/*
 * Builds the default parameter object a report opens with when it is launched for one vehicle, and
 * the selection message a form receives for a chosen table row. The first GetParameters matches a
 * report symbol to a parameter class and stamps the vehicle's ID and name on it. It fills in a
 * preset date window and reads the measure-object cache, the parameter cache, report date defaults
 * and configuration where a report needs more. GetParamsExt supplies the parameter list for one of
 * those reports, and the second GetParameters reads only the first selected row. Both overloads
 * return null for a symbol they do not handle.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Status;
using Torlafen.Reports;

namespace Torlafen.Status
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Holds no state, so every call reads caches and settings afresh.
	/// </summary>
	static class StatusParametersHelper
	{
		/// <summary>
		/// Requires index to be an MOInfo and otherwise throws ArgumentException naming "index"; a
		/// null index fails the same way. Returns null for an unrecognized symbol, and for EPP_PO
		/// in the cases noted there.
		/// </summary>
		internal static IReportParameters GetParameters(string symbol, Object index)
		{
			MOInfo tag = index as MOInfo;
			if (tag == null) {
				throw new ArgumentException("Argument is not valid", "index");
			}
			if (symbol == "RZZP_PO") {
				RzzpPoParamsObj oztPar = new RzzpPoParamsObj();
				// DateTime.Today is local midnight with Local kind, so ToLocalTime leaves it
				// unchanged and the stop is the start of tomorrow. Going back seven days gives a
				// window that covers today and the six days before it.
				oztPar.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				oztPar.DateStart = oztPar.DateStop.AddDays(-7.0);
				// Stays 0 when the vehicle is not in the measure-object cache, so the report then
				// runs for owner unit 0.
				int owner = 0;
				MeasureObjectObj moCacheItem = (AGS.CacheMgr.GetCache(CardFiles.CARDFILE_MOBJECTS, CacheRefreshType.LOAD_ON_EVERY_GET) as MeasureObjectsCache).TryGetItem(tag.ID);
				if (moCacheItem != null) {
					owner = moCacheItem.IdOwner;
				}
				oztPar.OrgUnits = new int[]{owner};
				oztPar.AllCars = true;
				return oztPar;
			} else if (symbol == "RAST_PO") {
				//RAST_PO	RastPoParamsObj
				Torlafen.Alarms.RastPoParamsObj date = new Torlafen.Alarms.RastPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddDays(-7.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				date.Alarms = new List<AlarmTypeObj>();
				// The alarm filter starts with a single entry whose Index is 0.
				AlarmTypeObj item = new AlarmTypeObj();
				item.Index = 0;
				date.Alarms.Add(item);
				return date;
			} else if (symbol == "RAS_PO") {
				//RAS_PO	RasPoParamsObj
				RasPoParamsObj date = new RasPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				// One day back from tomorrow's midnight covers today only.
				date.DateStart = date.DateStop.AddDays(-1.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				date.Alarms = new List<AlarmTypeObj>();
				AlarmTypeObj item = new AlarmTypeObj();
				item.Index = 0;
				date.Alarms.Add(item);
				return date;
			} else if (symbol == "RRT_PO") {
				//RRT_PO	RrtPoParamsObj
				return new Torlafen.RoutePlanning.RrtPoParamsObj{
					VehicleName = tag.Name,
					MOID = tag.ID
				};
			} else if (symbol == "RLOKZD_PO") {
				//RLOKZD_PO	RlokzdPoParamsObj
				Torlafen.UserReports.RlokzdPoParamsObj date = new Torlafen.UserReports.RlokzdPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddDays(-7.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				return date;
			} else if (symbol == "RDSLPM_PO") {
				//RDSLPM_PO	RdslpmPoParamsObj
				Torlafen.UserReports.RdslpmPoParamsObj date = new Torlafen.UserReports.RdslpmPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddDays(-7.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				return date;
			} else if (symbol == "RSDP_PO") {
				//RSDP_PO	RsdpPoParamsObj
				RsdpPoParamsObj date = new RsdpPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				// Forty-eight hours back from tomorrow's midnight covers yesterday and today.
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				return date;
			} else if (symbol == "RST_ZZ_PO") {
				//RST_ZZ_PO	RstZzPoParamsObj
				RstZzPoParamsObj date = new RstZzPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				return date;
			} else if (symbol == "RSLPO_PO") {
				RslpoPoParamsObj date = new RslpoPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				return date;
			} else if (symbol == "RSZDA_PO") {
				//RSZDA_PO	RszdaPoParamsObj
				Torlafen.Reports.RszdaPoParamsObj date = new Torlafen.Reports.RszdaPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				date.AggregationID = 0;
				return date;
			} else if (symbol == "RZMP_PO") {
				//RZMP_PO	RzmpPoParamsObj
				MOInfo tag2 = tag;
				RzmpPoParamsObj oztPar = new RzmpPoParamsObj();
				oztPar.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				oztPar.DateStart = oztPar.DateStop.AddHours(-48.0);
				oztPar.VehicleName = tag2.Name;
				oztPar.MOID = tag2.ID;
				// ShiftNr starts at 0, and IdOwner keeps its default when the vehicle is not
				// cached.
				oztPar.ShiftNr = 0;
				MeasureObjectObj moCacheItem = (AGS.CacheMgr.GetCache(CardFiles.CARDFILE_MOBJECTS, CacheRefreshType.LOAD_ON_EVERY_GET) as MeasureObjectsCache).TryGetItem(tag2.ID);
				if (moCacheItem != null) {
					oztPar.IdOwner = moCacheItem.IdOwner;
				}
				return oztPar;
			} else if (symbol == "RSCP_KPO") {
				//RSCP_KPO	RscpKpoParamsObj
				Torlafen.Kernel.RscpKpoParamsObj date = new Torlafen.Kernel.RscpKpoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.VehicleName = tag.Name;
				date.MOID = tag.ID;
				return date;
			} else if (symbol == "RSLT_PO") {
				//RSLT_PO	RsltPoParamsObj
				Torlafen.Reports.RsltPoParamsObj date = new Torlafen.Reports.RsltPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.MOID = tag.ID;
				date.VehicleName = tag.Name;
				date.OtherTank = false;
				// Both fuel reports start with OtherTank off and every view option shown.
				date.ViewOptions = Torlafen.Reports.FuelViewOptions.optShowAll;
				return date;
			} else if (symbol == "RSLU_PO") {
				//RSLU_PO	RsluPoParamsObj
				Torlafen.Reports.RsluPoParamsObj date = new Torlafen.Reports.RsluPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.MOID = tag.ID;
				date.VehicleName = tag.Name;
				date.OtherTank = false;
				date.ViewOptions = Torlafen.Reports.FuelViewOptions.optShowAll;
				return date;
			} else if (symbol == "RDZPD_PO") {
				//RDZPD_PO	RdzpdPoParamsObj
				Torlafen.Reports.RdzpdPoParamsObj date = new Torlafen.Reports.RdzpdPoParamsObj();
				date.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				date.DateStart = date.DateStop.AddHours(-48.0);
				date.MOID = tag.ID;
				date.VehicleName = tag.Name;
				return date;
			} else if (symbol == "RSLOT_PO") {
				//RSLOT_PO	RslotPoParamsObj
				RslotPoParamsObj par = new RslotPoParamsObj();
				// Stored report defaults are used only when an entry exists for this symbol and
				// its Dates value is not 1000. Those stored dates are converted to UTC.
				if(AGS.Reports.ReportDatesList.ContainsKey(symbol) && (int)AGS.Reports.ReportDatesList[symbol].Dates != 1000) {
					par.DateStart = AGS.Reports.DefaultStart(symbol).ToUniversalTime();
					par.DateStop = AGS.Reports.DefaultStop(symbol).ToUniversalTime();
				} else {
					par.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
					par.DateStart = par.DateStop.AddHours(-48.0);
					// The stop moves one second back, so this fallback window ends at 23:59:59
					// today instead of at midnight.
					par.DateStop = par.DateStop.AddSeconds(-1.0);
				}
				par.MOID = tag.ID;
				par.VehicleName = tag.Name;
				// Route length, the area options and the other-parameter type come from
				// configuration, with 0 or false when a key is absent.
				par.Len = AGS.Config.GetValue<int>("/Reports/RSLOT_PO/RouteLen", 0);
				par.ShowAreas = AGS.Config.GetValue<bool>("/Reports/RSLOT_PO/ShowAreas", false);
				par.ShowAreasDesc = AGS.Config.GetValue<bool>("/Reports/RSLOT_PO/ShowAreasDesc", false);
				par.OtherParamType = (RslotPoOtherParamType)AGS.Config.GetValue<int>("/Reports/RSLOT_PO/OtherParamsType", 0);
				return par;
			} else if (symbol == "ASP_PO") {
				//ASP_PO	AspPoParamsObj
				AspPoParamsObj par = new AspPoParamsObj();
				// This window is today's local midnight converted to UTC, plus 86399 seconds,
				// which is the final second of that same day. Most other branches use local times
				// instead.
				par.DateStart = DateTime.Today.ToUniversalTime();
				par.DateStop = par.DateStart.AddSeconds(86399.0); // 1.0 * 3600 * 24 - 1.0
				par.ParamList = new List<ParameterObjExt>();
				par.ParamsValuesCnt = 0;
				par.MOID = tag.ID;
				par.VehicleName = tag.Name;
				par.ParamList.AddRange(GetParamsExt(tag));
				// Runs only after ParamList has been filled from GetParamsExt, so it sees the
				// complete list.
				par.InitializeParamsLst();
				return par;
			} else if (symbol == "EPP_PO") {
				//EPP_PO	EppPoParamsObj
				MeasureObjectsCache mocache = AGS.CacheMgr.GetCache(CardFiles.CARDFILE_MOBJECTS, CacheRefreshType.LOAD_ON_EVERY_GET) as MeasureObjectsCache;
				if (mocache == null) {
					return null;
				}
				MeasureObjectObj moobj = mocache.TryGetItem(tag.ID);
				// A cached vehicle without an EppStart value gets no report. A vehicle absent from
				// the cache still gets parameters.
				if (moobj != null && moobj.EppStart == null) {
					return null;
				}
				Torlafen.Kernel.EppPoParamsObj par = new Torlafen.Kernel.EppPoParamsObj();
				par.DateStart = DateTime.Today.ToUniversalTime();
				par.DateStop = par.DateStart.AddSeconds(86399.0);
				par.MOID = tag.ID;
				par.VehicleName = tag.Name;
				return par;
			} else if (symbol == "RCO2_PO") {
				//RCO2_PO	Rco2PoParamsObj
				Torlafen.Reports.Rco2PoParamsObj oztPar = new Torlafen.Reports.Rco2PoParamsObj();
				oztPar.DateStop = DateTime.Today.AddDays(1.0).ToLocalTime();
				oztPar.DateStart = oztPar.DateStop.AddDays(-7.0);
				int owner = 0;
				MeasureObjectObj moCacheItem = (AGS.CacheMgr.GetCache(CardFiles.CARDFILE_MOBJECTS, CacheRefreshType.LOAD_ON_EVERY_GET) as MeasureObjectsCache).TryGetItem(tag.ID);
				if (moCacheItem != null) {
					owner = moCacheItem.IdOwner;
				}
				// This report takes vehicles: the owner's unit is given as the list of its vehicles.
				oztPar.MOList = new List<int>();
				// Lists the Index of every cached object whose owner matches. When the vehicle was
				// not found, owner is 0 and the objects owned by 0 are listed. The cache is
				// fetched a second time for this loop.
				foreach (MeasureObjectObj mo in (AGS.CacheMgr.GetCache(CardFiles.CARDFILE_MOBJECTS, CacheRefreshType.LOAD_ON_EVERY_GET) as MeasureObjectsCache).Items)
					if (mo.IdOwner == owner)
						oztPar.MOList.Add(mo.Index);
				oztPar.AllCars = true;
				return oztPar;
			} else {
				return null;
			}
		}
		
		/// <summary>
		/// Returns the parameter definitions for the vehicle's text, number, LED, boolean and
		/// date-time parameters, in the order of mo.ParamList.Values. Parameters of other types, or
		/// whose ID is missing from the parameter cache, are left out. Without that cache the list
		/// is empty.
		/// </summary>
		internal static List<ParameterObjExt> GetParamsExt(MOInfo mo)
		{
			List<ParameterObjExt> ret = new List<ParameterObjExt>();
			ParametersCache cache = AGS.CacheMgr.GetCache(CardFiles.CARDFILE_PARAMETERS) as ParametersCache;
			if (cache != null) {
				foreach (Torlafen.Status.Parameter par in mo.ParamList.Values) {
					// The listed types fall through to the lookup below; any other type skips to
					// the next parameter.
					switch (par.ParamType) {
						case ParamTypes.PARAM_TYPE_TEXT:
						case ParamTypes.PARAM_TYPE_NUMBER:
						case ParamTypes.PARAM_TYPE_LED:
						case ParamTypes.PARAM_TYPE_BOOL:
						case ParamTypes.PARAM_TYPE_DATETIME:
							break;
						default:
							continue;
					}
					ParameterObj obj = cache.TryGetItem(par.ID);
					if (obj != null) {
						ret.Add(new ParameterObjExt(obj));
					}
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Builds the selection message a form expects for the rows chosen in a table, but only the
		/// first row is consulted. Returns null when rows is empty or the symbol is not one of the
		/// five handled here.
		/// </summary>
		internal static object GetParameters(string symbol, XPTable.Models.Row[] rows)
		{
			if (rows.Length == 0) {
				return null;
			}
			if (symbol == "FCardMObjects" || symbol == "FSyncCounter") {
				//FCardMObjects	MsgSelectMO
				//FSyncCounter	MsgSelectMO
				MsgSelectMO ms = new MsgSelectMO();
				// A row whose Tag is not an MOInfo gives -1 for both owner and index, marking that
				// no vehicle could be read from the row.
				MOInfo moInfo = rows[0].Tag as MOInfo;
				if (moInfo == null) {
					ms.Owner = -1;
					ms.Idx = -1;
				} else {
					ms.Owner = moInfo.IDOwner;
					ms.Idx = moInfo.ID;
				}
				return ms;
			} else if (symbol == "FCardCars" || symbol == "FVehicleFleet") {
				//FCardCars	MsgSelectCar
				//FVehicleFleet	MsgSelectCar
				MsgSelectCar ms = new MsgSelectCar();
				// Uses the same mapping as above, sent as a car-selection message for the two
				// vehicle forms.
				MOInfo moInfo = rows[0].Tag as MOInfo;
				if (moInfo == null) {
					ms.Owner = -1;
					ms.Idx = -1;
				} else {
					ms.Owner = moInfo.IDOwner;
					ms.Idx = moInfo.ID;
				}
				return ms;
			} else if (symbol == "FListDevices") {
				//FListDevices	MsgSelectDev
				MsgSelectDev ms = new MsgSelectDev();
				MOInfo moInfo = rows[0].Tag as MOInfo;
				if (moInfo == null) {
					ms.Idx = -1;
				} else {
					// Device forms receive the vehicle's device ID rather than the vehicle's own
					// ID.
					ms.Idx = moInfo.IDDevice;
				}
				return ms;
			} else {
				return null;
			}
		}
	}
}

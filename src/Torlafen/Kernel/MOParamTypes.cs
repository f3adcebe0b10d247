/*
 * Builds, on first access, a cached map from each parameter type to a localized display label, and
 * turns a text name back into a ParamTypes value by comparing enum names without regard to case.
 * ParamTypItem pairs a type with a display name and returns that name from ToString, so anything
 * that shows objects by their ToString shows the label.
 */
using Torlafen.DataTypes;
using Torlafen.LangTools;
using System.Collections.Generic;

namespace Torlafen.Kernel {
	public static class MOParamTypes {
		private static Dictionary<ParamTypes, string> mDictMOParTypes;
		public static Dictionary<ParamTypes, string> Dict {
			get {
				// Labels are read from the localizer only on the first call. Later calls return
				// this same instance, so a later change of language does not change them.
				if (mDictMOParTypes != null) {
					return mDictMOParTypes;
				}

				mDictMOParTypes = new Dictionary<ParamTypes, string>();

				mDictMOParTypes.Add(ParamTypes.Fuel, LC.Localizer["Devices.PtFuel"]);
				mDictMOParTypes.Add(ParamTypes.Speed, LC.Localizer["Devices.PtSpeed"]);
				mDictMOParTypes.Add(ParamTypes.EngineSpeed, LC.Localizer["Devices.PtEngineSpeed"]);
				mDictMOParTypes.Add(ParamTypes.Temperature, LC.Localizer["Devices.PtTemperature"]);
				mDictMOParTypes.Add(ParamTypes.Voltage, LC.Localizer["Devices.PtVoltage"]);
				mDictMOParTypes.Add(ParamTypes.Location, LC.Localizer["Devices.PtLocation"]);
				mDictMOParTypes.Add(ParamTypes.Binary, LC.Localizer["Devices.PtBinary"]);
				mDictMOParTypes.Add(ParamTypes.Analog, LC.Localizer["Devices.PtAnalog"]);
				mDictMOParTypes.Add(ParamTypes.Digital, LC.Localizer["Devices.PtDigital"]);
				mDictMOParTypes.Add(ParamTypes.Pulse, LC.Localizer["Devices.PtPulse"]);
				mDictMOParTypes.Add(ParamTypes.Pressure, LC.Localizer["Devices.PtPressure"]);
				mDictMOParTypes.Add(ParamTypes.Humidity, LC.Localizer["Devices.PtHumidity"]);
				mDictMOParTypes.Add(ParamTypes.ElectricCurrent, LC.Localizer["Devices.PtElectricCurrent"]);
				mDictMOParTypes.Add(ParamTypes.Ignition, LC.Localizer["Devices.PtIgnition"]);
				mDictMOParTypes.Add(ParamTypes.Distance, LC.Localizer["Devices.PtDistance"]);
				mDictMOParTypes.Add(ParamTypes.Move, LC.Localizer["Devices.PtMove"]);
				mDictMOParTypes.Add(ParamTypes.MoveBinary, LC.Localizer["Devices.PtMoveBinary"]);
				mDictMOParTypes.Add(ParamTypes.Direction, LC.Localizer["Devices.PtDirection"]);
				mDictMOParTypes.Add(ParamTypes.VisibleSatellites, LC.Localizer["Devices.PtVisibleSatellites"]);
				mDictMOParTypes.Add(ParamTypes.GSMLevel, LC.Localizer["Devices.PtGSMLevel"]);
				mDictMOParTypes.Add(ParamTypes.RFID, LC.Localizer["Devices.PtRFID"]);
				mDictMOParTypes.Add(ParamTypes.Acceleration, LC.Localizer["Devices.Acceleration"]);
				mDictMOParTypes.Add(ParamTypes.Crash, LC.Localizer["Devices.Crash"]);
				mDictMOParTypes.Add(ParamTypes.FuelUsage, LC.Localizer["Devices.PtFuelUsage"]);
				mDictMOParTypes.Add(ParamTypes.WorkTime, LC.Localizer["Devices.PtWorkTime"]);
				mDictMOParTypes.Add(ParamTypes.Ecodriving, LC.Localizer["Devices.PtEcoDriving"]);
				// Unknown gets a fixed dash instead of a localized label.
				mDictMOParTypes.Add(ParamTypes.Unknown, "-");

				return mDictMOParTypes;
			}
		}

		// finds ParamType in it's string name
		public static ParamTypes ParamTypeFromString(string txt) {
			// Trimming and lower-casing let input such as " Speed " match Speed. txt must not be
			// null.
			string reqStr = txt.ToLower().Trim();
			// Only enum values 0 to 254 are tried. A name outside that range, or an empty string,
			// falls through to Unknown.
			for (int i = 0; i < 255; i++) {
				ParamTypes t = (ParamTypes)i;
				if (t.ToString().ToLower() == reqStr)
					return t;
			}
			return ParamTypes.Unknown;
		}
	}

	/// <summary>
	/// ToString returns ParName, so a default-constructed item displays as an empty string.
	/// </summary>
	public class ParamTypItem
	{
		public string ParName = "";
		public ParamTypes ParTyp;

		public ParamTypItem()
		{
		}

		public ParamTypItem(ParamTypes t, string name)
		{
			ParTyp = t;
			ParName = name;
		}

		public override string ToString()
		{
			return ParName;
		}
	}
}

using Torlafen.DataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Service.Devices
{
	/// <summary>
	/// Interfejs Viewmodelu do obsługi ramek urządzenia
	/// </summary>
	public interface IFrameViewModel
	{
		#region Properties
		/// <summary>
		/// Nazwa widoku
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Typ urządzenia MK4 lub TachoScan
		/// </summary>
		DeviceType DeviceType { get; }
		#endregion // Properties

		#region Methods
		/// <summary>
		/// Pobierz listę parametrów w ramkach
		/// </summary>
		/// <param name="deviceSubtype">Podtyp urządzenia jeżeli nie określony wszystkie parametry</param>
		/// <returns>Lista parametrów w ramkach</returns>
		IEnumerable<IFrameParameter> GetFrameParams(int deviceSubtype=0);
		/// <summary>
		/// Pobierz listę podtypów urządzenia
		/// </summary>
		/// <returns></returns>
		IEnumerable<DeviceSubtype> GetDeviceSubtypes();
		/// <summary>
		/// Pobierz listę używanych parametrów w ramkach telemetrycznych
		/// </summary>
		/// <returns></returns>
		HashSet<int> GetKeysOfExistingParametersInFrames();
		/// <summary>
		/// Pobierz listę rodzajów ramek telemetrycznych
		/// </summary>
		/// <returns></returns>
		IEnumerable<FrameTypeInfo> GetFrameTypes();

		/// <summary>
		/// Ustaw dane do przetworzenia
		/// </summary>
		/// <param name="devData">blok danych z urządzenia</param>
		void SetData(byte[] devData);

		/// <summary>
		/// Wyczyść dane
		/// </summary>
		void ClearData();
		/// <summary>
		/// Pobierz listę ramek na podanej zasadzie grupowania i filtra
		/// </summary>
		/// <param name="filter">Filtr danych</param>
		/// <returns></returns>
		IEnumerable<FrameViewItem> GetFrames(FrameFilter filter);
		/// <summary>
		/// Pobierz dane telemetryczne do obsługi wykresu
		/// </summary>
		/// <param name="paramFullKey">Klucz parametru i ramki</param>
		/// <returns></returns>
		IEnumerable<FrameParameterChartValue> GetChartData(ParameterFullKey paramFullKey);
		/// <summary>
		/// Pobierz bajty ramki w postaci ciągu znaków
		/// </summary>
		/// <param name="frame">element ramkli</param>
		/// <returns></returns>
		byte[] GetFrameBytes(FrameViewItem frame);
		/// <summary>
		/// Pobierz informacje o ramce
		/// </summary>
		/// <param name="frame">element ramki</param>
		/// <returns></returns>
		string GetFrameExtraInfo(FrameViewItem frame);
		/// <summary>
		/// Pobierz słownik bajtów ramki z kolorami ramek
		/// </summary>
		/// <param name="fr">element ramki MaintenanceData</param>
		/// <returns></returns>
		Dictionary<int, Color> GetFrameBytesColors(FrameViewItem fr);
		/// <summary>
		/// Pobierz listę parametrów ciśnienia w oponach
		/// </summary>
		/// <param name="frame">element ramki MaintenanceData</param>
		/// <returns></returns>
		List<byte> GetContipressureKeys(FrameViewItem frame);
		/// <summary>
		/// Normalizuj czas ramki
		/// </summary>
		/// <param name="value">oryginalny czas ramki</param>
		/// <returns></returns>
		DateTime NormalizeFrameTime(DateTime value);
		#endregion // Methods
	}

	/// <summary>
	/// Interfejs parametru ramkli
	/// </summary>
	public interface IFrameParameter
	{
		#region Properties
		/// <summary>
		/// Identyfikator CAN parametru
		/// </summary>
		int ParamKey { get; }
		/// <summary>
		/// Maska bitowa parametru w ramce
		/// </summary>
		ulong Bitmask { get; }
		/// <summary>
		/// Zewnętrzny identyfikator parametru
		/// </summary>
		string ParamId { get; }
		/// <summary>
		/// Opis parametru
		/// </summary>
		string Description { get; }
		/// <summary>
		/// Nazwa parametru
		/// </summary>
		string Name { get; }
		/// <summary>
		/// Sterowanie wyświtlaniem przebiegu wykresowego parametru
		/// </summary>
		bool IsDrawableOnChart { get; }
		#endregion // Properties
	}
}

using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Torlafen.Plugins;

namespace Torlafen.Devices
{
	/// <summary>
	/// Kinds of aggregation of sensor values
	/// </summary>
	public enum AggregType
	{
		Analog = 0,
		Binary = 1,
		Fuel = 2,
		Position = 3,
		None = 4
	}

	/// <summary>
	/// Errors of loading calibration data
	/// </summary>
	internal enum CalibrationError
	{
		/// <summary>
		/// Ok is 0. Nonzero values identify which loading step failed.
		/// </summary>
		Ok = 0,
		MMCFileError = 1,
		MMCHeaderError = 2,
		DeviceTypeError = 3,
		SerialNumberError = 4,
		DataFileError = 5
	}

	public delegate void ChangeCanvDelegate(object sender, ChangeCanvEventArgs e);

	public interface IWizSensor : IFormInitialize
	{
		DialogResult ShowDialog();
		DialogResult ShowDialog(IWin32Window owner);
	}

	public interface IWizardPageContent
	{
		void Initialize();
		bool Check();
	}

	/// <summary>
	/// Enum of device installation voltage [12/24V]
	/// Енумератор напряжения в сети устройства(12/24 В)
	/// </summary>
	public enum EInstallationVLevel: byte
	{
		/// <summary>
		/// Stored as a byte, with unknown as 0.
		/// </summary>
		unknown = 0,
		V12 = 1,
		V24 = 2
	}

	/// <summary>
	/// Kinds of sensors of devices
	/// Енумератор видов живсенсоров устройств
	/// </summary>
	public enum Kinds
	{
		/// <summary>
		/// The short XmlEnum names, not the member names, are what appear in serialized XML.
		/// Renaming them breaks reading stored data.
		/// </summary>
		[XmlEnum("Int")]
		Internal = 1,
		[XmlEnum("Ext")]
		Extension = 2,
		[XmlEnum("Com")]
		Compound = 3,
		[XmlEnum("Unknown")]
		Unknown = 4,
        /// <summary>
        /// Serialized as "tire", which differs from the member name.
        /// </summary>
        [XmlEnum("tire")]
        ContiPressure = 5
	}

	/// <summary>
	/// Returned information structure from MMC- Manager
	/// Структура информации, возвращаемой менеджером MMC-карт
	/// </summary>
	public enum ReturnType: byte {retError, retNoRecords, retOk};
}

namespace Torlafen.MMCModule
{
	/// <summary>
	/// Codes of errors during reading records from MMC card
	/// </summary>
	/// Код ошибок чтения данных с карт памяти
	public enum ReadErrorCodes
	{
		CantResetDataOnCard = 0,
		MMCFileAlredyExists = 1, 
		CantCreateMMCFile = 2,
		RecordsNotFound = 3,
		ReadError = 4,
		StructOfRemovableDiskFail = 5,
		CantCheckRemovableDisk = 6,
		CantOpenRemovableDisk = 7,
		RemovableDiskNotFound = 8,
		DiskIsNotRemovable = 9,
		SystemPermisionAccessDenied = 10,
		UknowDevice = 11,
		InternalError = 12,
		DiskIOError = 13,
		UserBreak = 14
	}

	/// <summary>
	/// Kinds of errors during writing MMC card
	/// Коды ошибок передачи данных
	/// </summary>
	public enum SendErrorCodes
	{
		/// <summary>
		/// The values are implicit from 0, so inserting or reordering members shifts every later
		/// code.
		/// </summary>
		TransmisionFail,
		TimeOutError,
		InternalError,
		UserBreak,
		MoveFileError,
		DeleteFileError,
		MMCFileError,
		AcceptError,
		ServerError,
		DataFileError,
		FileExists,
		UknowDevice,
		ConnectionClose
	}
}

namespace Torlafen.Devices
{
    /// <summary>
    /// Coded enum of forms in DdevicesProj project
    /// Енумератор идентификаторов регистрируемых форм проекта DevicesProj
    /// </summary>
    public enum ERegisteredForms : ushort
    {
        /// <summary>
        /// These are fixed identifiers starting at 3501 and must stay stable.
        /// </summary>
        FListDevices = 3501,
        FMMCManager = 3502,
        FMMCCardFormat = 3503,
        FCardMObjects = 3504,
        FMMCStatus = 3505,
        FormEmail = 3506
    }
}

/*
 * Reads, searches and saves extended vehicle records in SQL Server. ReadList and ReadVehicle run
 * the shared VehicleQuery SELECT and map each row with ReadVehicleData. They then attach equipment
 * ids and add-on devices from two relation tables through a dictionary keyed by IdMeasureObject.
 * Instance readers refresh one vehicle's operators, equipment, devices or audit history, and
 * FindCarsByChanges searches audit values. The add and modify methods run stored procedures on one
 * reused command inside a single transaction, clearing parameters between procedures. Methods that
 * take AGS.SqlConn directly release it with AGS.SqlConnMgr.Unlock in finally, and most failures
 * end in a log entry, a message box and null or false.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Text;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using FentaTo.SqlRelatedExtension;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Devices
{

	#region BaseVehicleEx definition: single vehicle objects access

	/// <summary>
	/// Extended vehicle record. It holds the vehicle's own columns, the display names taken from
	/// joined dictionary tables, the equipment ids and the add-on devices. It also carries the
	/// static readers and the transactional add and modify operations.
	/// </summary>
	public class BaseVehicleEx : BaseVehicles
	{
		/// <summary>
		/// Only ReadVehicleData sets this field. AddVehicle and Mod send no archived parameter, so
		/// a change to it is not saved by this class.
		/// </summary>
		[RefAttribute("Pojazd archiwalny")]
        public bool Archived = false;

		/// <summary>
		/// Starts false. ReadVehicleData leaves that false in place for a NULL column, so a vehicle
		/// read from the database never holds null here; null only comes from code that sets it.
		/// The writers send null as DBNull and true or false as a bit.
		/// </summary>
		[RefAttribute("Status pojazdu", "Status pojazdu. Aktywny/nieaktywny")]
		public bool? VehicleStatus = false;

		/// <summary>
		/// A null status counts as inactive, the same as false. Only a true value gives "aktywny".
		/// </summary>
		public string VehicleStatusName
		{ get { return (!VehicleStatus.HasValue || VehicleStatus.Value == false ? "nieaktywny" : "aktywny"); } } 


		/// <summary>
		/// Trimmed on read and sent back as an NChar parameter as it stands, with no trimming or
		/// null conversion.
		/// </summary>
		[RefAttribute("Status pojazdu (opis)")]
		public string VehicleStatusDesc;


		[RefAttribute("Numer boczny pojazdu")]
		public string SideNo;
		/// <summary>
		/// The nullable ids from here on are sent as DBNull when null and as the number otherwise.
		/// The matching display name, such as NameCarOwner, is filled only by the join in
		/// VehicleQuery and is never written.
		/// </summary>
		[RefAttribute("Właściciel", null, typeof(DictVehicleOwnerObj))]
		public int? IdCarOwner;
		[RefAttribute("Grupa pojazdu", null, typeof(DictVehicleGroupObj))]
		public int? IdVehicleGroup;
		[RefAttribute("Typ pojazdu", null, typeof(VehicleTypeObj))]
		public int? IdVehicleType;
		[RefAttribute("Podtyp pojazdu", null, typeof(DictVehicleSubTypeObj))]
		public int? IdVehicleSubType;
		[RefAttribute("Rodzaj podtypu pojazdu", null, typeof(DictVehicleSubSubTypeObj))]
		public int? IdVehicleSubSubType;
		[RefAttribute("Nadwozie", null, typeof(DictCarBodyObj))]
		public int? IdCarBody;
		/// <summary>
		/// The field, the column and the procedure parameter all use the spelling FirsRegistryDate,
		/// and ReadVehicleData and the writers find it by that exact text.
		/// </summary>
		[RefAttribute("Data pierwszej rejestracji")]
		public DateTime? FirsRegistryDate;
		[RefAttribute("Moc silnika")]
		public int? EnginePower;
		[RefAttribute("Dopuszczalna masa całkowita")]
		public int? DMC;
		[RefAttribute("Ładowność")]
		public int? Capacity;
		[RefAttribute("Rodzaj napędu", null, typeof(DictDriveTypeObj), "słownik np:4x4")]
		public int? IdDriveType;
		[RefAttribute("Pojemność baku 1")]
		public int? Fuel1Capacity;
		[RefAttribute("Nazwa baku 1")]
		public string Fuel1Name;
		[RefAttribute("Pojemność baku 2")]
		public int? Fuel2Capacity;
		[RefAttribute("Nazwa baku 2")]
		public string Fuel2Name;
		[RefAttribute("Data zakupu pojazdu")]
		public DateTime? BuyDate;
		[RefAttribute("Data sprzedaży pojazdu")]
		public DateTime? SellDate;
		[RefAttribute("Numer umowy CRU")]
		public string CRUNumber;
		[RefAttribute("Data zakończenia gwarancji")]
		public DateTime? WarrantyDate;
		[RefAttribute("Limit kilometrów na gwarancji")]
		public int? WarrantyDistance;
		[RefAttribute("Ilość miejsc")]
		public int? SeatsNo;
		[RefAttribute("Numer SAT")]
		public string SATNumber;
		[RefAttribute("Numer kontrolingowy")]
		public string ControlingNumber;
		[RefAttribute("Konto MPK", null, typeof(DictMPKObj))]
		public int? IdMPK;
		/// <summary>
		/// ReadList and ReadVehicle append to the initial empty list through LoadEquipment, while
		/// ReadCarEquipment swaps in a new list. Add and Mod insert one relation row per entry, so
		/// a repeated id is inserted twice.
		/// </summary>
		[RefAttribute("Wyposażenie pojazdu", null, typeof(VehicleEquipmentObj), "słownik z checkboxami np: koło zapasowe")]
		public List<int> CarEquipment = new List<int>();
		[RefAttribute("Przewóz własny")]
		public bool? OwnTransport = false;
		[RefAttribute("Przewóz własny numer pozwolenia")]
		public string OwnTransportNumber;
		[RefAttribute("Pojazd uprzywilejowany")]
		public bool? PrivilegedCar = false;
		[RefAttribute("Pojazd kluczykowy")]
		public bool? KeyCar = false;
		/// <summary>
		/// Read as stored, including 0. The writers send only values above 0, so 0 or a negative
		/// value is saved as NULL. Example: a 0 read back from the database is written as NULL by
		/// Mod.
		/// </summary>
		[RefAttribute("Zmiana typu podatku", typeof(EVATType), "Lista dot. zmiany typów podatku vat")]
		public int? IdVATType;
		[RefAttribute("VAT stan licznika początek")]
		public int? VATFromOdometer;
		[RefAttribute("VAT stan licznika koniec")]
		public int? VATToOdometer;
		[RefAttribute("Norma EURO", null, typeof(DictEuroNormObj), "słownik (euro1, euro2, tier2 itd..)")]
		public int? IdEuroNorm;
		[RefAttribute("Pojazd służbowy na użytek prywatny")]
		public bool? PrivateUse = false;
		[RefAttribute("Pojazd wynajmowany od", null, typeof(DictRentFromObj))]
		public int? IdRentFrom;
		[RefAttribute("Pojazd wynajmowany do", null, typeof(DictRentToObj))]
		public int? IdRentTo;
		[RefAttribute("Pojazd opomiarowany GPS")]
		public bool? VehicleGPS = false;
		[RefAttribute("Data montażu GPS")]
		public DateTime? GPSInstallationDate;
		[RefAttribute("Sposób pomiaru poziomu paliwa", typeof(EFuelLevelMeasureType), "słownik  (brak, can, pływak, sonda)")]
		public int? IdFuelLevelMeasureType;
		[RefAttribute("Sposób pomiaru zużycia paliwa", typeof(EFuelUsageMeasureType), "słownik  (brak, poziom paliwa can, poziom paliwa sonda, zużycie paliwa CAN)")]
		public int? IdFuelUsageMeasureType;
		[RefAttribute("Sposób rozliczania dystansu", typeof(EDistanceMeasureType), "słownik (licznik GPS, licznik CAN)")]
		public int? IdDistanceMeasureType;
		[RefAttribute("Numer UDT")]
		public string UDTNumber;
		[RefAttribute("Rodzaj karty drogowej", typeof(ERoadCardType), "słownik (1 dniowa, 7 dniowa, miesięczna, inna..)")]
		public int? IdRoadCardType;
		[RefAttribute("Number karty przedsiębiorstwa")]
		public string BusinessCardNumber;
		[RefAttribute("Konto FK", null, typeof(DictFKAccountObj))]
		public int? IdFKAccount;
		[RefAttribute("Ochrona środowiska", null, typeof(DictEnvironmentalProtectionObj))]
		public int? IdEnvironmentalProtection;
		[RefAttribute("Obszar pojazdu", null, typeof(AreaObj))]
		public int? IdArea;
		/// <summary>
		/// Each entry carries a device dictionary id, a value and an optional aggregate id.
		/// LoadAdditionalDevices appends entries and ReadAditionalDevices replaces the whole list.
		/// AddToNewCardFile and Mod write one procedure call per entry.
		/// </summary>
		[RefAttribute("Urządzenia dodatkowe", "HDS, zwyżka, podnośnik koszowy	- słownik -,	możliwość dodania kilku urządzeń dodatkowych")]
		public List<AdDevices> AditionalDevices = new List<AdDevices>();
		/// <summary>
		/// Float column, read and written as double. Null is sent as DBNull.
		/// </summary>
		[RefAttribute("Błąd pomiaru paliwa")]
		public double? FuelPrecision;
		/// <summary>
		/// This is the only nullable flag here without a false initializer. A new object therefore
		/// sends DBNull for it, and a NULL column keeps it null after a read.
		/// </summary>
		[RefAttribute("Pojazd posiada tachograf")]
		public bool? HaveTacho;
		[RefAttribute("viaTOLL")]
		public bool? ViaTOLL = false;
		[RefAttribute("Aktywacja pojazdu w usłudze SentGeo")]
		public bool? SentGeoActive = false;
		[RefAttribute("Data rozpoczęcia umowy leasingowej")]
		public DateTime? DateLeasingStart;
		[RefAttribute("Okres umowy leasingowej")]
		public int? LeasingPeriod;
		[RefAttribute("Limit kilometrów w umowie leasingowej")]
		public int? LeasingDistanceLimit;
		[RefAttribute("Opłaty za przekroczenie limitu za 1km")]
		public int? LeasingPaymentPer1km;
		[RefAttribute("Dopłaty za 1 km ")]
		public int? LeasingBackPaymentPer1km;
		[RefAttribute("Numer biznesowy")]
		public string BusinessNumber;
		[RefAttribute("PIN urządzenia")]
		public string DevicePin;
		[RefAttribute("Informacja o rejestracji SentGeo")]
		public Boolean? RegisterSentGeo = false;
		[RefAttribute("Informacja o rejestracji eToll")]
		public Boolean? RegisterEToll = false;
		[RefAttribute("Wysyłanie danych do eToll")]
		public Boolean? SendToEToll = false;
		[RefAttribute("Silnik przebudowany do zasilania gazem ziemnym")]
		public Boolean? EngineRebuilt = false;

		/// <summary>
		/// The Name fields below, EnvironmentalProtection, FKAccount, DeviceSerialNr and
		/// RegistrationCountry are display text from the joins in VehicleQuery. No writer sends
		/// them, so editing one changes nothing in the database; the matching id field is what gets
		/// saved.
		/// </summary>
		public string NameMark;
		public string NameModel;
		public string NameOrgUnit;
		public string NameCarOwner;
		public string NameVehicleGroup;
		public string NameVehicleType;
		public string NameSubType;
		public string NameSubSubType;
		public string NameCarBody;
		public string NameDriveType;
		public string NameMPK;
		public string NameEuroNorm;
		public string NameRentFrom;
		public string NameRentTo;
		/// <summary>
		/// Serial number from the VehicleDevice row joined on the same IdMeasureObject. It stays
		/// null when the vehicle has no device row.
		/// </summary>
		public string DeviceSerialNr;
		public string EnvironmentalProtection;
		public string FKAccount;
		[RefAttribute("ID kraju rejestracji")]
		public int? IdCountry;
		public string RegistrationCountry;

		/// <summary>
		/// Defaults to an empty string. A vehicle with no operators keeps "" instead of null,
		/// because a NULL driversList column leaves this field untouched.
		/// </summary>
		public string DriversList = "";
		/// <summary>
		/// Shared SELECT for the list and single-vehicle reads. ReadVehicle appends its WHERE
		/// clause to the end, so the text must keep ending after the last join. The driversList
		/// subquery builds ", A B, C D" with FOR XML PATH. STUFF(...,1,1,'') removes only the first
		/// comma, which leaves " A B, C D"; ReadVehicleData trims that leading space.
		/// </summary>
		const string VehicleQuery =
				@"SELECT mo.name, mo.idOwner, mo.archived, v.idMeasureObject, v.globalID, v.idMark, v.idModel, v.prodYear, v.registrationCard, v.registrationNr, v.info, v.idFuel, v.fuelTank, 
					v.fuelCalc, v.refuelCalcID, v.combustion, v.vin, v.engineNr, v.fuelCard, v.warrantyCard, v.maxSpeed, v.idleEngSpeed, v.maxEngSpeed, v.idUser, 
					v.eppStart, v.eppStop, v.engCapacity, v.insuranceNr, v.VehicleStatus, v.VehicleStatusDesc, v.SideNo, v.IdCarOwner, v.IdVehicleGroup, v.IdVehicleType, v.IdVehicleSubType, v.IdVehicleSubSubType,v.IdCarBody, 
					v.FirsRegistryDate, v.EnginePower, v.DMC, v.Capacity, v.IdDriveType, v.Fuel1Capacity, v.Fuel1Name, v.Fuel2Capacity, v.Fuel2Name, 
					v.BuyDate, v.SellDate, v.CRUNumber, v.WarrantyDate, v.WarrantyDistance, v.SeatsNo, v.SATNumber, v.ControlingNumber, v.IdMPK, 
					v.OwnTransport, v.OwnTransportNumber, v.PrivilegedCar, v.KeyCar, v.IdEuroNorm, v.PrivateUse, v.IdRentFrom, v.IdRentTo, v.VehicleGPS, v.GPSInstallationDate, v.IdFuelMeasureType, v.IdFuelUsageMeasureType, 
					v.IdDistanceMeasureType, v.UDTNumber, v.IdRoadCardType, v.BusinessCardNumber, v.IdFKAccount, v.IdEnvironmentalProtection,
					v.IdVATType, v.VATFromOdometer, v.VATToOdometer, v.IdArea, v.ViaTOLL, v.FuelPrecision, v.HaveTacho, v.SentGeoActive, 
					v.LeasingDateStart, v.LeasingPeriod, v.LeasingDistanceLimit, v.LeasingPaymentPer1km, v.LeasingBackPaymentPer1km,
					v.BusinessNumber, v.DevicePin, v.RegisterSentGeo, v.RegisterEToll, v.SendToEToll, c.idCountry, c.name as Country, v.EngineRebuilt,

					tm.name as mark, vm.name as model, o.name as orgUnit, dvo.name as carOwner, dvg.name as vehicleGroup, 
					vt.name as vehicleType, dvst.name as subType, dvsst.name as subsubType, dcb.name as carBody, ddt.name as driveType, dmpk.name as mpk,
					den.name as euroNorm,  drf.name as rentFrom,  drt.name as rentTo, vd.serialNR as deviceSerialNr,
					ep.name as enviProtection, fk.name as fkAccount,

					(SELECT STUFF((
          SELECT ', ' +RTRIM(d.name) +' '+ RTRIM(d.lastName)
          FROM MOVehicles a 
          JOIN VehicleOperators b ON a.idMeasureObject = b.idVehicle 
          JOIN Workers c ON b.idUser = c.idUser
          JOIN Persons d ON c.idUser = d.idUser
          WHERE a.idMeasureObject = v.idMeasureObject order by d.lastName
          FOR XML PATH('')
          ) 
          ,1,1,'') AS driversNames) as driversList

     FROM MOVehicles v
     JOIN MeasureObjects mo ON v.idMeasureObject = mo.idMeasureObject
     LEFT JOIN TradeMark tm ON v.idMark = tm.idMark 
     LEFT JOIN VehicleModels vm ON v.idModel = vm.idModel 
     LEFT JOIN Owners o ON mo.idOwner = o.idOwner
     LEFT JOIN DictVehicleOwner dvo ON v.IdCarOwner = dvo.id
     LEFT JOIN DictVehicleGroup dvg ON v.IdVehicleGroup = dvg.id 
     LEFT JOIN VehicleTypes vt ON v.IdVehicleType = vt.IdVehicleType 
     LEFT JOIN DictVehicleSubType dvst ON v.IdVehicleSubType = dvst.id 
     LEFT JOIN DictVehicleSubSubType dvsst ON v.IdVehicleSubSubType = dvsst.id 
     LEFT JOIN DictCarBody dcb ON v.IdCarBody = dcb.id 
     LEFT JOIN DictDriveType ddt ON v.IdDriveType = ddt.id 
     LEFT JOIN DictMPK dmpk ON v.IdMPK = dmpk.id
     LEFT JOIN DictEuroNorm den ON v.IdEuroNorm = den.id 
     LEFT JOIN DictRentFrom drf ON v.IdRentFrom = drf.id 
     LEFT JOIN DictRentTo drt ON v.IdRentTo = drt.id 
     LEFT JOIN VehicleDevice vd ON v.idMeasureObject = vd.idMeasureObject 
     LEFT JOIN DictEnvironmentalProtection ep ON ep.id = v.IdEnvironmentalProtection 
     LEFT JOIN DictFKAccount fk ON fk.id = v.IdFKAccount 
     LEFT JOIN Countries c ON c.idCountry = v.idCountry 
     ";

		/// <summary>
		/// True for a vehicle whose fuel (MOVehicles.idFuel) is electric energy, the value the fuel
		/// reports (RSLT_PO, RZZP_PO) tell electric vehicles by; a vehicle without a fuel is not one.
		/// </summary>
		public static bool IsVehicleAnElectricOne(BaseVehicleEx vehicle)
		{
			// IdFuel exposes IsNull and Value, so the null check must come first, and the
			// short-circuit && keeps Value from being read for a vehicle without a fuel. The enum
			// value is cast to short to match the field. A null vehicle argument throws
			// NullReferenceException.
			return !vehicle.IdFuel.IsNull && vehicle.IdFuel.Value == (short)EFuelType.ELECTRIC_ENERGY;
		}

		/// <summary>
		/// Reads every vehicle the current user may see, then fills in equipment and add-on devices
		/// for those vehicles. On a SqlException it logs, shows a message and returns null instead
		/// of a partial list.
		/// </summary>
		public static List<BaseVehicleEx> ReadList()
		{
			// Starts empty. When no row is visible to the user, this empty list is returned, not
			// null.
			List<BaseVehicleEx> retList = new List<BaseVehicleEx>();
			// Declared before the try so the finally block can see it.
			SqlConnection conn = null;

			try
			{
				// AGS.SqlConn is taken inside the try. The finally block therefore always unlocks
				// it, even when a later step throws.
				conn = AGS.SqlConn;
				SqlCommand cmd = conn.CreateCommand();
				// There is no WHERE clause. Every vehicle row is fetched and the access filter is
				// applied in memory, so more rows may be read than the list finally holds.
				cmd.CommandText = VehicleQuery;

				// VehicleQuery has no ORDER BY, so the list keeps whatever order the server
				// returns.
				using (var dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						// A cast mismatch inside ReadVehicleData throws InvalidCastException,
						// which the SqlException handler below does not catch. The finally still
						// unlocks the connection.
						var veh = ReadVehicleData(dr);
						// The owner-access filter runs before the relations load. Equipment and
						// devices are then attached only to vehicles the user can see.
						if (AGS.Glob.User.HasAccestToOwner(veh.IdOwner))
							retList.Add(veh);
					}
				}

				// ToDictionary needs unique ids. If the same IdMeasureObject came back in two
				// rows, it would throw ArgumentException, which the SqlException handler does not
				// catch.
				var vehiclesById = retList.ToDictionary(x => x.IdMeasureObject.Value);
				// Both loaders read their whole relation table on the same connection. The vehicle
				// reader must already be disposed by this point, as the using block above ensures.
				LoadEquipment(conn, vehiclesById);
				// Equipment is loaded first. The two loaders fill different lists, so swapping
				// their order changes nothing.
				LoadAdditionalDevices(conn, vehiclesById);
			}
			catch (SqlException ex)
			{
				// The message box blocks until it is closed, and the connection is unlocked only
				// after that, when the finally runs.
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				// Unlock runs on every path, including the early return null. conn may still be
				// null if taking the connection failed.
				AGS.SqlConnMgr.Unlock(conn);
			}

			// Reached only when no SqlException was caught.
			return retList;
		}

		/// <summary>
		/// Reads one vehicle by IdMeasureObject. It returns null when no row matches (after a
		/// logged warning) or on a SqlException.
		/// </summary>
		public static BaseVehicleEx ReadVehicle(int id)
		{
			// Kept outside the try so the finally unlocks whatever connection was obtained.
			SqlConnection conn = null;

			try
			{
				// Reusing the shared SELECT makes the single read map exactly the same columns as
				// ReadList.
				string query = VehicleQuery;
				// A leading space keeps the WHERE clause apart from the last join in VehicleQuery.
				query += " WHERE v.idMeasureObject = @idMeasureObject";

				conn = AGS.SqlConn;
				SqlCommand cmd = conn.CreateCommand();
				cmd.CommandText = query;
				// The id is bound as a typed Int parameter and is not concatenated into the query
				// text.
				cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = id;

				// Declared outside the using block so the vehicle outlives the reader. The reader
				// must be closed before the loaders run on the same connection.
				BaseVehicleEx veh;
				using (var dr = cmd.ExecuteReader())
				{
					// Only the first row is used. Any further rows for the same id are ignored.
					if (dr.Read())
						veh = ReadVehicleData(dr);
					else
					{
                        // A missing id is only logged as a warning. No message box is shown, and
                        // the finally still unlocks.
                        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Warning, string.Format("Pojazd o Id={0} nie został znaleziony", id));
						return null;
					}
				}

				// A one-entry dictionary lets the single read reuse the same bulk loaders as
				// ReadList.
				var vehiclesById = new Dictionary<int, BaseVehicleEx> { { id, veh } };
				// Both loaders scan their whole relation table and keep only the rows for this one
				// id.
				LoadEquipment(conn, vehiclesById);
				LoadAdditionalDevices(conn, vehiclesById);
				// Returned inside the try, so the finally unlocks the connection before the caller
				// gets the vehicle.
				return veh;
			}
			catch (SqlException ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				// Unlock receives null if AGS.SqlConn threw before conn was assigned.
				AGS.SqlConnMgr.Unlock(conn);
			}
		}


		/// <summary>
		/// Maps one reader row to a new object. A DBNull column leaves the field at its default
		/// value. The casts must match the column types: tinyint maps to byte, smallint to short,
		/// float to double and bit to bool. A mismatch throws InvalidCastException.
		/// </summary>
		static BaseVehicleEx ReadVehicleData(SqlDataReader dr)
		{
			// Field initializers run first. A NULL column therefore keeps false for the flags that
			// start false, an empty DriversList and empty relation lists.
			var dv = new BaseVehicleEx();

			// name and a few other columns use a (string) cast, which needs a character column,
			// while most strings go through ToString(). Both paths trim the trailing padding of
			// NChar columns.
			if (dr["name"] != DBNull.Value) dv.UniqName = ((string)dr["name"]).Trim();
			// IdOwner is the value ReadList checks with HasAccestToOwner.
			if (dr["idOwner"] != DBNull.Value) dv.IdOwner = (int)dr["idOwner"];
			// archived is read as a byte. Any value above 0 means archived, and NULL means not
			// archived.
			if (dr["archived"] != DBNull.Value) dv.Archived = ((byte)dr["archived"] > 0);
			else dv.Archived = false;

			// IdMeasureObject is the key both relation loaders match their rows on.
			if (dr["idMeasureObject"] != DBNull.Value) dv.IdMeasureObject = (int)dr["idMeasureObject"];
			if (dr["globalID"] != DBNull.Value) dv.GlobalID = dr["globalID"].ToString().Trim();
			if (dr["idMark"] != DBNull.Value) dv.IdMark = (int)dr["idMark"];
			if (dr["idModel"] != DBNull.Value) dv.IdModel = (int)dr["idModel"];
			// prodYear must be a smallint column for the (short) cast.
			if (dr["prodYear"] != DBNull.Value) dv.ProdYear = (short)dr["prodYear"];
			if (dr["RegistrationCard"] != DBNull.Value) dv.RegistrationCard = dr["RegistrationCard"].ToString().Trim();
			if (dr["RegistrationNr"] != DBNull.Value) dv.RegistrationNr = dr["RegistrationNr"].ToString().Trim();
			if (dr["Info"] != DBNull.Value) dv.Info = dr["Info"].ToString().Trim();
			// IdFuel must be smallint. IsVehicleAnElectricOne compares it with the electric fuel
			// value.
			if (dr["IdFuel"] != DBNull.Value) dv.IdFuel = (short)dr["IdFuel"];

			// FuelTank, FuelCalc and RefuelCalcID must be tinyint columns for the byte casts.
			if (dr["FuelTank"] != DBNull.Value) dv.FuelTank = (byte)dr["FuelTank"];
			if (dr["FuelCalc"] != DBNull.Value) dv.FuelCalc = (byte)dr["FuelCalc"];
			if (dr["RefuelCalcID"] != DBNull.Value) dv.RefuelCalcID = (byte)dr["RefuelCalcID"];
			if (dr["IdUser"] != DBNull.Value) dv.IdUser = (int)dr["IdUser"];


			// Combustion is a float column, hence the double cast.
			if (dr["Combustion"] != DBNull.Value) dv.Combustion = (double)dr["Combustion"];
			if (dr["Vin"] != DBNull.Value) dv.Vin = dr["Vin"].ToString().Trim();
			if (dr["EngineNr"] != DBNull.Value) dv.EngineNr = dr["EngineNr"].ToString().Trim();
			if (dr["FuelCard"] != DBNull.Value) dv.FuelCard = dr["FuelCard"].ToString().Trim();
			if (dr["WarrantyCard"] != DBNull.Value) dv.WarrantyCard = dr["WarrantyCard"].ToString().Trim();
			if (dr["MaxSpeed"] != DBNull.Value) dv.MaxSpeed = (short)dr["MaxSpeed"];
			if (dr["IdleEngSpeed"] != DBNull.Value) dv.IdleEngSpeed = (int)dr["IdleEngSpeed"];
			if (dr["MaxEngSpeed"] != DBNull.Value) dv.MaxEngSpeed = (int)dr["MaxEngSpeed"];


			if (dr["EppStart"] != DBNull.Value) dv.EppStart = (DateTime)dr["EppStart"];
			if (dr["EppStop"] != DBNull.Value) dv.EppStop = (DateTime)dr["EppStop"];
			// The engCapacity column fills EngineCapacity, and the writers send it back as
			// @engCapacity.
			if (dr["engCapacity"] != DBNull.Value) dv.EngineCapacity = (int)dr["engCapacity"];
			if (dr["InsuranceNr"] != DBNull.Value) dv.InsuranceNr = dr["InsuranceNr"].ToString().Trim();

			// Bit columns are cast to bool. For a NULL VehicleStatus the field keeps its initial
			// false.
			if (dr["VehicleStatus"] != DBNull.Value) dv.VehicleStatus = (bool)dr["VehicleStatus"];
			if (dr["VehicleStatusDesc"] != DBNull.Value) dv.VehicleStatusDesc = dr["VehicleStatusDesc"].ToString().Trim();

			if (dr["SideNo"] != DBNull.Value) dv.SideNo = dr["SideNo"].ToString().Trim();
			// For the nullable int ids, NULL leaves the field null and any number is stored as is.
			if (dr["IdCarOwner"] != DBNull.Value) dv.IdCarOwner = (int)dr["IdCarOwner"];
			if (dr["IdVehicleGroup"] != DBNull.Value) dv.IdVehicleGroup = (int)dr["IdVehicleGroup"];
			if (dr["IdVehicleType"] != DBNull.Value) dv.IdVehicleType = (int)dr["IdVehicleType"];
			if (dr["IdVehicleSubType"] != DBNull.Value) dv.IdVehicleSubType = (int)dr["IdVehicleSubType"];
			if (dr["IdVehicleSubSubType"] != DBNull.Value) dv.IdVehicleSubSubType = (int)dr["IdVehicleSubSubType"];
			if (dr["IdCarBody"] != DBNull.Value) dv.IdCarBody = (int)dr["IdCarBody"];
			if (dr["FirsRegistryDate"] != DBNull.Value) dv.FirsRegistryDate = (DateTime)dr["FirsRegistryDate"];
			if (dr["EnginePower"] != DBNull.Value) dv.EnginePower = (int)dr["EnginePower"];
			if (dr["DMC"] != DBNull.Value) dv.DMC = (int)dr["DMC"];
			if (dr["Capacity"] != DBNull.Value) dv.Capacity = (int)dr["Capacity"];
			if (dr["IdDriveType"] != DBNull.Value) dv.IdDriveType = (int)dr["IdDriveType"];
			if (dr["Fuel1Capacity"] != DBNull.Value) dv.Fuel1Capacity = (int)dr["Fuel1Capacity"];
			if (dr["Fuel1Name"] != DBNull.Value) dv.Fuel1Name = dr["Fuel1Name"].ToString().Trim();
			if (dr["Fuel2Capacity"] != DBNull.Value) dv.Fuel2Capacity = (int)dr["Fuel2Capacity"];
			if (dr["Fuel2Name"] != DBNull.Value) dv.Fuel2Name = dr["Fuel2Name"].ToString().Trim();
			if (dr["BuyDate"] != DBNull.Value) dv.BuyDate = (DateTime)dr["BuyDate"];
			if (dr["SellDate"] != DBNull.Value) dv.SellDate = (DateTime)dr["SellDate"];
			if (dr["CRUNumber"] != DBNull.Value) dv.CRUNumber = dr["CRUNumber"].ToString().Trim();
			if (dr["WarrantyDate"] != DBNull.Value) dv.WarrantyDate = (DateTime)dr["WarrantyDate"];
			if (dr["WarrantyDistance"] != DBNull.Value) dv.WarrantyDistance = (int)dr["WarrantyDistance"];
			if (dr["SeatsNo"] != DBNull.Value) dv.SeatsNo = (int)dr["SeatsNo"];
			if (dr["SATNumber"] != DBNull.Value) dv.SATNumber = dr["SATNumber"].ToString().Trim();
			if (dr["ControlingNumber"] != DBNull.Value) dv.ControlingNumber = dr["ControlingNumber"].ToString().Trim();
			if (dr["IdMPK"] != DBNull.Value) dv.IdMPK = (int)dr["IdMPK"];

			// The bool flags with a false initializer stay false for a NULL column, so a read
			// never gives null for them.
			if (dr["OwnTransport"] != DBNull.Value) dv.OwnTransport = (bool)dr["OwnTransport"];
			if (dr["OwnTransportNumber"] != DBNull.Value) dv.OwnTransportNumber = dr["OwnTransportNumber"].ToString().Trim();
			if (dr["PrivilegedCar"] != DBNull.Value) dv.PrivilegedCar = (bool)dr["PrivilegedCar"];
			if (dr["KeyCar"] != DBNull.Value) dv.KeyCar = (bool)dr["KeyCar"];
			if (dr["IdEuroNorm"] != DBNull.Value) dv.IdEuroNorm = (int)dr["IdEuroNorm"];
			if (dr["PrivateUse"] != DBNull.Value) dv.PrivateUse = (bool)dr["PrivateUse"];
			if (dr["IdRentFrom"] != DBNull.Value) dv.IdRentFrom = (int)dr["IdRentFrom"];
			if (dr["IdRentTo"] != DBNull.Value) dv.IdRentTo = (int)dr["IdRentTo"];
			if (dr["VehicleGPS"] != DBNull.Value) dv.VehicleGPS = (bool)dr["VehicleGPS"];
			if (dr["GPSInstallationDate"] != DBNull.Value) dv.GPSInstallationDate = (DateTime)dr["GPSInstallationDate"];

			// The column is named IdFuelMeasureType but fills IdFuelLevelMeasureType. The write
			// side uses the same @IdFuelMeasureType name.
			if (dr["IdFuelMeasureType"] != DBNull.Value) dv.IdFuelLevelMeasureType = (int)dr["IdFuelMeasureType"];
			if (dr["IdFuelUsageMeasureType"] != DBNull.Value) dv.IdFuelUsageMeasureType = (int)dr["IdFuelUsageMeasureType"];
			if (dr["IdDistanceMeasureType"] != DBNull.Value) dv.IdDistanceMeasureType = (int)dr["IdDistanceMeasureType"];
			if (dr["UDTNumber"] != DBNull.Value) dv.UDTNumber = dr["UDTNumber"].ToString().Trim();

			if (dr["IdRoadCardType"] != DBNull.Value) dv.IdRoadCardType = (int)dr["IdRoadCardType"];
			if (dr["BusinessCardNumber"] != DBNull.Value) dv.BusinessCardNumber = dr["BusinessCardNumber"].ToString().Trim();

			if (dr["IdFKAccount"] != DBNull.Value) dv.IdFKAccount = (int)dr["IdFKAccount"];
			if (dr["IdEnvironmentalProtection"] != DBNull.Value) dv.IdEnvironmentalProtection = (int)dr["IdEnvironmentalProtection"];
			// Read without any range check. A stored 0 is kept here, even though the writers would
			// save it as NULL.
			if (dr["IdVATType"] != DBNull.Value) dv.IdVATType = (int)dr["IdVATType"];
			if (dr["VATFromOdometer"] != DBNull.Value) dv.VATFromOdometer = (int)dr["VATFromOdometer"];
			if (dr["VATToOdometer"] != DBNull.Value) dv.VATToOdometer = (int)dr["VATToOdometer"];
			if (dr["IdArea"] != DBNull.Value) dv.IdArea = (int)dr["IdArea"];
			if (dr["ViaTOLL"] != DBNull.Value) dv.ViaTOLL = (bool)dr["ViaTOLL"];
			if (dr["FuelPrecision"] != DBNull.Value) dv.FuelPrecision = (double)dr["FuelPrecision"];
			// HaveTacho has no initializer, so it stays null when the column is NULL.
			if (dr["HaveTacho"] != DBNull.Value) dv.HaveTacho = (bool)dr["HaveTacho"];
			if (dr["SentGeoActive"] != DBNull.Value) dv.SentGeoActive = (bool)dr["SentGeoActive"];

			// Trim removes the leading space left after STUFF drops the first comma of the
			// operator list.
			if (dr["driversList"] != DBNull.Value) dv.DriversList = dr["driversList"].ToString().Trim();

			// The LeasingDateStart column fills DateLeasingStart.
			if (dr["LeasingDateStart"] != DBNull.Value) dv.DateLeasingStart = (DateTime)dr["LeasingDateStart"];
			if (dr["LeasingPeriod"] != DBNull.Value) dv.LeasingPeriod = (int)dr["LeasingPeriod"];
			if (dr["LeasingDistanceLimit"] != DBNull.Value) dv.LeasingDistanceLimit = (int)dr["LeasingDistanceLimit"];
			if (dr["LeasingPaymentPer1km"] != DBNull.Value) dv.LeasingPaymentPer1km = (int)dr["LeasingPaymentPer1km"];
			if (dr["LeasingBackPaymentPer1km"] != DBNull.Value) dv.LeasingBackPaymentPer1km = (int)dr["LeasingBackPaymentPer1km"];
			if (dr["BusinessNumber"] != DBNull.Value) dv.BusinessNumber = dr["BusinessNumber"].ToString().Trim();
			if (dr["DevicePin"] != DBNull.Value) dv.DevicePin = dr["DevicePin"].ToString().Trim();
			if (dr["RegisterSentGeo"] != DBNull.Value) dv.RegisterSentGeo = (bool)dr["RegisterSentGeo"];
			if (dr["RegisterEToll"] != DBNull.Value) dv.RegisterEToll = (bool)dr["RegisterEToll"];
			if (dr["SendToEToll"] != DBNull.Value) dv.SendToEToll = (bool)dr["SendToEToll"];
			if (dr["EngineRebuilt"] != DBNull.Value) dv.EngineRebuilt = (bool)dr["EngineRebuilt"];
			// These display names come from the left joins. A missing dictionary row gives NULL
			// and leaves the name null, even when the id field is set.
			if (dr["mark"] != DBNull.Value) dv.NameMark = dr["mark"].ToString().Trim();
			if (dr["model"] != DBNull.Value) dv.NameModel = dr["model"].ToString().Trim();
			if (dr["orgUnit"] != DBNull.Value) dv.NameOrgUnit = dr["orgUnit"].ToString().Trim();
			if (dr["carOwner"] != DBNull.Value) dv.NameCarOwner = dr["carOwner"].ToString().Trim();
			if (dr["vehicleGroup"] != DBNull.Value) dv.NameVehicleGroup = dr["vehicleGroup"].ToString().Trim();
			if (dr["vehicleType"] != DBNull.Value) dv.NameVehicleType = dr["vehicleType"].ToString().Trim();
			if (dr["subType"] != DBNull.Value) dv.NameSubType = dr["subType"].ToString().Trim();
			if (dr["subsubType"] != DBNull.Value) dv.NameSubSubType = dr["subsubType"].ToString().Trim();
			if (dr["carBody"] != DBNull.Value) dv.NameCarBody = dr["carBody"].ToString().Trim();
			if (dr["driveType"] != DBNull.Value) dv.NameDriveType = dr["driveType"].ToString().Trim();
			if (dr["mpk"] != DBNull.Value) dv.NameMPK = dr["mpk"].ToString().Trim();
			if (dr["euroNorm"] != DBNull.Value) dv.NameEuroNorm = dr["euroNorm"].ToString().Trim();
			if (dr["rentFrom"] != DBNull.Value) dv.NameRentFrom = dr["rentFrom"].ToString().Trim();
			if (dr["rentTo"] != DBNull.Value) dv.NameRentTo = dr["rentTo"].ToString().Trim();
			if (dr["deviceSerialNr"] != DBNull.Value) dv.DeviceSerialNr = dr["deviceSerialNr"].ToString().Trim();
			if (dr["enviProtection"] != DBNull.Value) dv.EnvironmentalProtection = ((string)dr["enviProtection"]).Trim();
			if (dr["fkAccount"] != DBNull.Value) dv.FKAccount = ((string)dr["fkAccount"]).Trim();
			if (dr["idCountry"] != DBNull.Value) dv.IdCountry = (int)dr["idCountry"];
			if (dr["Country"] != DBNull.Value) dv.RegistrationCountry = (string)dr["Country"];
			// The relation lists are still empty at this point. ReadList and ReadVehicle fill them
			// next.
			return dv;
		}

		/// <summary>
		/// Reads the full add-on device relation table and attaches each row to its vehicle in
		/// vehiclesById. A NULL value becomes 0. A NULL aggregate id stays null.
		/// </summary>
		private static void LoadAdditionalDevices(SqlConnection conn, Dictionary<int, BaseVehicleEx> vehiclesById)
		{
			// The command is disposed by the using block. The connection belongs to the caller and
			// stays open.
			using (var cmd = conn.CreateCommand())
			{
				// There is no WHERE clause. The whole table is read and each row is matched
				// against vehiclesById in memory, even for a single vehicle.
				cmd.CommandText=
						@"SELECT rel.idMeasureObject, rel.idDictAditionalDevices, rel.value, rel.IdAggregateValue 
          FROM RelDictAditionalDevicesToVehicles rel ";
				using (var dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						// GetInt32 throws on NULL, so idMeasureObject and idDictAditionalDevices
						// must not be NULL.
						var idMobject = dr.GetInt32(0);

						// Example: value NULL with IdAggregateValue 7 gives Value 0 and
						// IdAggregateValue 7, and both NULL give 0 and null. GetDouble needs a
						// float column.
						AdDevices adDevice = new AdDevices()
						{
							IdAditionalDevices = dr.GetInt32(1),
							Value = !dr.IsDBNull(2) ? dr.GetDouble(2) : 0,
							IdAggregateValue = dr.GetNullableInt32(3)
						};

						// Rows for vehicles outside the dictionary are skipped. This covers
						// vehicles filtered out by owner access, and every vehicle except one in
						// the single read.
						if (vehiclesById.ContainsKey(idMobject))
							vehiclesById[idMobject].AditionalDevices.Add(adDevice);
					}
				}
			}
		}

		/// <summary>
		/// Reads the full equipment relation table and appends each equipment id to the matching
		/// vehicle. Rows for other vehicles are skipped.
		/// </summary>
		private static void LoadEquipment(SqlConnection conn, Dictionary<int, BaseVehicleEx> vehiclesById)
		{
			using (var cmd = conn.CreateCommand())
			{
				// Reads every equipment relation row, with no filter.
				cmd.CommandText = @"SELECT idMeasureObject, idEquipment FROM RelFMEquipmentToVehicles";
				using (var dr = cmd.ExecuteReader())
				{
					while (dr.Read())
					{
						var idMobject = dr.GetInt32(0);

						// Repeated relation rows append repeated ids, because the list is not
						// deduplicated.
						if (vehiclesById.ContainsKey(idMobject))
							vehiclesById[idMobject].CarEquipment.Add(dr.GetInt32(1));
					}
				}
			}
		}

		#region SPECJALNE metody odczytu danych pojazdu
		/// <summary>
		/// Reloads this vehicle's operators. VehicleOperators receives "name lastName" strings, and
		/// IdWorker receives the user ids in the same row order. It returns false after showing an
		/// error on a SqlException.
		/// </summary>
		public bool ReadOperators()
		{
			SqlStmt sq = null;
			try
			{
				// SqlStmt is built on AGS.SqlConn and released with sq.Close, not with
				// AGS.SqlConnMgr.Unlock as in the static readers.
				sq = new SqlStmt(AGS.SqlConn);
				// The steps follow a fixed order: reset, set the text, declare the parameter,
				// prepare, then set the value by position and execute.
				sq.InitQuery();
				// There is no ORDER BY here, while the driversList subquery sorts by last name.
				// The two may therefore list operators in different orders.
				sq.Query = @"SELECT b.idUser, RTRIM(d.name), RTRIM(d.lastName) 
  FROM MOVehicles a 
  JOIN VehicleOperators b ON a.idMeasureObject = b.idVehicle 
  JOIN Workers c ON b.idUser = c.idUser
  JOIN Persons d ON c.idUser = d.idUser
 WHERE a.idMeasureObject = @idMObject ";
				sq.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				sq.PrepareQuery();

				// Position 0 is @idMObject, the only declared parameter.
				sq.SetValue(0, IdMeasureObject);
				sq.Execute();

				// The list is cleared before reading, so repeated calls do not add duplicates.
				VehicleOperators.Clear();
				List<int> temp = new List<int>();

				while (sq.Read())
				{
					// Example: name "A" and last name "B" give "A B". Both parts are RTRIMmed in
					// SQL, so no padding remains.
					VehicleOperators.Add(string.Format("{0} {1}", sq.GetSqlString(1).ToString(), sq.GetSqlString(2).ToString()));
					// Added in the same iteration, so IdWorker[i] is the user id for
					// VehicleOperators[i].
					temp.Add(sq.GetSqlInt32(0).Value);
				}

				// IdWorkerCnt and IdWorker are set together. Callers test IdWorkerCnt and then
				// index IdWorker, so the two must stay equal in length.
				IdWorkerCnt = temp.Count;
				IdWorker = temp.ToArray();

				sq.Close();
			}
			catch (SqlException ex)
			{
				if (sq != null)
					sq.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				// The finally block still runs after this return.
				return false;
			}
			finally
			{
				if (sq != null)
					sq.Close();
			}
			// Reached only when the query completed. VehicleOperators and IdWorker then hold the
			// new rows.
			return true;
		}

		//  Reads Equipment for car 
		public bool ReadCarEquipment()
		{
			// Reloads only this vehicle's equipment ids, filtered by IdMeasureObject. It returns
			// false after logging and showing an error on a SqlException.
			SqlStmt sq = null;
			try
			{
				sq = new SqlStmt(AGS.SqlConn);
				sq.InitQuery();
				// Unlike LoadEquipment, this query filters on the server, so only this vehicle's
				// rows come back.
				sq.Query = @" SELECT idEquipment 
  FROM RelFMEquipmentToVehicles 
 WHERE idMeasureObject = @idMObject ";
				sq.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				sq.PrepareQuery();

				sq.SetValue(0, IdMeasureObject);
				sq.Execute();

				// A new list replaces the old one. It is not cleared in place, so any earlier
				// reference keeps the old contents.
				CarEquipment = new List<int>();

				// Each row adds one id. With no rows, CarEquipment ends up empty, not null.
				while (sq.Read())
				{
					CarEquipment.Add(sq.GetSqlInt32(0).Value);
				}

				sq.Close();
			}
			catch (SqlException ex)
			{
				if (sq != null)
					sq.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (sq != null)
					sq.Close();
			}
			return true;
		}

		// Reads AditionalDevices for car
		public bool ReadAditionalDevices()
		{
			// Reloads this vehicle's add-on devices into a new list, filtered by IdMeasureObject.
			// It returns false after logging and showing an error on a SqlException.
			SqlStmt sq = null;
			try
			{
				sq = new SqlStmt(AGS.SqlConn);
				sq.InitQuery();
				// The columns are device id, value and aggregate id, read back by positions 0, 1
				// and 2.
				sq.Query = @" SELECT idDictAditionalDevices, value, IdAggregateValue
  FROM RelDictAditionalDevicesToVehicles 
 WHERE idMeasureObject = @idMObject ";
				sq.AddParameter("@idMObject", System.Data.SqlDbType.Int);
				sq.PrepareQuery();

				sq.SetValue(0, IdMeasureObject);
				sq.Execute();

				AditionalDevices = new List<AdDevices>();

				while (sq.Read())
				{
					// A NULL aggregate id becomes 0 here, while LoadAdditionalDevices keeps it
					// null. On save, 0 is sent as the number 0 and null as DBNull.
					AditionalDevices.Add(
							new AdDevices(sq.GetSqlInt32(0).Value, sq.GetSqlDouble(1).Value, sq.IsNull(2) ? 0 : sq.GetSqlInt32(2).Value));
				}

				sq.Close();
			}
			catch (SqlException ex)
			{
				if (sq != null)
					sq.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
						LC.Localizer["Messages.SqlError"],
						MessageBoxButtons.OK,
						MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (sq != null)
					sq.Close();
			}
			return true;
		}

		/// <summary>
		/// Returns this vehicle's change history, newest first. It returns null for a non-positive
		/// id or on a SqlException, and an empty list when there are no entries.
		/// </summary>
		public List<AuditTrail> ReadAuditTrail()
		{
			// Returns before touching the connection, so nothing is locked or unlocked for such an
			// id.
			if (IdMeasureObject <= 0)
				return null;

			// Entries with the same Date come back in no fixed order.
			const string cmd = @" SELECT Id, IdUser, Date, Description, ValueOld, ValueNew, MachineName, WorkerName, UserName, [Platform], [ApplicationAndVersion]
 FROM AuditTrail 
WHERE IdMeasureObject = @idMeasureObject 
ORDER BY Date DESC ";

			List<AuditTrail> retList = new List<AuditTrail>();
			// The reader and connection are declared before the try so the finally can close and
			// release them on every path.
			SqlDataReader dr = null;
			SqlConnection conn = null;
			AuditTrail at;
			try
			{
				conn = AGS.SqlConn;
				SqlCommand command = conn.CreateCommand();
				command.CommandText = cmd;
				// The id is bound as a typed Int parameter.
				command.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = IdMeasureObject;
				dr = command.ExecuteReader();


				while (dr.Read())
				{
					at = new AuditTrail();
					// A NULL IdUser is passed on as null. The entry id is always passed as null.
					int? kuser = dr["IdUser"] == DBNull.Value ? (int?)null : (int?)dr["IdUser"];
					int? id = null;
					// Date is cast without a DBNull check, so the column must never be NULL.
					DateTime date = (DateTime)dr["Date"];
					// Each text column becomes "" for NULL and is trimmed otherwise, so an
					// AuditTrail built here holds no null strings.
					string desc = dr["Description"] == DBNull.Value ? "" : dr["Description"].ToString().Trim();
					string oldValue = dr["ValueOld"] == DBNull.Value ? "" : dr["ValueOld"].ToString().Trim();
					string newValue = dr["ValueNew"] == DBNull.Value ? "" : dr["ValueNew"].ToString().Trim();
					string machineName = dr["MachineName"] == DBNull.Value ? "" : dr["MachineName"].ToString().Trim();
					string workerName = dr["WorkerName"] == DBNull.Value ? "" : dr["WorkerName"].ToString().Trim();
					string username = dr["UserName"] == DBNull.Value ? "" : dr["UserName"].ToString().Trim();
					string platform = dr["Platform"] == DBNull.Value ? "" : dr["Platform"].ToString().Trim();
					string appVer = dr["ApplicationAndVersion"] == DBNull.Value ? "" : dr["ApplicationAndVersion"].ToString().Trim();
					// The arguments are positional: user id, entry id, date, description, old and
					// new value, machine, worker, user name, platform and application version.
					at = new AuditTrail(kuser, id, date, desc, oldValue, newValue, machineName, workerName, username, platform, appVer);

					retList.Add(at);
				}

				// Returned inside the try. The finally closes the reader and unlocks the
				// connection first.
				return retList;
			}
			catch (SqlException ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
				                    LC.Localizer["Messages.SqlError"],
				                    MessageBoxButtons.OK,
				                    MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				if (dr != null)
				{
					// The reader is closed before the connection is unlocked.
					dr.Close();
					dr.Dispose();
				}
				dr = null;
				AGS.SqlConnMgr.Unlock(conn);
			}
		}

		/// <summary>
		/// Returns the distinct vehicle ids whose audit entries contain the text in either the old
		/// or the new value. Text of up to 2 characters returns null, not an empty list. Any
		/// exception is logged and gives null, with no message box.
		/// </summary>
		public List<int> FindCarsByChanges(string text)
		{
			// Example: "ab" returns null and runs no query, while "abc" runs the search.
			if (string.IsNullOrEmpty(text) || text.Length <= 2) return null;
      	StringBuilder cmdText = new StringBuilder();
         cmdText.Append(
@" SELECT DISTINCT(IdMeasureObject) 
 FROM AuditTrail 
WHERE ValueOld like ('%'+@searchtext+'%') OR ValueNew like ('%'+@searchtext+'%') ");

			// An empty list means the search ran and found nothing, which differs from null.
			List<int> retList = new List<int>();
			SqlDataReader dr = null;
			SqlConnection conn = null;
			try
			{
				conn = AGS.SqlConn;
				SqlCommand command = conn.CreateCommand();
				command.CommandText = cmdText.ToString();
				// The text is wrapped in % on the server. Any % or _ typed by the user also act as
				// LIKE wildcards, so "a_c" matches "abc".
				command.Parameters.Add("@searchtext", SqlDbType.NChar).Value = text;
				dr = command.ExecuteReader();


				while (dr.Read())
				{
					// DISTINCT in the query makes each id appear only once.
					retList.Add((int)dr["IdMeasureObject"]);
				}
				return retList;
			}
			catch (Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return null;
			}
			finally
			{
				if (dr != null)
				{
					dr.Close();
					dr.Dispose();
				}
				dr = null;
				AGS.SqlConnMgr.Unlock(conn);
			}
		}

		#endregion

		/// <summary>
		/// Inserts the base record and then the vehicle row on the caller's command and
		/// transaction, and returns the new IdMeasureObject. The command is left with
		/// CommandType.StoredProcedure and cleared parameters from the second call. Callers rely on
		/// this for the procedures they run next.
		/// </summary>
		private int AddVehicle(SqlCommand cmd)
		{
			cmd.CommandType = CommandType.StoredProcedure;
			// addMeasureObject creates the base record and returns its id through the output
			// parameter.
			cmd.CommandText = "addMeasureObject";
			// No size is given, so each NChar parameter takes its size from its value.
			cmd.Parameters.Add("@name", SqlDbType.NChar).Value = UniqName;
			cmd.Parameters.Add("@idMOType", SqlDbType.Int).Value = IdMOType;
			cmd.Parameters.Add("@idOwner", SqlDbType.Int).Value = IdOwner;
			var res_idMobject = cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int);
			res_idMobject.Direction = ParameterDirection.Output;
			// The output parameter only holds the new id after the procedure has run.
			cmd.ExecuteNonQuery();

			// Value is an object. The int cast expects the procedure to fill the output, and a
			// DBNull there throws InvalidCastException.
			int idMobject = (int)res_idMobject.Value;

			// Clearing is required because addVehicleNew takes a different parameter list. The old
			// @name and @idOwner would otherwise be sent too.
			cmd.Parameters.Clear();
			cmd.CommandText = "addVehicleNew";
			// The new id ties the vehicle row to the base record just created.
			cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = idMobject;
			// Base-class fields are passed as they are. The nullable fields of this class further
			// down are turned into DBNull explicitly.
			cmd.Parameters.Add("@globalID", SqlDbType.NChar).Value = GlobalID;
			cmd.Parameters.Add("@idMark", SqlDbType.Int).Value = IdMark;
			cmd.Parameters.Add("@idModel", SqlDbType.Int).Value = IdModel;
			cmd.Parameters.Add("@prodYear", SqlDbType.SmallInt).Value = ProdYear;
			cmd.Parameters.Add("@registrationCard", SqlDbType.NChar).Value = RegistrationCard;
			cmd.Parameters.Add("@registrationNr", SqlDbType.NChar).Value = RegistrationNr;
			// info is passed as a Text parameter, unlike the NChar strings.
			cmd.Parameters.Add("@info", SqlDbType.Text).Value = Info;
			cmd.Parameters.Add("@idFuel", SqlDbType.SmallInt).Value = IdFuel;
			cmd.Parameters.Add("@fuelTank", SqlDbType.TinyInt).Value = FuelTank;
			cmd.Parameters.Add("@fuelCalc", SqlDbType.TinyInt).Value = FuelCalc;
			cmd.Parameters.Add("@refuelCalcID", SqlDbType.TinyInt).Value = RefuelCalcID;
			cmd.Parameters.Add("@combustion", SqlDbType.Float).Value = Combustion;
			cmd.Parameters.Add("@vin", SqlDbType.NChar).Value = Vin;
			cmd.Parameters.Add("@engineNr", SqlDbType.NChar).Value = EngineNr;
			cmd.Parameters.Add("@fuelCard", SqlDbType.NChar).Value = FuelCard;
			cmd.Parameters.Add("@warrantyCard", SqlDbType.NChar).Value = WarrantyCard;
			cmd.Parameters.Add("@maxSpeed", SqlDbType.SmallInt).Value = MaxSpeed;
			cmd.Parameters.Add("@idleEngSpeed", SqlDbType.Int).Value = IdleEngSpeed;
			cmd.Parameters.Add("@maxEngSpeed", SqlDbType.Int).Value = MaxEngSpeed;
			cmd.Parameters.Add("@idUser", SqlDbType.Int).Value = IdUser;
			cmd.Parameters.Add("@eppStart", SqlDbType.DateTime).Value = EppStart;
			cmd.Parameters.Add("@eppStop", SqlDbType.DateTime).Value = EppStop;
			cmd.Parameters.Add("@engCapacity", SqlDbType.Int).Value = EngineCapacity;
			cmd.Parameters.Add("@insuranceNr", SqlDbType.NChar).Value = InsuranceNr;
			// Most nullable fields follow this pattern. The value is boxed as object so both
			// branches of the conditional share one type, and null becomes DBNull.
			cmd.Parameters.Add("@VehicleStatus", SqlDbType.Bit).Value =
					VehicleStatus != null ? (object)VehicleStatus.Value : DBNull.Value;
			cmd.Parameters.Add("@VehicleStatusDesc", SqlDbType.NChar).Value = VehicleStatusDesc;
			cmd.Parameters.Add("@SideNo", SqlDbType.NChar).Value = SideNo;
			cmd.Parameters.Add("@IdCarOwner", SqlDbType.Int).Value =
					IdCarOwner != null ? (object)IdCarOwner.Value : DBNull.Value;
			cmd.Parameters.Add("@IdVehicleGroup", SqlDbType.Int).Value =
					IdVehicleGroup != null ? (object)IdVehicleGroup.Value : DBNull.Value;
			cmd.Parameters.Add("@IdVehicleType", SqlDbType.Int).Value =
					IdVehicleType != null ? (object)IdVehicleType.Value : DBNull.Value;
			cmd.Parameters.Add("@IdVehicleSubType", SqlDbType.Int).Value =
					IdVehicleSubType != null ? (object)IdVehicleSubType.Value : DBNull.Value;
			cmd.Parameters.Add("@IdVehicleSubSubType", SqlDbType.Int).Value =
					IdVehicleSubSubType != null ? (object)IdVehicleSubSubType.Value : DBNull.Value;
			cmd.Parameters.Add("@IdCarBody", SqlDbType.Int).Value = IdCarBody != null ? (object)IdCarBody.Value : DBNull.Value;
			cmd.Parameters.Add("@FirsRegistryDate", SqlDbType.DateTime).Value =
					FirsRegistryDate != null ? (object)FirsRegistryDate.Value : DBNull.Value;
			cmd.Parameters.Add("@EnginePower", SqlDbType.Int).Value =
					EnginePower != null ? (object)EnginePower.Value : DBNull.Value;
			cmd.Parameters.Add("@DMC", SqlDbType.Int).Value = DMC != null ? (object)DMC.Value : DBNull.Value;
			cmd.Parameters.Add("@Capacity", SqlDbType.Int).Value = Capacity != null ? (object)Capacity.Value : DBNull.Value;
			cmd.Parameters.Add("@IdDriveType", SqlDbType.Int).Value =
					IdDriveType != null ? (object)IdDriveType.Value : DBNull.Value;
			cmd.Parameters.Add("@Fuel1Capacity", SqlDbType.Int).Value =
					Fuel1Capacity != null ? (object)Fuel1Capacity.Value : DBNull.Value;
			cmd.Parameters.Add("@Fuel1Name", SqlDbType.NChar).Value = Fuel1Name;
			cmd.Parameters.Add("@Fuel2Capacity", SqlDbType.Int).Value =
					Fuel2Capacity != null ? (object)Fuel2Capacity.Value : DBNull.Value;
			cmd.Parameters.Add("@Fuel2Name", SqlDbType.NChar).Value = Fuel2Name;
			cmd.Parameters.Add("@BuyDate", SqlDbType.DateTime).Value = BuyDate != null ? (object)BuyDate.Value : DBNull.Value;
			cmd.Parameters.Add("@SellDate", SqlDbType.DateTime).Value =
					SellDate != null ? (object)SellDate.Value : DBNull.Value;
			cmd.Parameters.Add("@CRUNumber", SqlDbType.NChar).Value = CRUNumber;
			cmd.Parameters.Add("@WarrantyDate", SqlDbType.DateTime).Value =
					WarrantyDate != null ? (object)WarrantyDate.Value : DBNull.Value;
			cmd.Parameters.Add("@WarrantyDistance", SqlDbType.Int).Value =
					WarrantyDistance != null ? (object)WarrantyDistance.Value : DBNull.Value;
			cmd.Parameters.Add("@SeatsNo", SqlDbType.Int).Value = SeatsNo != null ? (object)SeatsNo.Value : DBNull.Value;
			cmd.Parameters.Add("@SATNumber", SqlDbType.NChar).Value = SATNumber;
			cmd.Parameters.Add("@ControlingNumber", SqlDbType.NChar).Value = ControlingNumber;
			cmd.Parameters.Add("@IdMPK", SqlDbType.Int).Value = IdMPK != null ? (object)IdMPK.Value : DBNull.Value;
			cmd.Parameters.Add("@OwnTransport", SqlDbType.Bit).Value =
					OwnTransport != null ? (object)OwnTransport.Value : DBNull.Value;
			cmd.Parameters.Add("@PrivilegedCar", SqlDbType.Bit).Value =
					PrivilegedCar != null ? (object)PrivilegedCar.Value : DBNull.Value;
			cmd.Parameters.Add("@KeyCar", SqlDbType.Bit).Value = KeyCar != null ? (object)KeyCar.Value : DBNull.Value;
			cmd.Parameters.Add("@IdEuroNorm", SqlDbType.Int).Value =
					IdEuroNorm != null ? (object)IdEuroNorm.Value : DBNull.Value;
			cmd.Parameters.Add("@PrivateUse", SqlDbType.Bit).Value =
					PrivateUse != null ? (object)PrivateUse.Value : DBNull.Value;
			cmd.Parameters.Add("@IdRentFrom", SqlDbType.Int).Value =
					IdRentFrom != null ? (object)IdRentFrom.Value : DBNull.Value;
			cmd.Parameters.Add("@IdRentTo", SqlDbType.Int).Value = IdRentTo != null ? (object)IdRentTo.Value : DBNull.Value;
			cmd.Parameters.Add("@VehicleGPS", SqlDbType.Bit).Value =
					VehicleGPS != null ? (object)VehicleGPS.Value : DBNull.Value;
			cmd.Parameters.Add("@GPSInstallationDate", SqlDbType.DateTime).Value =
					GPSInstallationDate != null ? (object)GPSInstallationDate.Value : DBNull.Value;
			// For the fuel level and fuel usage types, 0 is a stored value and only negative or
			// null values become NULL. Distance, road card and VAT types use > 0 instead, so -1
			// gives NULL, while 0 gives 0 here but NULL for the distance type.
			cmd.Parameters.Add("@IdFuelMeasureType", SqlDbType.Int).Value =
					IdFuelLevelMeasureType != null && IdFuelLevelMeasureType.Value >= 0 ? (object)IdFuelLevelMeasureType.Value : DBNull.Value;
			cmd.Parameters.Add("@IdFuelUsageMeasureType", SqlDbType.Int).Value =
					IdFuelUsageMeasureType != null && IdFuelUsageMeasureType.Value >= 0 ? (object)IdFuelUsageMeasureType.Value : DBNull.Value;
			cmd.Parameters.Add("@IdDistanceMeasureType", SqlDbType.Int).Value =
					IdDistanceMeasureType != null && IdDistanceMeasureType.Value > 0 ? (object)IdDistanceMeasureType.Value : DBNull.Value;
			cmd.Parameters.Add("@UDTNumber", SqlDbType.NChar).Value = UDTNumber;
			cmd.Parameters.Add("@IdRoadCardType", SqlDbType.Int).Value =
					IdRoadCardType != null && IdRoadCardType.Value > 0 ? (object)IdRoadCardType.Value : DBNull.Value;
			cmd.Parameters.Add("@BusinessCardNumber", SqlDbType.NChar).Value = BusinessCardNumber;
			cmd.Parameters.Add("@IdFKAccount", SqlDbType.Int).Value =
					IdFKAccount != null ? (object)IdFKAccount.Value : DBNull.Value;
			cmd.Parameters.Add("@IdEnvironmentalProtection", SqlDbType.Int).Value =
					IdEnvironmentalProtection != null ? (object)IdEnvironmentalProtection.Value : DBNull.Value;
			cmd.Parameters.Add("@IdVATType", SqlDbType.Int).Value =
					IdVATType != null && IdVATType.Value > 0 ? (object)IdVATType.Value : DBNull.Value;
			// The VAT date parameters are always NULL. Only the odometer range is taken from the
			// object.
			cmd.Parameters.Add("@VATFromDate", SqlDbType.DateTime).Value = DBNull.Value;
			cmd.Parameters.Add("@VATToDate", SqlDbType.DateTime).Value = DBNull.Value;
			cmd.Parameters.Add("@VATFromOdometer", SqlDbType.Int).Value =
					VATFromOdometer != null ? (object)VATFromOdometer.Value : DBNull.Value;
			cmd.Parameters.Add("@VATToOdometer", SqlDbType.Int).Value =
					VATToOdometer != null ? (object)VATToOdometer.Value : DBNull.Value;
			cmd.Parameters.Add("@IdArea", SqlDbType.Int).Value = IdArea != null ? (object)IdArea.Value : DBNull.Value;
			// Stored procedure parameters bind by name, so the position of OwnTransportNumber in
			// this list does not matter.
			cmd.Parameters.Add("@OwnTransportNumber", SqlDbType.NChar).Value = OwnTransportNumber;
			cmd.Parameters.Add("@ViaTOLL", SqlDbType.Bit).Value = ViaTOLL != null ? (object)ViaTOLL.Value : DBNull.Value;
			cmd.Parameters.Add("@FuelPrecision", SqlDbType.Float).Value =
					FuelPrecision != null ? (object)FuelPrecision.Value : DBNull.Value;
			cmd.Parameters.Add("@HaveTacho", SqlDbType.Bit).Value = HaveTacho != null ? (object)HaveTacho.Value : DBNull.Value;
			cmd.Parameters.Add("@SentGeoActive", SqlDbType.Bit).Value =
					SentGeoActive != null ? (object)SentGeoActive.Value : DBNull.Value;
			cmd.Parameters.Add("@LeasingDateStart", SqlDbType.DateTime).Value =
					DateLeasingStart != null ? (object)DateLeasingStart.Value : DBNull.Value;
			cmd.Parameters.Add("@LeasingPeriod", SqlDbType.Int).Value =
					LeasingPeriod != null ? (object)LeasingPeriod.Value : DBNull.Value;
			cmd.Parameters.Add("@LeasingDistanceLimit", SqlDbType.Int).Value =
					LeasingDistanceLimit != null ? (object)LeasingDistanceLimit.Value : DBNull.Value;
			cmd.Parameters.Add("@LeasingPaymentPer1km", SqlDbType.Int).Value =
					LeasingPaymentPer1km != null ? (object)LeasingPaymentPer1km.Value : DBNull.Value;
			cmd.Parameters.Add("@LeasingBackPaymentPer1km", SqlDbType.Int).Value =
					LeasingBackPaymentPer1km != null ? (object)LeasingBackPaymentPer1km.Value : DBNull.Value;
			// A null string is sent as DBNull explicitly for these two parameters.
			cmd.Parameters.Add("@BusinessNumber", SqlDbType.NChar).Value = BusinessNumber ?? (object)DBNull.Value;
			cmd.Parameters.Add("@DevicePin", SqlDbType.NChar).Value = DevicePin ?? (object)DBNull.Value;
			cmd.Parameters.Add("@RegisterSentGeo", SqlDbType.Bit).Value =
					RegisterSentGeo != null ? (object)RegisterSentGeo.Value : DBNull.Value;
			cmd.Parameters.Add("@RegisterEToll", SqlDbType.Bit).Value =
					RegisterEToll != null ? (object)RegisterEToll.Value : DBNull.Value;
			cmd.Parameters.Add("@SendToEToll", SqlDbType.Bit).Value =
					SendToEToll != null ? (object)SendToEToll.Value : DBNull.Value;
			cmd.Parameters.Add("@idCountry", SqlDbType.Int).Value = IdCountry != null ? (object)IdCountry.Value : DBNull.Value;
			cmd.Parameters.Add("@EngineRebuilt", SqlDbType.Bit).Value =
					EngineRebuilt != null ? (object)EngineRebuilt.Value : DBNull.Value;
			// There is no try here. Any SqlException goes to the caller, which rolls back its
			// transaction.
			cmd.ExecuteNonQuery();

			return idMobject;
		}

		#region old add/mod
    /// <summary>
    /// Adds a new vehicle with its operators, equipment and add-on devices in one transaction. It
    /// returns the new id, or null after a rollback on a SqlException. It does not set this
    /// object's IdMeasureObject.
    /// </summary>
    public int? AddToNewCardFile()
    {
      SqlConnection conn = null;
      SqlTransaction trans = null;
      // Stays null until AddVehicle returns the new id.
      int? retVal = null;

      try
      {
        conn = AGS.SqlConn;
        // Everything up to Commit shares this transaction, so a failed relation insert also
        // removes the vehicle row.
        trans = conn.BeginTransaction();

        // CreateCommand already sets Connection. Transaction must also be set, because a command
        // on a connection with an open local transaction has to be enlisted in it, or ADO.NET
        // throws InvalidOperationException.
        SqlCommand cmd = conn.CreateCommand();
        cmd.Connection = conn;
        cmd.Transaction = trans;

        // AddVehicle leaves the command in StoredProcedure mode. The relation calls below depend
        // on that.
        retVal = AddVehicle(cmd);

        // Dodanie relacji do operatorów
        if (IdWorkerCnt > 0)
        {
          // Each relation block clears the parameters first, because the command still holds the
          // previous procedure's parameters.
          cmd.Parameters.Clear();
          cmd.CommandText = "addVehOperator";
          // retVal is int? and here holds the id returned by AddVehicle.
          cmd.Parameters.Add("@idVehicle", SqlDbType.Int).Value = retVal;
          // Declared without a value. The loop sets it before each call.
          cmd.Parameters.Add("@idUser", SqlDbType.Int);
          cmd.Prepare();

          // The loop runs over IdWorker.Length, while the guard checks IdWorkerCnt. ReadOperators
          // keeps the two equal.
          for (int i = 0; i < IdWorker.Length; i++)
          {
            // Example: IdWorker {5, 9} makes two addVehOperator calls with the same @idVehicle.
            cmd.Parameters["@idUser"].Value = IdWorker[i];
            cmd.ExecuteNonQuery();
          }
        }

        // DODANIE WYPOSAŻENIA
        if (CarEquipment != null && CarEquipment.Count > 0)
        {
          cmd.Parameters.Clear();
          cmd.CommandText = "addRelFMEquipmentToVehicles";
          cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = retVal;
          cmd.Parameters.Add("@idEquipment", SqlDbType.Int);
          // One procedure call per id, in list order.
          foreach (var eq in CarEquipment)
          {
            cmd.Parameters["@idEquipment"].Value = eq;
            cmd.ExecuteNonQuery();
          }
        }

        // DODWANIE URZĄDZEŃ DODATKOWYCH
        if (AditionalDevices != null && AditionalDevices.Count > 0)
        {
          cmd.Parameters.Clear();
          cmd.CommandText = "addRelDictAditionalDevicesToVehicles";
          cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = retVal;
          cmd.Parameters.Add("@idDictAditionalDevices", SqlDbType.Int);
          // The value goes out as Float, matching the double in AdDevices.
          cmd.Parameters.Add("@value", SqlDbType.Float);
          cmd.Parameters.Add("@idAggregateValue", SqlDbType.Int);
          foreach (var ad in AditionalDevices)
          {
            cmd.Parameters["@idDictAditionalDevices"].Value = ad.IdAditionalDevices;
            cmd.Parameters["@value"].Value = ad.Value;
            // A missing aggregate id is sent as DBNull, not 0.
            cmd.Parameters["@idAggregateValue"].Value = ad.IdAggregateValue.HasValue ? (object)ad.IdAggregateValue.Value : DBNull.Value;
            cmd.ExecuteNonQuery();
          }
        }

        // Commit runs only after every insert has succeeded.
        trans.Commit();
        return retVal;
      }
      catch (SqlException ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        try
        {
          // Rollback failures are only logged, so the original SQL error is the one shown.
          if (trans != null)
            trans.Rollback();
        }
        catch (Exception ex2)
        {
          Logs.Log(Logs.LogLevel.Error, ex2);
        }
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
            LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK,
            MessageBoxIconA.Error);
        return null;
      }
      finally
      {
        // Unlock runs whether the method committed, rolled back or threw something other than a
        // SqlException.
        AGS.SqlConnMgr.Unlock(conn);
      }
    }


    /// <summary>
    /// Older add path: it inserts the vehicle, its operators and vehicle-type tags in one
    /// transaction. It stores the new id in IdMeasureObject and returns it, or null on failure.
    /// </summary>
    public int? AddToOldCardFile()
    {
      SqlConnection conn = null;
      SqlTransaction trans = null;

      try
      {
        // An empty name is replaced by the literal text "null" before the insert. A non-empty name
        // is trimmed.
        UniqName = UniqName.Length > 0 ? UniqName.Trim() : "null";
        conn = AGS.SqlConn;
        // One transaction covers the vehicle, its operators and its tags.
        trans = conn.BeginTransaction();

        SqlCommand cmd = conn.CreateCommand();
        cmd.Connection = conn;
        cmd.Transaction = trans;

        // Unlike AddToNewCardFile, this object's IdMeasureObject is set right away, before the
        // commit. After a rollback the field still holds the assigned id.
        IdMeasureObject = AddVehicle(cmd);

        // Dodanie relacji do operatorów
        if (IdWorkerCnt > 0)
        {
          // This path inserts operators and tags only. CarEquipment and AditionalDevices are not
          // written.
          cmd.CommandText = "addVehOperator";
          cmd.Parameters.Clear();
          cmd.Parameters.Add("@idVehicle", SqlDbType.Int).Value = IdMeasureObject;
          cmd.Parameters.Add("@idUser", SqlDbType.Int);
          for (int i = 0; i < IdWorker.Length; i++)
          {
            cmd.Parameters["@idUser"].Value = IdWorker[i];
            cmd.ExecuteNonQuery();
          }
        }

        // Dodanie relacji do grup pojazdu
        if (IdVehicleTypeCnt > 0)
        {
          cmd.CommandText = "addVehicleTag";
          cmd.Parameters.Clear();
          cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = IdMeasureObject;
          cmd.Parameters.Add("@idVehicleType", SqlDbType.Int);
          cmd.Prepare();
          // Each IdVehicleTypes entry becomes one tag row. The scalar result of each call is
          // discarded.
          for (int i = 0; i < IdVehicleTypes.Length; i++)
          {
            cmd.Parameters["@idVehicleType"].Value = IdVehicleTypes[i];
            cmd.ExecuteScalar();
          }
        }

        trans.Commit();

        // The id is converted to int? so that a null IdMeasureObject gives null.
        return IdMeasureObject.IsNull ? (int?)null : (int)IdMeasureObject;
      }
      catch (SqlException ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        try
        {
          if (trans != null)
            trans.Rollback();
        }
        catch (Exception ex2)
        {
          Logs.Log(Logs.LogLevel.Error, ex2);
        }
        // Uses the save-error text, while the other methods here use the read-error text.
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
            LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK,
            MessageBoxIconA.Error);

        return null;
      }
      finally
      {
				AGS.SqlConnMgr.Unlock(conn);
      }
    }
    #endregion

		/// <summary>
		/// Writes newVeh's values, not this object's, over the record with newVeh.IdMeasureObject.
		/// Operators, equipment and devices are replaced by delete-then-insert. Import mode commits
		/// after the main record and leaves those relations unchanged. It returns false after a
		/// rollback on a SqlException.
		/// </summary>
		public bool Mod(BaseVehicleEx newVeh, bool isImortMode = false)
    {
      SqlConnection conn = null;
      SqlTransaction trans = null;
      try
      {
        conn = AGS.SqlConn;
        // A named transaction. All the steps below commit or roll back together.
        trans = conn.BeginTransaction("ModVehicle");

        // One command runs every procedure in sequence, and its CommandType stays StoredProcedure
        // throughout.
        SqlCommand cmd = conn.CreateCommand();
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.CommandText = "modMeasureObject";
        // Every value in this method comes from newVeh. Fields of this object are not read.
        cmd.Parameters.Add("@name", SqlDbType.NChar).Value = newVeh.UniqName;
        cmd.Parameters.Add("@idMOType", SqlDbType.Int).Value = newVeh.IdMOType;
        cmd.Parameters.Add("@idOwner", SqlDbType.Int).Value = newVeh.IdOwner;
        // The id comes from newVeh and identifies the row to update. It is not a new value.
        cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = newVeh.IdMeasureObject;
        cmd.Connection = conn;
        // Connection and Transaction only need to be set before the first ExecuteNonQuery for the
        // command to be enlisted.
        cmd.Transaction = trans;

        cmd.ExecuteNonQuery();


        // Cleared so modVehicleNew receives only its own parameters.
        cmd.Parameters.Clear();

        // modVehicleNew takes the same parameters as addVehicleNew in AddVehicle, with the same
        // null and threshold conversions. A new column therefore has to be added to both lists, to
        // VehicleQuery and to ReadVehicleData.
        cmd.CommandText = "modVehicleNew";
        cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = newVeh.IdMeasureObject;
        cmd.Parameters.Add("@globalID", SqlDbType.NChar).Value = newVeh.GlobalID;
        cmd.Parameters.Add("@idMark", SqlDbType.Int).Value = newVeh.IdMark;
        cmd.Parameters.Add("@idModel", SqlDbType.Int).Value = newVeh.IdModel;
        cmd.Parameters.Add("@prodYear", SqlDbType.SmallInt).Value = newVeh.ProdYear;
        cmd.Parameters.Add("@registrationCard", SqlDbType.NChar).Value = newVeh.RegistrationCard;
        cmd.Parameters.Add("@registrationNr", SqlDbType.NChar).Value = newVeh.RegistrationNr;
        cmd.Parameters.Add("@info", SqlDbType.Text).Value = newVeh.Info;
        cmd.Parameters.Add("@idFuel", SqlDbType.SmallInt).Value = newVeh.IdFuel;
        cmd.Parameters.Add("@fuelTank", SqlDbType.TinyInt).Value = newVeh.FuelTank;
        cmd.Parameters.Add("@fuelCalc", SqlDbType.TinyInt).Value = newVeh.FuelCalc;
        cmd.Parameters.Add("@refuelCalcID", SqlDbType.TinyInt).Value = newVeh.RefuelCalcID;
        cmd.Parameters.Add("@combustion", SqlDbType.Float).Value = newVeh.Combustion;
        cmd.Parameters.Add("@vin", SqlDbType.NChar).Value = newVeh.Vin;
        cmd.Parameters.Add("@engineNr", SqlDbType.NChar).Value = newVeh.EngineNr;
        cmd.Parameters.Add("@fuelCard", SqlDbType.NChar).Value = newVeh.FuelCard;
        cmd.Parameters.Add("@warrantyCard", SqlDbType.NChar).Value = newVeh.WarrantyCard;
        cmd.Parameters.Add("@maxSpeed", SqlDbType.SmallInt).Value = newVeh.MaxSpeed;
        cmd.Parameters.Add("@idleEngSpeed", SqlDbType.Int).Value = newVeh.IdleEngSpeed;
        cmd.Parameters.Add("@maxEngSpeed", SqlDbType.Int).Value = newVeh.MaxEngSpeed;
        cmd.Parameters.Add("@idUser", SqlDbType.Int).Value = newVeh.IdUser;
        cmd.Parameters.Add("@eppStart", SqlDbType.DateTime).Value = newVeh.EppStart;
        cmd.Parameters.Add("@eppStop", SqlDbType.DateTime).Value = newVeh.EppStop;
        cmd.Parameters.Add("@engCapacity", SqlDbType.Int).Value = newVeh.EngineCapacity;
        cmd.Parameters.Add("@insuranceNr", SqlDbType.NChar).Value = newVeh.InsuranceNr;
        cmd.Parameters.Add("@VehicleStatus", SqlDbType.Bit).Value =
         newVeh.VehicleStatus != null ? (object)newVeh.VehicleStatus.Value : DBNull.Value;
        cmd.Parameters.Add("@VehicleStatusDesc", SqlDbType.NChar).Value = newVeh.VehicleStatusDesc;
        cmd.Parameters.Add("@SideNo", SqlDbType.NChar).Value = newVeh.SideNo;
        cmd.Parameters.Add("@IdCarOwner", SqlDbType.Int).Value =
         newVeh.IdCarOwner != null ? (object)newVeh.IdCarOwner.Value : DBNull.Value;
        cmd.Parameters.Add("@IdVehicleGroup", SqlDbType.Int).Value =
         newVeh.IdVehicleGroup != null ? (object)newVeh.IdVehicleGroup.Value : DBNull.Value;
        cmd.Parameters.Add("@IdVehicleType", SqlDbType.Int).Value =
         newVeh.IdVehicleType != null ? (object)newVeh.IdVehicleType.Value : DBNull.Value;
        cmd.Parameters.Add("@IdVehicleSubType", SqlDbType.Int).Value =
         newVeh.IdVehicleSubType != null ? (object)newVeh.IdVehicleSubType.Value : DBNull.Value;
        cmd.Parameters.Add("@IdVehicleSubSubType", SqlDbType.Int).Value =
         newVeh.IdVehicleSubSubType != null ? (object)newVeh.IdVehicleSubSubType.Value : DBNull.Value;
        cmd.Parameters.Add("@IdCarBody", SqlDbType.Int).Value =
         newVeh.IdCarBody != null ? (object)newVeh.IdCarBody.Value : DBNull.Value;
        cmd.Parameters.Add("@FirsRegistryDate", SqlDbType.DateTime).Value =
         newVeh.FirsRegistryDate != null ? (object)newVeh.FirsRegistryDate.Value : DBNull.Value;
        cmd.Parameters.Add("@EnginePower", SqlDbType.Int).Value =
         newVeh.EnginePower != null ? (object)newVeh.EnginePower.Value : DBNull.Value;
        cmd.Parameters.Add("@DMC", SqlDbType.Int).Value =
         newVeh.DMC != null ? (object)newVeh.DMC.Value : DBNull.Value;
        cmd.Parameters.Add("@Capacity", SqlDbType.Int).Value =
         newVeh.Capacity != null ? (object)newVeh.Capacity.Value : DBNull.Value;
        cmd.Parameters.Add("@IdDriveType", SqlDbType.Int).Value =
         newVeh.IdDriveType != null ? (object)newVeh.IdDriveType.Value : DBNull.Value;
        cmd.Parameters.Add("@Fuel1Capacity", SqlDbType.Int).Value =
         newVeh.Fuel1Capacity != null ? (object)newVeh.Fuel1Capacity.Value : DBNull.Value;
        cmd.Parameters.Add("@Fuel1Name", SqlDbType.NChar).Value = newVeh.Fuel1Name;
        cmd.Parameters.Add("@Fuel2Capacity", SqlDbType.Int).Value =
         newVeh.Fuel2Capacity != null ? (object)newVeh.Fuel2Capacity.Value : DBNull.Value;
        cmd.Parameters.Add("@Fuel2Name", SqlDbType.NChar).Value = newVeh.Fuel2Name;
        cmd.Parameters.Add("@BuyDate", SqlDbType.DateTime).Value =
         newVeh.BuyDate != null ? (object)newVeh.BuyDate.Value : DBNull.Value;
        cmd.Parameters.Add("@SellDate", SqlDbType.DateTime).Value =
         newVeh.SellDate != null ? (object)newVeh.SellDate.Value : DBNull.Value;
        cmd.Parameters.Add("@CRUNumber", SqlDbType.NChar).Value = newVeh.CRUNumber;
        cmd.Parameters.Add("@WarrantyDate", SqlDbType.DateTime).Value =
         newVeh.WarrantyDate != null ? (object)newVeh.WarrantyDate.Value : DBNull.Value;
        cmd.Parameters.Add("@WarrantyDistance", SqlDbType.Int).Value =
         newVeh.WarrantyDistance != null ? (object)newVeh.WarrantyDistance.Value : DBNull.Value;
        cmd.Parameters.Add("@SeatsNo", SqlDbType.Int).Value =
         newVeh.SeatsNo != null ? (object)newVeh.SeatsNo.Value : DBNull.Value;
        cmd.Parameters.Add("@SATNumber", SqlDbType.NChar).Value = newVeh.SATNumber;
        cmd.Parameters.Add("@ControlingNumber", SqlDbType.NChar).Value = newVeh.ControlingNumber;
        cmd.Parameters.Add("@IdMPK", SqlDbType.Int).Value =
         newVeh.IdMPK != null ? (object)newVeh.IdMPK.Value : DBNull.Value;
        cmd.Parameters.Add("@OwnTransport", SqlDbType.Bit).Value =
         newVeh.OwnTransport != null ? (object)newVeh.OwnTransport.Value : DBNull.Value;
        cmd.Parameters.Add("@PrivilegedCar", SqlDbType.Bit).Value =
         newVeh.PrivilegedCar != null ? (object)newVeh.PrivilegedCar.Value : DBNull.Value;
        cmd.Parameters.Add("@KeyCar", SqlDbType.Bit).Value =
         newVeh.KeyCar != null ? (object)newVeh.KeyCar.Value : DBNull.Value;
        cmd.Parameters.Add("@IdEuroNorm", SqlDbType.Int).Value =
         newVeh.IdEuroNorm != null ? (object)newVeh.IdEuroNorm.Value : DBNull.Value;
        cmd.Parameters.Add("@PrivateUse", SqlDbType.Bit).Value =
         newVeh.PrivateUse != null ? (object)newVeh.PrivateUse.Value : DBNull.Value;
        cmd.Parameters.Add("@IdRentFrom", SqlDbType.Int).Value =
         newVeh.IdRentFrom != null ? (object)newVeh.IdRentFrom.Value : DBNull.Value;
        cmd.Parameters.Add("@IdRentTo", SqlDbType.Int).Value =
         newVeh.IdRentTo != null ? (object)newVeh.IdRentTo.Value : DBNull.Value;
        cmd.Parameters.Add("@VehicleGPS", SqlDbType.Bit).Value =
         newVeh.VehicleGPS != null ? (object)newVeh.VehicleGPS.Value : DBNull.Value;
        cmd.Parameters.Add("@GPSInstallationDate", SqlDbType.DateTime).Value =
         newVeh.GPSInstallationDate != null ? (object)newVeh.GPSInstallationDate.Value : DBNull.Value;
        // Same thresholds as AddVehicle: the two fuel types keep 0, while the distance, road card
        // and VAT types send 0 as NULL.
        cmd.Parameters.Add("@IdFuelMeasureType", SqlDbType.Int).Value =
          newVeh.IdFuelLevelMeasureType != null && newVeh.IdFuelLevelMeasureType.Value >= 0 ? (object)newVeh.IdFuelLevelMeasureType.Value : DBNull.Value;
        cmd.Parameters.Add("@IdFuelUsageMeasureType", SqlDbType.Int).Value =
         newVeh.IdFuelUsageMeasureType != null && newVeh.IdFuelUsageMeasureType.Value >= 0 ? (object)newVeh.IdFuelUsageMeasureType.Value : DBNull.Value;
        cmd.Parameters.Add("@IdDistanceMeasureType", SqlDbType.Int).Value =
          newVeh.IdDistanceMeasureType != null && newVeh.IdDistanceMeasureType.Value > 0 ? (object)newVeh.IdDistanceMeasureType.Value : DBNull.Value;
        cmd.Parameters.Add("@UDTNumber", SqlDbType.NChar).Value = newVeh.UDTNumber;
        cmd.Parameters.Add("@IdRoadCardType", SqlDbType.Int).Value =
          newVeh.IdRoadCardType != null && newVeh.IdRoadCardType.Value > 0 ? (object)newVeh.IdRoadCardType.Value : DBNull.Value;
        cmd.Parameters.Add("@BusinessCardNumber", SqlDbType.NChar).Value = newVeh.BusinessCardNumber;
        cmd.Parameters.Add("@IdFKAccount", SqlDbType.Int).Value =
         newVeh.IdFKAccount != null ? (object)newVeh.IdFKAccount.Value : DBNull.Value;
        cmd.Parameters.Add("@IdEnvironmentalProtection", SqlDbType.Int).Value =
         newVeh.IdEnvironmentalProtection != null ? (object)newVeh.IdEnvironmentalProtection.Value : DBNull.Value;
        cmd.Parameters.Add("@IdVATType", SqlDbType.Int).Value =
          newVeh.IdVATType != null && newVeh.IdVATType.Value > 0 ? (object)newVeh.IdVATType.Value : DBNull.Value;
        // The VAT dates are always sent as NULL here as well.
        cmd.Parameters.Add("@VATFromDate", SqlDbType.DateTime).Value = DBNull.Value;
        cmd.Parameters.Add("@VATToDate", SqlDbType.DateTime).Value = DBNull.Value;
        cmd.Parameters.Add("@VATFromOdometer", SqlDbType.Int).Value =
         newVeh.VATFromOdometer != null ? (object)newVeh.VATFromOdometer.Value : DBNull.Value;
        cmd.Parameters.Add("@VATToOdometer", SqlDbType.Int).Value =
         newVeh.VATToOdometer != null ? (object)newVeh.VATToOdometer.Value : DBNull.Value;
        cmd.Parameters.Add("@IdArea", SqlDbType.Int).Value =
         newVeh.IdArea != null ? (object)newVeh.IdArea.Value : DBNull.Value;
        cmd.Parameters.Add("@OwnTransportNumber", SqlDbType.NChar).Value = newVeh.OwnTransportNumber;
        cmd.Parameters.Add("@ViaTOLL", SqlDbType.Bit).Value =
         newVeh.ViaTOLL != null ? (object)newVeh.ViaTOLL.Value : DBNull.Value;
        cmd.Parameters.Add("@FuelPrecision", SqlDbType.Float).Value =
         newVeh.FuelPrecision != null ? (object)newVeh.FuelPrecision.Value : DBNull.Value;
        cmd.Parameters.Add("@HaveTacho", SqlDbType.Bit).Value =
         newVeh.HaveTacho != null ? (object)newVeh.HaveTacho.Value : DBNull.Value;
        cmd.Parameters.Add("@SentGeoActive", SqlDbType.Bit).Value =
         newVeh.SentGeoActive != null ? (object)newVeh.SentGeoActive.Value : DBNull.Value;
        cmd.Parameters.Add("@LeasingDateStart", SqlDbType.DateTime).Value =
         newVeh.DateLeasingStart != null ? (object)newVeh.DateLeasingStart.Value : DBNull.Value;
        cmd.Parameters.Add("@LeasingPeriod", SqlDbType.Int).Value =
         newVeh.LeasingPeriod != null ? (object)newVeh.LeasingPeriod.Value : DBNull.Value;
        cmd.Parameters.Add("@LeasingDistanceLimit", SqlDbType.Int).Value =
         newVeh.LeasingDistanceLimit != null ? (object)newVeh.LeasingDistanceLimit.Value : DBNull.Value;
        cmd.Parameters.Add("@LeasingPaymentPer1km", SqlDbType.Int).Value =
         newVeh.LeasingPaymentPer1km != null ? (object)newVeh.LeasingPaymentPer1km.Value : DBNull.Value;
        cmd.Parameters.Add("@LeasingBackPaymentPer1km", SqlDbType.Int).Value =
         newVeh.LeasingBackPaymentPer1km != null ? (object)newVeh.LeasingBackPaymentPer1km.Value : DBNull.Value;
        cmd.Parameters.Add("@BusinessNumber", SqlDbType.NChar).Value = newVeh.BusinessNumber ?? (object)DBNull.Value;
        cmd.Parameters.Add("@DevicePin", SqlDbType.NChar).Value = newVeh.DevicePin ?? (object)DBNull.Value;
        cmd.Parameters.Add("@RegisterSentGeo", SqlDbType.Bit).Value =
         newVeh.RegisterSentGeo != null ? (object)newVeh.RegisterSentGeo.Value : DBNull.Value;
        cmd.Parameters.Add("@RegisterEToll", SqlDbType.Bit).Value =
         newVeh.RegisterEToll != null ? (object)newVeh.RegisterEToll.Value : DBNull.Value;
        cmd.Parameters.Add("@SendToEToll", SqlDbType.Bit).Value =
         newVeh.SendToEToll != null ? (object)newVeh.SendToEToll.Value : DBNull.Value;
        cmd.Parameters.Add("@idCountry", SqlDbType.Int).Value =
         newVeh.IdCountry != null ? (object)newVeh.IdCountry.Value : DBNull.Value;

        cmd.Parameters.Add("@EngineRebuilt", SqlDbType.Bit).Value =
         newVeh.EngineRebuilt != null ? (object)newVeh.EngineRebuilt.Value : DBNull.Value;
        cmd.ExecuteNonQuery();
        // Parameters are cleared before the import-mode check so that the next procedure starts
        // empty.
        cmd.Parameters.Clear();

				// Import mode keeps the operators, equipment and devices already in the database,
				// whatever newVeh carries.
				if(isImortMode)
				{
					trans.Commit();
					return true;
				}

        // modyfikacja operatorów
        cmd.CommandText = "delVehOperators";
        // Operators are always deleted first, so a newVeh with IdWorkerCnt 0 ends up with no
        // operators.
        cmd.Parameters.Add("@idVehicle", SqlDbType.Int).Value = newVeh.IdMeasureObject;
        cmd.ExecuteNonQuery();

        if (newVeh.IdWorkerCnt > 0)
        {
          cmd.Parameters.Clear();
          cmd.CommandText = "addVehOperator";
          cmd.Parameters.Add("@idVehicle", SqlDbType.Int).Value = newVeh.IdMeasureObject;
          cmd.Parameters.Add("@idUser", SqlDbType.Int);


          // Example: IdWorker {3} after the delete leaves exactly one operator row for this
          // vehicle.
          for (int i = 0; i < newVeh.IdWorker.Length; i++)
          {
            cmd.Parameters["@idUser"].Value = newVeh.IdWorker[i];
            cmd.ExecuteNonQuery();
          }
        }

        // WYPOSAŻENIE
        cmd.Parameters.Clear();
        // Equipment is always deleted, so a null or empty CarEquipment clears it.
        cmd.CommandText = "delRelFMEquipmentToVehicles";
        cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = newVeh.IdMeasureObject;
        cmd.ExecuteNonQuery();

        if (newVeh.CarEquipment != null && newVeh.CarEquipment.Count > 0)
        {
          cmd.Parameters.Clear();
          cmd.CommandText = "addRelFMEquipmentToVehicles";
          cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = newVeh.IdMeasureObject;
          cmd.Parameters.Add("@idEquipment", SqlDbType.Int);
          foreach (var eq in newVeh.CarEquipment)
          {
            cmd.Parameters["@idEquipment"].Value = eq;
            cmd.ExecuteNonQuery();
          }
        }

        // URZĄDZENIA DODATKOWE
        cmd.Parameters.Clear();
        // Add-on devices are always deleted, so a null or empty list clears them.
        cmd.CommandText = "delRelDictAditionalDevicesToVehicles";
        cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = newVeh.IdMeasureObject;
        cmd.ExecuteNonQuery();

        // Each device is inserted again, with its aggregate id converted as in AddToNewCardFile.
        if (newVeh.AditionalDevices != null && newVeh.AditionalDevices.Count > 0)
        {
          cmd.Parameters.Clear();
          cmd.CommandText = "addRelDictAditionalDevicesToVehicles";
          cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int).Value = newVeh.IdMeasureObject;
          cmd.Parameters.Add("@idDictAditionalDevices", SqlDbType.Int);
          cmd.Parameters.Add("@value", SqlDbType.Float);
          cmd.Parameters.Add("@idAggregateValue", SqlDbType.Int);
          foreach (var ad in newVeh.AditionalDevices)
          {
            cmd.Parameters["@idDictAditionalDevices"].Value = ad.IdAditionalDevices;
            cmd.Parameters["@value"].Value = ad.Value;
            cmd.Parameters["@idAggregateValue"].Value = ad.IdAggregateValue.HasValue ? (object)ad.IdAggregateValue.Value : DBNull.Value;
            cmd.ExecuteNonQuery();
          }
        }
        // Committing here makes the record and all relation changes visible together.
        trans.Commit();
        return true;
      }
      catch (SqlException ex)
      {
        // The rollback comes before logging. A failed rollback is logged and does not hide the
        // original error.
        try
        {
          if (trans != null)
            trans.Rollback();
        }
        catch (Exception ex2)
        {
          Logs.Log(Logs.LogLevel.Error, ex2);
        }
        Logs.Log(Logs.LogLevel.Error, ex);
        // 2601 and 2627 are SQL Server unique-key violations. They are reported with the duplicate
        // GlobalID message instead of the raw error.
        if (ex.Number == 2601 || ex.Number == 2627) //indeks unikalny
        {
          TorlafenMessageBox.Show(LC.Localizer["Messages.DbGlobalIDExistError"],
              LC.Localizer["Messages.SqlError"],
              MessageBoxButtons.OK,
              MessageBoxIconA.Error);
        }
        else
        {
          TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
            LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK,
            MessageBoxIconA.Error);
        }
        return false;
      }
      finally
      {
        // The transaction is disposed after either Commit or Rollback. The connection is then
        // returned through Unlock.
        if (trans != null) trans.Dispose();
        AGS.SqlConnMgr.Unlock(conn);
      }
    }
	}

	#endregion

}

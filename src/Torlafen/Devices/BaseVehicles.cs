using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
	/// <summary>
	/// Vehicle record shared by the read and edit classes. The Ref attributes give each field a
	/// display label, and Compare reports differences field by field.
	/// </summary>
	public class BaseVehicles
	{
		/// <summary>
		/// Obiekt pomiarowy (pojazd)
		/// </summary>
		public SqlInt32 IdMeasureObject;
		/// <summary>
		/// Typ obiektu pomiarowego - tylko pojazdy
		/// </summary>
		[Ref("Typ obiektu")]
		public int IdMOType = 1;
        /// <summary>
        /// Unikalna nazwa obiektu pomiarowego  
        /// </summary>
        [Ref("Unikalna nazwa")]
		public string UniqName;
		/// <summary>
		/// Jednostka (OU), do której należy pojazd
		/// </summary>
		[Ref("Jednostka organizacyjna", null, typeof(OrgUnitObj))]
		public int IdOwner;
		/// <summary>
		/// Unikalna nazwa pojazdu
		/// </summary>
		[Ref("Numer ewidencyjny")]
		public string GlobalID;
		/// <summary>
		/// Marka pojazdu
		/// </summary>
		[Ref("Marka pojazdu", null, typeof(TradeMarkObj))]
		public SqlInt32 IdMark;
		/// <summary>
		/// Model pojazdu
		/// </summary>
		[Ref("Model pojazdu", null, typeof(VehicleModelObj))]
		public SqlInt32 IdModel;
		/// <summary>
		/// Rok produkcji pojazdu
		/// </summary>
		[Ref("Rok produkcji")]
		public SqlInt16 ProdYear;
		/// <summary>
		/// Dowód rejestracyjny
		/// </summary>
		[Ref("Dowód rejestracyjny")]
		public SqlString RegistrationCard;
		/// <summary>
		/// Numer rejestracyjny
		/// </summary>
		[Ref("Numer rejestracyjny")]
		public SqlString RegistrationNr;
		/// <summary>
		/// Informacje
		/// </summary>
		[Ref("Informacje dodatkowe")]
		public SqlString Info;
		/// <summary>
		/// Rodzaj paliwa
		/// </summary>
		[Ref("Rodzaj paliwa", typeof(EFuelType))]
		public SqlInt16 IdFuel;
		/// <summary>
		/// Ilość zbiorników
		/// </summary>
		[Ref("Liczba zbiorników paliwa")]
		public SqlByte FuelTank;
		/// <summary>
		/// Sposób rozliczania paliwa
		/// </summary>
		[Ref("Sposób rozliczania paliwa", typeof(EFuelCalc))]
		public SqlByte FuelCalc;
		/// <summary>
		/// Identyfikator algorytmu wyznaczania tankowań
		/// </summary>
		[Ref("Identyfikator algorytmu wyznaczania tankowań")]
		public SqlByte RefuelCalcID;
		/// <summary>
		/// Norma spalania
		/// </summary>
		[Ref("Norma spalania")]
		public SqlDouble Combustion;
		/// <summary>
		/// Numer VIN
		/// </summary>
		[Ref("Nr nadwozia VIN")]
		public SqlString Vin;
		/// <summary>
		/// Numer silnika
		/// </summary>
		[Ref("Numer silnika")]
		public SqlString EngineNr;
		/// <summary>
		/// Numer karty paliwowej
		/// </summary>
		[Ref("Numer karty paliwowej")]
		public SqlString FuelCard;
		/// <summary>
		/// Numer karty gwarancyjnej
		/// </summary>
		[Ref("Numer karty gwarancyjnej")]
		public SqlString WarrantyCard;
		/// <summary>
		/// Predkosc maksymalna
		/// </summary>
		[Ref("Predkość maks.")]
		public SqlInt16 MaxSpeed;
		/// <summary>
		/// Obroty biegu jałowego silnika
		/// </summary>
		[Ref("Obroty biegu jałowego")]
		public SqlInt32 IdleEngSpeed;
		/// <summary>
		/// Obroty max silnika
		/// </summary>
		[Ref("Maksymalne obroty")]
		public SqlInt32 MaxEngSpeed;
		/// <summary>
		/// Pojemnosc silnika
		/// </summary>
		[Ref("Pojemność silnika")]
		public SqlInt32 EngineCapacity;
		/// <summary>
		/// Opiekun pojazdu
		/// </summary>
		[Ref("Opiekun pojazu", null, typeof(WorkerCacheObj))]
		public SqlInt32 IdUser;
		/// <summary>
		/// Poczatek EPP
		/// </summary>
		[Ref("Początek EPP")]
		public SqlDateTime EppStart;
		/// <summary>
		/// Koniec EPP
		/// </summary>
		[Ref("Koniec EPP")]
		public SqlDateTime EppStop;
		/// <summary>
		/// Polisa ubezpieczeniowa
		/// </summary>
		[Ref("Numer polisy ubezpieczeniowej")]
		public SqlString InsuranceNr;
		/// <summary>
		/// Tabela id typu vehicle_tag przypisanych do pojazdu
		/// </summary>
		[Ref("Tagi pojazdu", null, typeof(VehicleTypeObj))]
		public int[] IdVehicleTypes;
		/// <summary>
		/// Ilość elementów w tablicy id typu vehicle_tag
		/// </summary>
		public int IdVehicleTypeCnt = 0;
		/// <summary>
		/// Tabela pracowników (tzw. FO) pojazdu
		/// </summary>
		[Ref("Kierowcy pojazdu", null, typeof(WorkerCacheObj))]
		public int[] IdWorker;
		/// <summary>
		/// Ilość elementów w tablicy idowników
		/// </summary>
		public int IdWorkerCnt = 0;
		/// <summary>
		/// Nazwa marki na potrzeby odczytu
		/// </summary>
		public SqlString TradeMark;
		/// <summary>
		/// Nazwa modelu na potrzeby odczytu
		/// </summary>
		public SqlString ModelName;
		/// <summary>
		/// Nazwa jednostki organizacyjnej na potrzeby odczytu
		/// </summary>
		public SqlString OwnerName;
		/// <summary>
		/// Display names that line up with IdVehicleTypes by position. Both are filled in the same
		/// loop of ReadTags.
		/// </summary>
		public List<string> VehicleTags = new List<string>(10);
		/// <summary>
		/// Driver names as "first last", in the same order as IdWorker. ReadOperators fills both
		/// together.
		/// </summary>
		public List<string> VehicleOperators = new List<string>(5);

		/// <summary>
		/// Returns an empty string for a SQL NULL, so callers can show nullable fields without
		/// checking IsNull first.
		/// </summary>
		public string ToString(INullable obj)
		{
			if (obj.IsNull)
				return "";
			return obj.ToString();
		}

		/// <summary>
		/// Builds an audit entry of the fields that differ from newVeh. An unsaved vehicle has a
		/// NULL IdMeasureObject, so the entry gets a null id instead of throwing on Value.
		/// </summary>
		public AuditTrail Compare(Object newVeh)
		{
			return new AuditTrail(IdMeasureObject.IsNull? (int?)null: IdMeasureObject.Value, this.CompareFieldsTo(newVeh));
		}


	}
}

/*
 * A typed data set built by hand. The constructor creates each table once, adds it to Tables under
 * a fixed name and keeps it in a read-only property, so the same object is reached by name or by
 * property. Every table derives from RoadCardTable, which builds its columns from alternating name
 * and type arguments and adds rows with nulls turned into DBNull. Each typed Add…Row method passes
 * its arguments in exactly the column order its constructor declares, and that order alone ties
 * each value to its column.
 */
using System;
using System.Data;

namespace Torlafen.CardFiles.RoadCards.DataSet
{
    /// <summary>
    /// The tables the road-card print and export fill (RoadCardReportDataProvider): the cards of
    /// each kind (daily, weekly, monthly) by id, the report header's logo, and for one card its
    /// header, summary, refuellings, properties, costs (work schedule) and notes.
    /// </summary>
    public class RoadCardDataSet : System.Data.DataSet
    {
        public RoadCardDataSet()
        {
            // This name becomes the root element if the data set is written as XML.
            DataSetName = "RoadCardDataSet";
            // Each table is stored in its property in the same expression that adds it, so the
            // property and the Tables entry are the same object. Table names must all differ, or
            // Tables.Add throws.
            Tables.Add(DailyRoadCards = new DailyRoadCardsDataTable());
            Tables.Add(WeeklyRoadCards = new WeeklyRoadCardsDataTable());
            Tables.Add(MonthlyRoadCards = new MonthlyRoadCardsDataTable());
            Tables.Add(HeadTable = new HeadTableDataTable());
            Tables.Add(Header = new HeaderDataTable());
            Tables.Add(RoadCardSummary = new RoadCardSummaryDataTable());
            Tables.Add(Refuelings = new RefuelingsDataTable());
            Tables.Add(RoadCardProperties = new RoadCardPropertiesDataTable());
            Tables.Add(RoadCardCosts = new RoadCardCostsDataTable());
            Tables.Add(Notes = new NotesDataTable());
        }

        public DailyRoadCardsDataTable DailyRoadCards { get; private set; }
        public WeeklyRoadCardsDataTable WeeklyRoadCards { get; private set; }
        public MonthlyRoadCardsDataTable MonthlyRoadCards { get; private set; }
        public HeadTableDataTable HeadTable { get; private set; }
        public HeaderDataTable Header { get; private set; }
        public RoadCardSummaryDataTable RoadCardSummary { get; private set; }
        public RefuelingsDataTable Refuelings { get; private set; }
        public RoadCardPropertiesDataTable RoadCardProperties { get; private set; }
        public RoadCardCostsDataTable RoadCardCosts { get; private set; }
        public NotesDataTable Notes { get; private set; }

        /// <summary>A table whose columns are given by name and type.</summary>
        public abstract class RoadCardTable : DataTable
        {
            /// <summary>
            /// The columns array holds pairs: a string name at each even index and its Type right
            /// after it. For example, ("Id", typeof(int)) makes one int column. An odd length, or a
            /// wrong kind at either position, makes the index or the cast throw.
            /// </summary>
            protected RoadCardTable(string name, params object[] columns)
                : base(name)
            {
                for (int i = 0; i < columns.Length; i += 2)
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }

            /// <summary>
            /// Values map to columns by position. More values than columns makes Rows.Add throw,
            /// while fewer leave the remaining columns at their defaults.
            /// </summary>
            protected DataRow AddRow(params object[] values)
            {
                // A DataRow marks a missing value with DBNull rather than null. For example, a
                // null title in AddHeadTableRow gives a Title cell that IsNull reports as empty.
                // The params array is changed in place before it is added.
                for (int i = 0; i < values.Length; i++)
                    if (values[i] == null)
                        values[i] = DBNull.Value;
                return Rows.Add(values);
            }
        }

        public class DailyRoadCardsDataTable : RoadCardTable
        {
            /// <summary>
            /// One int Id per row; the weekly and monthly tables below have the same shape.
            /// </summary>
            public DailyRoadCardsDataTable() : base("DailyRoadCards", "Id", typeof(int)) { }
            public DataRow AddDailyRoadCardsRow(int id) { return AddRow(id); }
        }

        public class WeeklyRoadCardsDataTable : RoadCardTable
        {
            public WeeklyRoadCardsDataTable() : base("WeeklyRoadCards", "Id", typeof(int)) { }
            public DataRow AddWeeklyRoadCardsRow(int id) { return AddRow(id); }
        }

        public class MonthlyRoadCardsDataTable : RoadCardTable
        {
            public MonthlyRoadCardsDataTable() : base("MonthlyRoadCards", "Id", typeof(int)) { }
            public DataRow AddMonthlyRoadCardsRow(int id) { return AddRow(id); }
        }

        public class HeadTableDataTable : RoadCardTable
        {
            /// <summary>
            /// The logo is kept as raw bytes in a byte[] column next to the title text.
            /// </summary>
            public HeadTableDataTable() : base("HeadTable", "Logo", typeof(byte[]), "Title", typeof(string)) { }
            public DataRow AddHeadTableRow(byte[] logo, string title) { return AddRow(logo, title); }
        }

        public class HeaderDataTable : RoadCardTable
        {
            /// <summary>
            /// Only the two dates are DateTime. Every other field, capacity and measurement names
            /// included, is text that the caller has already formatted.
            /// </summary>
            public HeaderDataTable() : base("Header", "Number", typeof(string), "DateFrom", typeof(DateTime), "DateTo", typeof(DateTime),
                "Make", typeof(string), "Model", typeof(string), "PlateNumber", typeof(string), "OwnerName", typeof(string),
                "FuelType", typeof(string), "FuelTankCapacity", typeof(string), "DistanceMeasurement", typeof(string),
                "FuelMeasurement", typeof(string), "AditionalDevice", typeof(string), "FuelUsageMeasurement", typeof(string)) { }

            public DataRow AddHeaderRow(string number, DateTime dateFrom, DateTime dateTo, string make, string model, string plateNumber,
                string ownerName, string fuelType, string fuelTankCapacity, string distanceMeasurement, string fuelMeasurement,
                string aditionalDevice, string fuelUsageMeasurement)
            {
                return AddRow(number, dateFrom, dateTo, make, model, plateNumber, ownerName, fuelType, fuelTankCapacity,
                    distanceMeasurement, fuelMeasurement, aditionalDevice, fuelUsageMeasurement);
            }
        }

        public class RoadCardSummaryDataTable : RoadCardTable
        {
            /// <summary>
            /// Every summary value is a string, counters, fuel amounts and times included. The
            /// caller therefore does all number and time formatting before adding the row.
            /// </summary>
            public RoadCardSummaryDataTable() : base("RoadCardSummary", "InitialCounter", typeof(string), "FinalCounter", typeof(string),
                "CounterDiff", typeof(string), "InitialFuelLevel", typeof(string), "FinalFuelLevel", typeof(string),
                "RefuelsSum", typeof(string), "FuelUsed", typeof(string), "AverageFuelUsage", typeof(string), "WorkTime", typeof(string),
                "IgnitionTime", typeof(string), "MachineTime", typeof(string), "WorkStartedDate", typeof(string), "WorkFinishedDate", typeof(string)) { }

            public DataRow AddRoadCardSummaryRow(string initialCounter, string finalCounter, string counterDiff, string initialFuelLevel,
                string finalFuelLevel, string refuelsSum, string fuelUsed, string averageFuelUsage, string workTime, string ignitionTime,
                string machineTime, string workStartedDate, string workFinishedDate)
            {
                return AddRow(initialCounter, finalCounter, counterDiff, initialFuelLevel, finalFuelLevel, refuelsSum, fuelUsed,
                    averageFuelUsage, workTime, ignitionTime, machineTime, workStartedDate, workFinishedDate);
            }
        }

        public class RefuelingsDataTable : RoadCardTable
        {
            /// <summary>
            /// RecordNumber and Date keep their types; the amount, mileage and remaining fields are
            /// text.
            /// </summary>
            public RefuelingsDataTable() : base("Refuelings", "RecordNumber", typeof(int), "Date", typeof(DateTime), "Location", typeof(string),
                "FuelAmount", typeof(string), "Driver", typeof(string), "Mileage", typeof(string), "InvoiceNumber", typeof(string)) { }

            public DataRow AddRefuelingsRow(int recordNumber, DateTime date, string location, string fuelAmount, string driver,
                string mileage, string invoiceNumber)
            {
                return AddRow(recordNumber, date, location, fuelAmount, driver, mileage, invoiceNumber);
            }
        }

        public class RoadCardPropertiesDataTable : RoadCardTable
        {
            /// <summary>
            /// A single bool column, holding one flag per card.
            /// </summary>
            public RoadCardPropertiesDataTable() : base("RoadCardProperties", "IsRoadVehicle", typeof(bool)) { }
            public DataRow AddRoadCardPropertiesRow(bool isRoadVehicle) { return AddRow(isRoadVehicle); }
        }

        public class RoadCardCostsDataTable : RoadCardTable
        {
            /// <summary>
            /// Date is a string here, unlike in Header and Refuelings, so each cost row carries
            /// whatever date text the caller writes.
            /// </summary>
            public RoadCardCostsDataTable() : base("RoadCardCosts", "Date", typeof(string), "CostCentreNumber", typeof(string),
                "Purpose", typeof(string), "Driver", typeof(string), "IgnitionTime", typeof(string), "WorkTime", typeof(string),
                "MachineTime", typeof(string), "Distance", typeof(string), "Approver", typeof(string)) { }

            public DataRow AddRoadCardCostsRow(string date, string costCentreNumber, string purpose, string driver, string ignitionTime,
                string workTime, string machineTime, string distance, string approver)
            {
                return AddRow(date, costCentreNumber, purpose, driver, ignitionTime, workTime, machineTime, distance, approver);
            }
        }

        public class NotesDataTable : RoadCardTable
        {
            /// <summary>
            /// One text column; each row holds one note.
            /// </summary>
            public NotesDataTable() : base("Notes", "Comments", typeof(string)) { }
            public DataRow AddNotesRow(string comments) { return AddRow(comments); }
        }
    }
}

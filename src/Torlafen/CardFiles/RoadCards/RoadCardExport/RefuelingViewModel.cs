using System;

namespace Torlafen.CardFiles.RoadCards.RoadCardExport
{
    /// <summary>One refuelling of a road card as its print shows it (numbers as text).</summary>
    internal class RefuelingViewModel
    {
        public int RecordNumber { get; set; }
        public DateTime Date { get; set; }
        public string Location { get; set; }
        public string FuelAmount { get; set; }
        public string DriverFullName { get; set; }
        public string Mileage { get; set; }
        public string InvoiceNumber { get; set; }
    }
}

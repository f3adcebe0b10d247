/*
 * One refuelling: when it happened, the mileage and machine-hour readings, litres, total price,
 * driver, invoice number, fuel type and seller.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;
    using BradeZaWebApi.Application.Shared.Vehicles;

    public class RefuelingDto
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public double Mileage { get; set; }
        public double MachineHours { get; set; }
        /// <summary>
        /// Volume is in litres, and TotalPrice is a double, not a decimal.
        /// </summary>
        public double FuelAmountLitres { get; set; }
        public double TotalPrice { get; set; }
        public RoadCardDriverDto Driver { get; set; }
        public string InvoiceNumber { get; set; }
        public FuelTypes FuelType { get; set; }
        public string SellerName { get; set; }
    }
}

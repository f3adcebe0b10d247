using System;
using Torlafen.Utils.CommonClasses.Expences;
using Torlafen.Utils.CommonClasses.Solrinia;

namespace Torlafen.Utils.CommonClasses.Fleet
{
    /// <summary>
    /// The fields of one Solrinia fuel-card transaction (read from its Details XML) and its
    /// conversion into a vehicle expense.
    /// </summary>
    public interface ITransactionData
    {
        string ID { get; }
        string NumerKarty { get; }
        string NumerRej { get; }
        DateTime DataTransakcji { get; }
        string IDStacji { get; }
        string Miejscowosc { get; }
        string EAN { get; }
        string NazwaProduktu { get; }
        double PobranaIlosc { get; }
        string JM { get; }
        double Cena { get; }
        double Wartosc { get; }
        string GrProdukut { get; }
        string KatPojazdu { get; }
        string MPK { get; }
        string DaneKosztowe { get; }
        string DaneDodatkowe { get; }
        string VAT { get; }

        /// <summary>The fuel expense of the vehicle the card or registration number names; null when none does.</summary>
        IVehicleExpense ConvertToExpence(DefaultSolriniaVehicleFinder finder);
    }
}

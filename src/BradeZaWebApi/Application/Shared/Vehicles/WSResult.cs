namespace BradeZaWebApi.Application.Shared.Vehicles
{
    /// <summary>
    /// Bazowy interfec dla wyniku Web Services
    /// </summary>
    public interface IWSData
    {
        /// <summary>
        /// Tells the reader which EWSDataType a result holds, so it can be cast to the matching
        /// concrete type.
        /// </summary>
        EWSDataType GetDataType();
    }

    /// <summary>
    /// Typ danych do wczytania podczas połączenia z Web Services
    /// </summary>
    public enum EWSDataType
    {
        /// <summary>
        /// The numeric values may be stored or sent, so existing members should keep their numbers
        /// and new types should take new ones.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Dane o pojazdach
        /// </summary>
        Vehicle = 1,
        /// <summary>
        /// Dane ze zdarzeń degeo
        /// </summary>
        Degeo = 2,
        /// <summary>
        /// Dane ze zdarzeń alertowych
        /// </summary>
        Alert = 3,
        /// <summary>
        /// Dane ze zdarzeń tacho
        /// </summary>
        TachoStatus = 4,
        /// <summary>
        /// Dane dot. statusu wysłania SMSów
        /// </summary>
        SMS = 5,
        /// <summary>
        /// Dane ze zdarzeń Przekroczenia prędkości pojazdu
        /// </summary>
        SpeedLimit = 6
    }
}

using Newtonsoft.Json;

namespace BradeZaWebApi.Application.Shared.EToll
{
    /// <summary>
    /// Konfiguracja dla danego klienta do wczytywania danych o e-myto.
    /// </summary>
    public class ETollConfig
    {
        /// <summary>
        /// The address, login and password here are for reading e-toll data for a single client.
        /// </summary>
        public string Address { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}

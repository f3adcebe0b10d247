using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Rozhrani pro localni konfiguraci nastaveni serveru
    /// </summary>
    public interface IServerLocalConfiguration : IServerConfiguration
    {
        /// <summary>
        /// DBAddress and Address are settable so that the local configuration can override them on
        /// this machine.
        /// </summary>
        string DBAddress { get; set; }
        string Address { get; set; }
        /// <summary>
        /// Asks that the SQL connection to the server be encrypted.
        /// </summary>
        bool SqlConnectionEncrypt { get; }
    }
}

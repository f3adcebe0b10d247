using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Rozhrani pro localni konfiguraci nastaveni serveru
    /// </summary>
    public interface ISMTPLocalConfiguration : ISMTPConfiguration
    {
        /// <summary>
        /// When false, the shared SMTP configuration applies rather than settings for this machine.
        /// </summary>
        bool HaveLocalSettings { get; }
    }
}

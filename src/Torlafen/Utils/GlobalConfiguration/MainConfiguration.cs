using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Utils.GlobalConfiguration
{
    /// <summary>
    /// Configuration the server hands to clients (GlobalConfig row of type GlobalConfiguration, as
    /// XML). A section left out (null) leaves the client's own values in force.
    /// </summary>
    public class MainConfiguration
    {
        public ServerConnection Server { get; set; }
        public MapsConnection Maps { get; set; }
        public WebAPIConnection WebAPI { get; set; }
        public SMTPConnection SMTP { get; set; }
        public UpdateServerConnection UpdateServer { get; set; }
        public UpdateHttpServerConnection UpdateServerHttp { get; set; }
        public FormAccessList FormAccess { get; set; }
        public string ICEMsgServerAddress { get; set; }
        public UpdateProtocol Protocol { get; set; }
    }
}

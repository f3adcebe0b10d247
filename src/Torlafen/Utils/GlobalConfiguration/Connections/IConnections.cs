using System;
using System.Collections.Generic;

namespace Torlafen.Utils.GlobalConfiguration.Connections
{
    /// <summary>How the client downloads updates. Ftp and FTP are one value.</summary>
    public enum UpdateProtocol
    {
        Ftp = 0,
        FTP = Ftp,
        Http = 1,
    }

    /// <summary>The application server: client, diagnostic and memory-card ports, database host.</summary>
    public interface IServerConfiguration
    {
        string Address { get; }
        string DBAddress { get; }
        int Port { get; set; }
        int DiagPort { get; set; }
        int MMCPort { get; set; }
        bool UsingSSL { get; set; }
    }

    /// <summary>The MapCenter map server and the alternative (tile) map servers.</summary>
    public interface IMapsConfiguration
    {
        string MapCenterAddress { get; set; }
        int MapCenterPort { get; set; }
        string AlternativeMapQueryFormat { get; }
        List<string> AlternativeMapServers { get; }
        /// <summary>Tiles cached before this date are fetched again; null when not set.</summary>
        DateTime? AlternativeMapVersion { get; }
        /// <summary>Days a cached tile stays fresh when AlternativeMapVersion is not set.</summary>
        int? AlternativeMapTileInCacheDaysLife { get; }
    }

    public interface IWebAPIConfiguration
    {
        string MainAddress { get; }
        string AdditionalAddress { get; }
    }

    public interface ISMTPConfiguration
    {
        string Address { get; set; }
        int Port { get; set; }
        /// <summary>Second port tried when the main one cannot be reached.</summary>
        int ReservePort { get; }
        string Login { get; set; }
        string Password { get; set; }
        string ReplyAddress { get; set; }
    }

    /// <summary>The FTP update server.</summary>
    public interface IUpdateServerConfiguration
    {
        string Address { get; }
        string Login { get; }
        string Password { get; }
    }

    /// <summary>The HTTP update server.</summary>
    public interface IUpdateHttpServerConfiguration
    {
        string Address { get; }
    }
}

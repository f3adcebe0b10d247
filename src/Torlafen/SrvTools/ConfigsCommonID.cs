namespace Torlafen.SrvTools
{
    /// <summary>
    /// Setting ids (//config[@id=N] in GaltavanColectorCfg.xml) of the client message server.
    /// Ids are global across modules, so these take a block no other module uses.
    /// </summary>
    public enum ConfigsCommonID
    {
        TCPListenPortCID = 7000,
        WorkThreadPauseCID = 7001
    }
}

/*
 * Map module contract with calls to initialise, configure with a license, connect and disconnect,
 * plus a getter for the map data source.
 */
using Torlafen.Kernel;

namespace Torlafen.Plugins
{
    public interface IMapModule
    {
        bool InitModule();
        bool ConfigureMapService(string license);
        bool Connect();
        void Disconnect();
        IMapDataServiceWithDefault GetMapDataSource();
    }
}

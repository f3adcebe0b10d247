/*
 * Callback signature that receives one log record to write.
 */
namespace WebApiLibrary.Log {
    public delegate void LogFunc(ILogRecord record);
}

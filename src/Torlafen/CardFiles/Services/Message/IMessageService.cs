/*
 * Declares one operation that raises a warning from a message text.
 */
namespace Torlafen.CardFiles.Services.Message
{
    public interface IMessageService
    {
        void GenerateWarning(string message);
    }
}

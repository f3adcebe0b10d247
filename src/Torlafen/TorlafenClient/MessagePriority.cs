/*
 * Severity levels for client messages, with zero as the unset default.
 */
namespace Torlafen.TorlafenClient
{
    internal enum MessagePriority
    {
        Uknown = 0,
        Error = 1,
        Information = 2
    }
}

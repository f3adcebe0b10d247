/*
 * Kinds of commands an update step can perform.
 */
namespace Torlafen.TorlafenClient.Update
{
    public enum UpdateCommandType
    {
        WaitForEndProcess,
        CopyFile,
        Execute
    }
}

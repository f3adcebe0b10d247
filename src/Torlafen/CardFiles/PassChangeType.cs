/*
 * Kinds of password change; members take implicit values 0, 1 and 2.
 */
namespace Torlafen.CardFiles
{
    public enum PassChangeType
    {
        modPassword,
        addNewUser,
        notDefinied
    }
}

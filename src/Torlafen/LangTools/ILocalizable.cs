/*
 * Contract for objects that localize themselves through one parameterless call.
 */
namespace Torlafen.LangTools
{
    public interface ILocalizable
    {
        void Localize();
    }
}

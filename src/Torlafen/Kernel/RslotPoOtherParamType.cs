/*
 * Three kinds; Empty has value 0, so it is the default.
 */
namespace Torlafen.Kernel
{
    public enum RslotPoOtherParamType
    {
        Empty,
        Temperature,
        Refueling
    }
}

/*
 * Zero means Ok; each of the two nonzero codes names one error condition.
 */
namespace Torlafen.UserReports
{
    enum VatResultCodes
    {
        Ok = 0,
        RoutesLenSeparationError = 1,
        CounterSynchNegative = 2
    }
}

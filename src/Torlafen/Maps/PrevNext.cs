/*
 * Pair of int counters, Idx and Cnt, both starting at zero.
 */
namespace Torlafen.Maps
{
    public class PrevNext
    {
        public int Idx = 0;
        public int Cnt = 0;
    }
}

/*
 * Mutable pair holding two typed values in settable properties.
 */
namespace BradeZa
{
    public class MyTuple<A, B>
    {
        public A Item1 { get; set; }

        public B Item2 { get; set; }
    }


}

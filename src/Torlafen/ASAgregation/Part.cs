/*
 * Returns the overlap length of the ranges [a1,b1] and [a2,b2], or 0 if they are disjoint.
 * Example: [10,30] and [28,35] give 2.
 */
namespace Torlafen.ASAgregation
{
  static class Part
	{
	  public static float SharedPart(float a1, float b1, float a2, float b2)
    {
      //BA2 < AA1 || AA2 > BA1 - нет общей части
      if (b2 < a1 || a2 > b1) return 0;
      else if (a2 < a1)
      {
        return (b2 > b1 ? b1 : b2) - a1;
      }
      else
      {
        if (b2 > b1) return b1 - a2;
        else return b2 - a2;
      }
    }
  }
}

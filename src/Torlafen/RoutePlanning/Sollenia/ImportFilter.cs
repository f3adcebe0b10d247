/*
 * Holds fifteen public integer settings, each starting at -1, and lets one instance take over
 * every value of another through Copy.
 */
using System.Windows.Forms;
using Torlafen.RoutePlanning.Base;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.RoutePlanning.Sollenia
{
  internal class ImportFilter
  {
    /// <summary>
    /// None of these fields checks its values, so callers may set any integer, including -1.
    /// </summary>
    public int Department = -1;
    public int Seller = -1;
    public int ClientID = -1;
    public int ShortName = -1;
    public int Name = -1;
    public int PostCode = -1;
    public int City = -1;
    public int Street = -1;
    public int StreetNumber = -1;
    public int Monday = -1;
    public int Tuesday = -1;
    public int Wednesday = -1;
    public int Thursday = -1;
    public int Friday = -1;
    public int Saturday = -1;

    /// <summary>
    /// Overwrites all fifteen fields with src's values, field by field; a null src throws on its
    /// first read, before anything changes.
    /// </summary>
    internal void Copy(ImportFilter src)
    {
      Department = src.Department;
      Seller = src.Seller;
      ClientID = src.ClientID;
      ShortName = src.ShortName;
      Name = src.Name;
      PostCode = src.PostCode;
      City = src.City;
      Street = src.Street;
      StreetNumber = src.StreetNumber;
      Monday = src.Monday;
      Tuesday = src.Tuesday;
      Wednesday = src.Wednesday;
      Thursday = src.Thursday;
      Friday = src.Friday;
      Saturday = src.Saturday;
    }
  }
}

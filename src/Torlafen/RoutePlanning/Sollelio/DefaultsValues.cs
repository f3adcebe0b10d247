using System;

using Torlafen.Kernel;
using Torlafen.Maps;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning.Sollelio
{
  internal static class DefaultsValues
  {
    /// <summary>
    /// Default times for the Sollelio planner; the unit is not stated here.
    /// </summary>
    public const Int32 RouteTime = 15;
    public const Int32 BreakTime = 15;
  }
}

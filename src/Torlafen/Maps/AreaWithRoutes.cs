/*
 * Plain holder pairing a BaseArea and an int list with vehicle names and a Start to Stop span.
 */
using System;
using System.Collections.Generic;
using Torlafen.MapControl;

namespace Torlafen.Maps
{
    public class AreaWithRoutes
    {
        public BaseArea Area;
        public List<int> AreasList;
        public int MOID;
        public DateTime Start;
        public DateTime Stop;
        public string VehicleName;
        public string VehicleRefNr;
    }
}

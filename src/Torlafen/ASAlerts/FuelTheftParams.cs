/*
 * Raises an alert for each recent fuel-change message that reports no increase, taking the change
 * time as the alert start and the change coordinates, when both are present, as the start
 * location.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
	class FuelTheftParams : AlertParams
	{
		public FuelTheftParams()
		{
		}
		
		public override bool Check(AlertMessage msg)
		{
			if (msg.Type != AlertMessageTypes.FuelChange) return false;
			
			FuelMessage f = (FuelMessage)msg;
	        FuelChangeData data = f.Data;
            if (data.ChangeTime < DateTime.Now.AddDays(-2)) return false;	// compenzacija morebitnega zamika na AutosatService-u
	        // A zero change also passes; only positive changes are ignored.
	        if (data.Value > 0) return false;
	        
	        // Each qualifying message overwrites the start fields, and mAlertStop is not set here.
	        mAlertStart = data.ChangeTime;
	        if (data.Latitude != null && data.Longitude != null)
            {
	        	mStartLoc = new Location();
                mStartLoc.Latitude = data.Latitude.Value;
                mStartLoc.Longitude = data.Longitude.Value;
            }
	        return true;
		}
		
		public override void SetParams(string par)
		{
			base.SetParams(par);
		}
		
	}
}

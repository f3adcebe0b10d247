/*
 * Compares two MeasureParamsMessage objects by IdParameter and Type, returning 0 when both match
 * and 1 otherwise, so it only tells equal from different.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
	internal class AlertMessageComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return ( 
				(((MeasureParamsMessage)x).IdParameter == 
				((MeasureParamsMessage)y).IdParameter) && 
				(((MeasureParamsMessage)x).Type ==
				((MeasureParamsMessage)y).Type) 
				) ?
					0: 1;
		}
	}

}

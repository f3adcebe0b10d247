/*
 * Carries a measure object id and a From and To date range as plain public fields for filtering
 * refuel data.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;


namespace Torlafen.FleetMgr
{
	/// <summary>
	/// Filter tankovani
	/// </summary>
	internal class RefuelFilter
	{
		public  int		IdMeasureObject;
		public  DateTime	From;
		public  DateTime	To;
	} 		
}

/*
 * Holds one worker's list data, attached as the Tag of each WorkerList row. ToString gives
 * "LastName FirstName".
 */
using System;

namespace Torlafen.CommonComp
{
	/// <summary>
	/// Dane pracownika wyswietlane na liscie
	/// </summary>
	internal class WorkerData
	{
		public int WorkerID;
		public string FirstName;
		public string LastName;
		public string Acronym;
		public int AppointmentID;

		public WorkerData()
		{
		}

		public override string ToString()
		{
			// Trim drops the separating space when one part is empty. For example, LastName
			// "Nowak" with a null FirstName gives "Nowak".
			return string.Format("{0} {1}", LastName, FirstName).Trim();
		}
	}
}

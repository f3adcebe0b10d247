/*
 * Holds a vehicle's eToll status and turns it into a Polish hint for display. State uses
 * LastKnownStatus when it is set and otherwise derives a status from the registered and enabled
 * flags; GetHint switches on that state and formats Timestamp in local time.
 */
using System;

namespace Torlafen.Status
{
	public class ETollState
	{
		public DateTime Timestamp { get; set; }

		public bool ETollRegistered { get; set; }
		public bool ETollEnabled { get; set; }

		public DataTypes.ETollStatus? LastKnownStatus { get; set; }

		public DataTypes.ETollStatus State
		{
			get { return LastKnownStatus ?? CalculateInitialStatus(); }
		}

		internal string GetHint()
		{
			switch( State )
			{
				case DataTypes.ETollStatus.NoRegister:
					return "Pojazd nie jest zarejestrowany w usłudze eToll.";

				case DataTypes.ETollStatus.NoDataSending:
					return "Wyłączone. Włącz wysyłanie eToll w kartotece pojazdu.";

				case DataTypes.ETollStatus.SendingOk:
					// "dd MMMM HH:mm" prints the day, the full month name in the current culture
					// and 24-hour time.
					return string.Format( "Włączone. Ostatnie dane wysłane {0}.", Timestamp.ToLocalTime().ToString( "dd MMMM HH:mm" ) );

				case DataTypes.ETollStatus.SendingDelayed:
					return string.Format( "Opóźnienie w wysyłaniu danych. Ostatnia próba wysłania {0}.", Timestamp.ToLocalTime().ToString( "dd MMMM HH:mm" ) );

				case DataTypes.ETollStatus.SendingError:
					// Without a received status row the date is DateTime.MinValue, so it is left out.
					if( Timestamp == DateTime.MinValue ) return "Błąd wysyłania danych.";
					return string.Format( "Błąd wysyłania danych. Ostatnia próba wysłania {0}.", Timestamp.ToLocalTime().ToString( "dd MMMM HH:mm" ) );
			}

			// Reached for any status value not handled above.
			return "";
		}

		/// <summary>
		/// Not registered takes precedence over disabled, so both false gives NoRegister;
		/// registered and enabled with no known status is reported as SendingError.
		/// </summary>
		private DataTypes.ETollStatus CalculateInitialStatus()
		{
			if( !ETollRegistered ) return DataTypes.ETollStatus.NoRegister;
			if( !ETollEnabled ) return DataTypes.ETollStatus.NoDataSending;

			return DataTypes.ETollStatus.SendingError;
		}
	}
}

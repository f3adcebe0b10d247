/*
 * Declares internal enums for driver styles and day-target kinds, with explicit numeric values,
 * and ICanvasExpense, an interface for expense panels that accept odometer values and extra
 * parameters.
 */
using Torlafen.Utils.CommonClasses.Expences;

namespace Torlafen.Analisys
{
	enum DriverType
	{
		Sunday = 0,	//Nedeljski
		Normal = 1,	//Normalen
		Dynamic = 2,	//Dinamičen
		HeavyFoot = 3,	//Lačni šofer
		Racer = 4,		//Racer
		Pirate = 5		//Pirat
	}

	enum ETargetType
	{
		WorkDay = 1,
		FreeDay = 2,
		PrivateRoute = 3,
		Nothing = 4
	}
	
	public interface ICanvasExpense
	{
		void CanvasVisible(bool isVisible);
		bool CheckData();
		void SetOdometer(double odometerValue);
		void SetupExtraParams(ExtraExpenseParams extraExpenseParams);
	}
}

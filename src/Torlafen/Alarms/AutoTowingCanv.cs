/*
 * Shows and edits three limits of an auto-towing alarm: a minimum distance in km, a segment length
 * in m and a minimum satellite count. SetAlarmOptions copies the alarm's MinKm, MinSegment and
 * MinSatelites into the three numeric boxes. ReadAlarmOptions writes the box values back into the
 * alarm as integers. The constructor creates the controls first and only then localizes their
 * labels.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using Torlafen.LangTools;

namespace Torlafen.Alarms
{
	#region Alarms.cs

	// ======================================================================================
	// ******************************************************************************** Автобуксировка
	// ======================================================================================
	/// <summary> Компонент с настроечными контролами
	/// для непрерывной работы автобуксировки на отрезке
	/// Для StdAlarmAutoTowing
	/// </summary>
	internal partial class AutoTowingCanv : UserControl, ILocalizable, IAlarmOptions
	{
		#region Ctor ------------------------------------------------------------

		public AutoTowingCanv()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since the labels it sets exist only after that
			// call.
			Localize();
			InitContent();
		}

		#endregion Ctor ---------------------------------------------------------


		#region Public ----------------------------------------------------------

		public void InitContent()
		{
		}

		#endregion Public -------------------------------------------------------


		#region ILocalizable ----------------------------------------------------

		/// <summary>
		/// When LC.Localizer is null, the labels keep the text set in InitializeComponent.
		/// </summary>
		public void Localize()
		{
			// ... и переведём
			if (LC.Localizer != null)
			{
				LabelMinTowingLen.Text = LC.Localizer["AlarmMod.LabelMinTowingLen"];
				LabelSegmentLength.Text = LC.Localizer["AlarmMod.LabelSegmentLength"];
				LabelSatelitesCount.Text = LC.Localizer["AlarmMod.LabelSatelitesCount"];
			}
		}

		#endregion ILocalizable -------------------------------------------------


		#region IAlarmOptions ---------------------------------------------------

		public void SetObjects(List<AlarmObject> objs)
		{
		}

		public void SetAlarmOptions(Alarms alarm)
		{
			// The alarm must be a StdAlarmAutoTowing; otherwise aat is null and the reads below
			// throw.
			StdAlarmAutoTowing aat = alarm as StdAlarmAutoTowing;
			// NumericUpDown throws for a value outside its Minimum and Maximum, so MinKm must be
			// at least 1, MinSegment must lie in 100 to 1000 and MinSatelites in 1 to 32.
			NMinTowwingLen.Value = Convert.ToDecimal(aat.MinKm);
			NSegmentLength.Value = Convert.ToDecimal(aat.MinSegment);
			NSatelitesCount.Value = Convert.ToDecimal(aat.MinSatelites);
		}

		/// <summary>Читает данные из контролов в класс
		/// </summary>
		public bool ReadAlarmOptions(Alarms alarm)
		{
			(alarm as StdAlarmAutoTowing).MinKm = Convert.ToInt32(NMinTowwingLen.Value);
			(alarm as StdAlarmAutoTowing).MinSegment = Convert.ToInt32(NSegmentLength.Value);
			(alarm as StdAlarmAutoTowing).MinSatelites = Convert.ToInt32(NSatelitesCount.Value);
			// Always reports success; the boxes' ranges are the only check on the values.
			return true;
		}

		#endregion IAlarmOptions ------------------------------------------------
	}

	// ======================================================================================
	// ******************************************************************************** Автобуксировка
	// ======================================================================================

	#endregion Alarms.cs
}

/*
 * A user control that sets a time filter in one of two modes: by work shift, picked in a combo, or
 * by own settings, made of a time-of-day range and a set of weekday toggle buttons. The radio
 * buttons drive OnOptionChange, which enables only the inputs of the chosen mode. Radio changes
 * and combo selection changes both raise OnShiftChanged. Callers run InitControl to fill the
 * combo, then CheckData, before reading ByShifts, ShiftNumber, FromHour, ToHour and Days.
 */
using System;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
	public partial class TimeFilterCanv : UserControl, ILocalizable
	{
		public TimeFilterCanv()
		{
			InitializeComponent();
			Localize();
			RbByShifts.Checked = true;
			DtFrom.Value = DateTime.Today;
			// Today plus 86399 seconds is 23:59:59, so the default range covers the whole day.
			DtTo.Value = DateTime.Today.AddSeconds(60*60*24-1);
		}

		#region ILocalizable Members

		public void Localize()
		{
			if(LC.Localizer == null)
				return;

			RbByShifts.Text = LC.Localizer["AlarmMod.ShiftPeriod"];
			RbByOwnSettings.Text = LC.Localizer["AlarmMod.OtherPeriod"];
			LTimeFrom.Text = LC.Localizer["Common.LabelFrom"];
			LTimeTo.Text = LC.Localizer["Common.LabelTo"];
		}

		#endregion

		public void InitControl()
		{
			CBoxShifts.RefreshCombo();
			// The combo is refilled first, so the shift being selected is present in its list.
			CBoxShifts.SelectedShift = 0;
		}

		private void ShiftChanged(object sender, EventArgs e)
		{
			if(OnShiftChanged != null)
			{
				bool allShifts = false;
				// True only in shift mode with the combo's first entry selected; in own-settings
				// mode it is always false.
				if (RbByShifts.Checked && CBoxShifts.SelectedIndex == 0)
					allShifts = true;

				OnShiftChanged(sender, e, allShifts);
			}
		}

		public bool CheckData()
		{
			if (RbByShifts.Checked)
			{
				if (!CBoxShifts.SelectedShift.HasValue)
				{
					TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedShift"],
					                    LC.Localizer["Messages.Error"],
					                    MessageBoxButtons.OK,
					                    MessageBoxIconA.Stop);
					return false;
				}
			}
			else
			{
				bool thereAny = false;
				// Stops at the first checked day, so thereAny ends true if any day is checked.
				foreach (bool bDay in Days)
				{
					thereAny = bDay;
					if (thereAny)
						break;
				}

				if (!thereAny)
				{
					TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedDays"],
					                    LC.Localizer["Messages.Error"],
					                    MessageBoxButtons.OK,
					                    MessageBoxIconA.Stop);
					return false;
				}
				
				// Compares seconds since midnight, so 08:00 to 08:00 is rejected.
				if (FromHour == ToHour)
				{
					TorlafenMessageBox.Show("Godziny od-do nie powinny być takie same.",
					                    LC.Localizer["Messages.Error"],
					                    MessageBoxButtons.OK,
					                    MessageBoxIconA.Stop);
					return false;
				}
			}

			return true;
		}

		private void OnOptionChange(object sender, EventArgs e)
		{
			// Switching modes fires CheckedChanged on both radio buttons, so this runs, and raises
			// OnShiftChanged, twice per switch.
			ShiftChanged(sender, e);

			DtFrom.Enabled = RbByOwnSettings.Checked;
			DtTo.Enabled = RbByOwnSettings.Checked;
			BtnMonday.Enabled = RbByOwnSettings.Checked;
			BtnTuesday.Enabled = RbByOwnSettings.Checked;
			BtnWednesday.Enabled = RbByOwnSettings.Checked;
			BtnThursday.Enabled = RbByOwnSettings.Checked;
			BtnFriday.Enabled = RbByOwnSettings.Checked;
			BtnSaturday.Enabled = RbByOwnSettings.Checked;
			BtnSunday.Enabled = RbByOwnSettings.Checked;
			CBoxShifts.Enabled = RbByShifts.Checked;
		}

		public bool ByShifts
		{
			get { return RbByShifts.Checked; }
			set { RbByShifts.Checked = value; }
		}

		public int ShiftNumber
		{
			get
			{
				// -1 signals that no shift is selected.
				if (CBoxShifts.SelectedShift.HasValue)
					return CBoxShifts.SelectedShift.Value;
				else
					return -1;
			}
			set { CBoxShifts.SelectedShift = value; }
		}

		public int FromHour
		{
			get
			{
				// Seconds since midnight with the date ignored, e.g. 08:30 gives 30600.
				return (int)DtFrom.Value.TimeOfDay.TotalSeconds;
			}
			set
			{
				// The picker shows only the time, so the date is fixed; a value of 90000 shows
				// 01:00, which the getter reads back as 3600.
				DateTime time = new DateTime(2000,1,1,0,0,0);
				DtFrom.Value = time.AddSeconds(value);
			}
		}

		public int ToHour
		{
			get
			{
				return (int)DtTo.Value.TimeOfDay.TotalSeconds;
			}
			set
			{
				DateTime time = new DateTime(2000,1,1,0,0,0);
				DtTo.Value = time.AddSeconds(value);
			}
		}

		public bool[] Days
		{
			get
			{
				// Index 0 is Sunday and 1 to 6 are Monday to Saturday; the setter needs at least
				// seven elements.
				bool[] days = new bool[] {false, BtnMonday.Checked, BtnTuesday.Checked, BtnWednesday.Checked, BtnThursday.Checked, BtnFriday.Checked, BtnSaturday.Checked };
				days[0] = BtnSunday.Checked;
				return days;
			}
			set
			{
				bool[] days = value;
				BtnMonday.Checked = days[1];
				BtnTuesday.Checked = days[2];
				BtnWednesday.Checked = days[3];
				BtnThursday.Checked = days[4];
				BtnFriday.Checked = days[5];
				BtnSaturday.Checked = days[6];
				BtnSunday.Checked = days[0];
			}
		}

		public delegate void ShiftDelegate(object sender, EventArgs e, bool allShifts);
		public event ShiftDelegate OnShiftChanged = null;

		private void CBoxShifts_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShiftChanged(sender, e);
		}		
	}
}

/*
 * Collects a weekly shift plan through a paged wizard and saves it as one batch. The caller
 * creates the form, which localizes itself, then calls InitContent to load the unit tree and may
 * call SetOwner to preset the scope. Leaving a day page copies that day's times into the next
 * day's inactive shifts. On Finish, CheckData fills a BaseShiftsSave with the scope and each day's
 * active shifts through AddDayShifts, and CheckOverlap then rejects overlaps. Only after a
 * successful save does ActEntity receive the chosen scope and the dialog close with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using DevComponents.DotNetBar;

using Torlafen.Organizer.Properties;

namespace Torlafen.Organizer
{
	/// <summary>
	/// Wizard that collects one weekly shift plan for either the whole company or one
	/// organisational unit. Pages run welcome, scope, then Monday to Sunday, each day allowing up
	/// to three shifts.
	/// </summary>
	public class FWizShift : Form, ILocalizable, IFormPlugin, IFormInitialize
	{
		#region Prywatne pola klasy
		/// <summary>
		/// Stays null until a save succeeds. The caller reads it through ActEntity after the dialog
		/// returns OK.
		/// </summary>
		Entity mActEntity;
		#endregion

		#region Komponenty
		private System.ComponentModel.IContainer components;
		private Wizard WizardShift;
		private WizardPage WizardPageMonday;
		private WizardPage WizardPageTuesday;
		private WizardPage WizardPageWednesday;
		private WizardPage WizardPageThursday;
		private WizardPage WizardPageFriday;
		private WizardPage WizardPageSaturday;
		private WizardPage WizardPageSunday;
		/// <summary>
		/// One editor per weekday, each with three shifts that have an active flag and start and
		/// stop times. AddDayShifts reads these editors and SetPickers copies times between them.
		/// </summary>
		private EditDayShitfCanv CanvMo;
		private WizardPage WizardPageAllShifts;
		/// <summary>
		/// A SelectedUnitId below zero means no unit is chosen. The Next check and CheckData both
		/// reject that while the unit option is checked.
		/// </summary>
		public CommonComp.ComboTreeUnits ComboBoxUnit;
		private RadioButton RbOrgUnit;
		private RadioButton RbAllCompany;
		private WizardPage WizardPageWelcome;
		private Label LabelWelcome;
		private Label LabelDesc;
		private Label LabelNextInfo;
		private EditDayShitfCanv CanvSu;
		private EditDayShitfCanv CanvSa;
		private EditDayShitfCanv CanvFr;
		private EditDayShitfCanv CanvTh;
		private EditDayShitfCanv CanvWe;
		private EditDayShitfCanv CanvTu;
		#endregion

		#region Konstruktory
		public FWizShift()
		{
			InitializeComponent();
			// Runs after InitializeComponent because Localize writes into the controls it creates.
			// Calling it first would dereference fields that are still null.
			Localize();
		}
		#endregion

		#region Właściwości i zdarzenia
		/// <summary>
		/// Null until Finish saves. It then holds an organisational unit with the saved id, or the
		/// company with id 1.
		/// </summary>
		public Entity ActEntity {get{ return mActEntity; }}
		#endregion
		#region Implementacja IFormPlugin
		public FormInfo Info {get; set;}
		#endregion
		
		#region Implementacja IFormInitialize
		/// <summary>
		/// Both return null, so no icon or image set is supplied through IFormInitialize.
		/// </summary>
		public System.Drawing.Icon FormIcon {get { return null; }}
		public Dictionary<EFormImage, System.Drawing.Image> FormImages{get { return null; }}
		#endregion

		#region Metody
		/// <summary>
		/// Replaces the designer's placeholder and fixed texts with localized ones. Each day canvas
		/// gets the same day name as its page title.
		/// </summary>
		public void Localize()
		{
			// Without a localizer, the designer texts stay in place.
			if (LC.Localizer != null)
			{
				//WizardShift
				Text = LC.Localizer["Organizer.FWizShiftsTitle"];
				
				WizardShift.BackButtonText = LC.Localizer["Common.BackButtonText"];
				WizardShift.NextButtonText = LC.Localizer["Common.NextButtonText"];
				// The Finish button is labelled as save because pressing it is what triggers
				// validation and the save.
				WizardShift.FinishButtonText = LC.Localizer["Common.Button_Save"];
				WizardShift.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
				WizardShift.HelpButtonText = LC.Localizer["Common.Button_Help"];
				
				LabelWelcome.Text = LC.Localizer["Organizer.ShiftsWizWelcome"];
				LabelDesc.Text = LC.Localizer["Organizer.ShiftsWizDesc"];
				LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];
				
				WizardPageAllShifts.PageDescription = LC.Localizer["Organizer.SWDescPgAll"];
				WizardPageAllShifts.PageTitle = LC.Localizer["Organizer.SWTitlePgAll"];
				
				RbAllCompany.Text = LC.Localizer["Organizer.SWRbAllCompany"];
				RbOrgUnit.Text = LC.Localizer["Organizer.SWRbOrgUnit"];


				WizardPageMonday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageMonday.PageTitle = LC.Localizer["Common.Monday"];
				WizardPageTuesday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageTuesday.PageTitle = LC.Localizer["Common.Tuesday"];
				WizardPageWednesday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageWednesday.PageTitle = LC.Localizer["Common.Wednesday"];
				WizardPageThursday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageThursday.PageTitle = LC.Localizer["Common.Thursday"];
				WizardPageFriday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageFriday.PageTitle = LC.Localizer["Common.Friday"];
				WizardPageSaturday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageSaturday.PageTitle = LC.Localizer["Common.Saturday"];
				WizardPageSunday.PageDescription = LC.Localizer["Organizer.DayShiftsDesc"];
				WizardPageSunday.PageTitle = LC.Localizer["Common.Sunday"];

				CanvMo.DayName = LC.Localizer["Common.Monday"];
				CanvTu.DayName = LC.Localizer["Common.Tuesday"];
				CanvWe.DayName = LC.Localizer["Common.Wednesday"];
				CanvTh.DayName = LC.Localizer["Common.Thursday"];
				CanvFr.DayName = LC.Localizer["Common.Friday"];
				CanvSa.DayName = LC.Localizer["Common.Saturday"];
				CanvSu.DayName = LC.Localizer["Common.Sunday"];
			}
		}
		/// <summary>
		/// Reloads the unit tree and always returns true.
		/// </summary>
		public bool InitContent()
		{
			ComboBoxUnit.RefreshTree();
			return true;
		}
		/// <summary>
		/// A null entity, or any type other than company or unit, leaves the designer default of
		/// whole company.
		/// </summary>
		public void SetOwner(Entity en)
		{
			if (en == null)
				return;

			if (en.EntityType == EntityTypes.Company)
				RbAllCompany.Checked = true;

			if (en.EntityType == EntityTypes.OrganizationalUnit)
			{
				// Checking this button fires the shared CheckedChanged handler, which enables the
				// combo before the unit is selected.
				RbOrgUnit.Checked = true;
				ComboBoxUnit.SelectItem(en.IdEntity);
			}
		}

		
		#endregion

		#region Zdarzenia komponentów
		/// <summary>
		/// Wired to both radio buttons, so the unit combo is enabled exactly while the unit option
		/// is checked.
		/// </summary>
		private void RbAllCompany_CheckedChanged(object sender, EventArgs e)
		{
			ComboBoxUnit.Enabled = RbOrgUnit.Checked;
		}
		private void WizardShift_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
		private void WizardShift_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A fresh save object is built on each click, so a failed attempt leaves no partial
			// shifts behind for the next one.
			BaseShiftsSave save = new BaseShiftsSave();
			// DialogResult and Close are reached only when validation and the save both succeed.
			// Otherwise the dialog stays open with the user's input intact.
			if (CheckData(ref save))
			{
				if (save.Save())
				{
					// These numeric codes are compared against what CheckData stored from
					// EntityTypes. A value matching neither code leaves mActEntity unchanged, yet
					// the dialog still closes with OK.
					if (save.EntityType == 1)
						mActEntity = new Entity((int) save.IdScheduleEntity,EntityTypes.OrganizationalUnit);
					else if (save.EntityType == 4)
						mActEntity = new Entity(1, EntityTypes.Company);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}
		/// <summary>
		/// Adds each active shift of one day, keyed by shift number and weekday. Stops at the first
		/// shift the canvas rejects, so shifts added before it stay in save. The caller then
		/// discards save.
		/// </summary>
		private bool AddDayShifts(EditDayShitfCanv canv, ref BaseShiftsSave save)
		{
			// Starts as true, so a day with no active shifts adds nothing and still succeeds.
			bool result = true;
			BaseShiftData shift = null;
			if (canv.ActiveSh1)
			{
				// Shift number plus the canvas weekday gives each slot its own key. This works
				// because the designer gives every canvas a different DayOfWeek.
				ShiftKey key = new ShiftKey(1,(int)canv.DayOfWeek);
				shift = new BaseShiftData();
				// Every shift gets the same fixed start date and a recurrence of 1 before the
				// canvas fills in its own values.
				shift.StartDate = new DateTime(2000, 1, 2);
				shift.Recurrence = 1;
				
				// The canvas fills in the times for slot 1 and may refuse them. Because the shift
				// is passed by ref, the canvas may also hand back a different object.
				result = canv.CheckData(ref shift, 1);
				if (!result)
					return result;


				save.Shifts.Add(key, shift);
			}
			if (canv.ActiveSh2)
			{
				ShiftKey key = new ShiftKey(2,(int)canv.DayOfWeek);
				shift = new BaseShiftData();
				shift.StartDate = new DateTime(2000, 1, 2);
				shift.Recurrence = 1;
				
				result = canv.CheckData(ref shift, 2);
				if (!result)
					return result;

				save.Shifts.Add(key, shift);
			}
			if (canv.ActiveSh3)
			{
				ShiftKey key = new ShiftKey(3, (int)canv.DayOfWeek);
				shift = new BaseShiftData();
				shift.StartDate = new DateTime(2000, 1, 2);
				shift.Recurrence = 1;
				
				result = canv.CheckData(ref shift, 3);
				if (!result)
					return result;

				save.Shifts.Add(key, shift);
			}

			return result;
		}
		/// <summary>
		/// Fills save with the scope and all seven days, then rejects overlaps. Returns false after
		/// showing a message, or after a canvas rejects its data.
		/// </summary>
		private bool CheckData(ref BaseShiftsSave save)
		{
			if (RbOrgUnit.Checked)
			{
				save.EntityType = (short) EntityTypes.OrganizationalUnit;
				save.IdScheduleEntity = ComboBoxUnit.SelectedUnitId;
				// The same unit check runs on Next, but it is repeated here so the save never
				// receives a negative unit id.
				if (save.IdScheduleEntity < 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Organizer.NullUnitID"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Information);
					return false;
				}
			}
			else
			{
				save.EntityType = (short) EntityTypes.Company;
				// Company scope is always stored with id 1, matching the entity built in the
				// finish handler.
				save.IdScheduleEntity = 1;
			}

			// Days are added Monday to Sunday, and the first rejecting day stops the rest. Later
			// days are not validated on that attempt.
			if (!AddDayShifts(CanvMo, ref save))
				return false;
			if (!AddDayShifts(CanvTu, ref save))
				return false;
			if (!AddDayShifts(CanvWe, ref save))
				return false;
			if (!AddDayShifts(CanvTh, ref save))
				return false;
			if (!AddDayShifts(CanvFr, ref save))
				return false;
			if (!AddDayShifts(CanvSa, ref save))
				return false;
			if (!AddDayShifts(CanvSu, ref save))
				return false;

			string msg="";
			if (CheckOverlap(save, out msg))
			{
				TorlafenMessageBox.Show(msg, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			return true;
		}
		/// <summary>
		/// All shifts of the week are sorted together by start hour. Each one is compared only with
		/// the one right after it in that order, so a start earlier than the previous stop counts
		/// as an overlap. Returns true when an overlap is found, with msg naming both shifts.
		/// </summary>
		private bool CheckOverlap(BaseShiftsSave save, out string msg)
		{
			// Copies the values into a new list, so sorting does not reorder save.Shifts.
			List<BaseShiftData> shifts = new List<BaseShiftData>(save.Shifts.Values);
			//sortujemy według czasu początku zmiany
			shifts.Sort(CompareByTime);
			//systematycznie sprawdzamy czy aktualna zmiana nie najeżdża na następną
			int count = shifts.Count;
			for (int i = 0; i < count; i++)
			{
				BaseShiftData curr = shifts[i];
				// The last shift has no successor and fails the null test below. A week with zero
				// or one active shift therefore never reports an overlap.
				BaseShiftData next = i < count - 1 ? shifts[i + 1] : null;

				// Example: Monday 07:00–15:00 and Tuesday 06:00–14:00 sort with Tuesday first.
				// Monday's 07:00 start is before Tuesday's 14:00 stop, so an overlap is reported.
				if (curr != null && next != null && next.StartHour.Value < curr.StopHour.Value)
				{
					// Weekdays are looked up in WeekDays.Dict by their short value, and the shift
					// numbers come from OrderNumber.
					msg = string.Format(LC.Localizer["Organizer.ErrorShiftsDefinition"],
						WeekDays.Dict[(short) curr.DayOfWeek], curr.OrderNumber, 
						WeekDays.Dict[(short) next.DayOfWeek], next.OrderNumber);
					return true;
				}
			}
			msg = "";
			return false;
		}

		private void WizardShift_HelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Opens the help topic keyed by this form's name.
			AGS.ShowHelp(this, "FWizShift");
		}
		private void WizardShift_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only the scope page is checked on Next. Day pages move on freely and are checked at
			// Finish.
			if (WizardShift.SelectedPage == this.WizardPageAllShifts)
				if (RbOrgUnit.Checked && ComboBoxUnit.SelectedUnitId < 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Organizer.NullUnitID"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					// Cancelling keeps the wizard on the scope page until a unit is chosen.
					e.Cancel = true;
					return;
				}
		}
		/// <summary>
		/// Fires on leaving a day page in either direction. The times of the page being left become
		/// defaults for the following day. Sunday has no following day.
		/// </summary>
		private void WizardShift_WizardPageChanged(object sender, WizardPageChangeEventArgs e)
		{
			WizardPage nextpage=e.NewPage;
			if (e.OldPage==WizardPageMonday)
			{
				// Example: leaving Monday with shift 1 at 06:00–14:00 copies those times to
				// Tuesday's shift 1, unless Tuesday's shift 1 is already active.
				SetPickers(CanvMo,CanvTu);
			}
			if (e.OldPage == WizardPageTuesday)
			{
				SetPickers(CanvTu, CanvWe);
			}
			if (e.OldPage == WizardPageWednesday)
			{
				SetPickers(CanvWe, CanvTh);
			}
			if (e.OldPage == WizardPageThursday)
			{
				SetPickers(CanvTh, CanvFr);
			}
			if (e.OldPage == WizardPageFriday)
			{
				SetPickers(CanvFr, CanvSa);
			}
			if (e.OldPage == WizardPageSaturday)
			{
				SetPickers(CanvSa, CanvSu);
			}
		}
		/// <summary>
		/// Only shifts not yet active on the target day are overwritten, so times the user already
		/// enabled there are kept.
		/// </summary>
		private void SetPickers(Organizer.EditDayShitfCanv from, Organizer.EditDayShitfCanv to)
		{
			// Activity flags are not copied, so the copied times stay unused until the user
			// enables that shift.
			if (!to.ActiveSh1)
			{
				to.Start1 = from.Start1;
				to.Stop1 = from.Stop1;
			}

			if (!to.ActiveSh2)
			{
				to.Start2 = from.Start2;
				to.Stop2 = from.Stop2;
			}

			if (!to.ActiveSh3)
			{
				to.Start3 = from.Start3;
				to.Stop3 = from.Stop3;
			}

		}

		private void DTStart_ValueChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Equal start hours compare as 0. List.Sort is not stable, so the order of shifts that
		/// start together is not fixed.
		/// </summary>
		private static int CompareByTime(BaseShiftData a, BaseShiftData b)
		{
			BaseShiftData ash = a;
			BaseShiftData bsh = b;
			// Relies on the comparison operators of StartHour's type. If that type is nullable, a
			// null on either side makes both tests false, and the pair compares as equal.
			if (ash.StartHour > bsh.StartHour)
				return 1;
			if (ash.StartHour < bsh.StartHour)
				return -1;
			return 0;
		}
		#endregion

		#region Inicjowanie komponentów
		/// <summary>
		/// Disposes the designer's component container, which ComboBoxUnit was created with, before
		/// the base form disposes its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The order of WizardPages fixes the flow: welcome, scope, then Monday to Sunday.
		/// RbAllCompany starts checked, and ComboBoxUnit starts disabled with unit id -1. Every
		/// canvas starts with all three shifts inactive, with times 07–15, 15–23 and 23–07.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.WizardPageSunday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageSaturday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageFriday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageThursday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageWednesday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageTuesday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageMonday = new DevComponents.DotNetBar.WizardPage();
			this.WizardPageAllShifts = new DevComponents.DotNetBar.WizardPage();
			this.ComboBoxUnit = new Torlafen.CommonComp.ComboTreeUnits(components);
			this.RbOrgUnit = new System.Windows.Forms.RadioButton();
			this.RbAllCompany = new System.Windows.Forms.RadioButton();
			this.WizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
			this.LabelWelcome = new System.Windows.Forms.Label();
			this.LabelDesc = new System.Windows.Forms.Label();
			this.LabelNextInfo = new System.Windows.Forms.Label();
			this.WizardShift = new DevComponents.DotNetBar.Wizard();
			this.CanvMo = new EditDayShitfCanv();
			this.CanvTu = new Torlafen.Organizer.EditDayShitfCanv();
			this.CanvWe = new Torlafen.Organizer.EditDayShitfCanv();
			this.CanvTh = new Torlafen.Organizer.EditDayShitfCanv();
			this.CanvFr = new Torlafen.Organizer.EditDayShitfCanv();
			this.CanvSa = new Torlafen.Organizer.EditDayShitfCanv();
			this.CanvSu = new Torlafen.Organizer.EditDayShitfCanv();
			this.WizardPageSunday.SuspendLayout();
			this.WizardPageSaturday.SuspendLayout();
			this.WizardPageFriday.SuspendLayout();
			this.WizardPageThursday.SuspendLayout();
			this.WizardPageWednesday.SuspendLayout();
			this.WizardPageTuesday.SuspendLayout();
			this.WizardPageMonday.SuspendLayout();
			this.WizardPageAllShifts.SuspendLayout();
			this.WizardPageWelcome.SuspendLayout();
			this.WizardShift.SuspendLayout();
			this.SuspendLayout();
			// 
			// WizardPageSunday
			// 
			// 
			// 
			// 
			this.WizardPageSunday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageSunday.AntiAlias = false;
			this.WizardPageSunday.Controls.Add(this.CanvSu);
			this.WizardPageSunday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageSunday.Name = "WizardPageSunday";
			this.WizardPageSunday.PageDescription = "< Wizard step description >";
			this.WizardPageSunday.PageTitle = "< Wizard step title >";
			this.WizardPageSunday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageSunday.Style.Class = "";
			this.WizardPageSunday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageSunday.StyleMouseDown.Class = "";
			this.WizardPageSunday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageSunday.StyleMouseOver.Class = "";
			this.WizardPageSunday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageSunday.TabIndex = 15;
			// 
			// WizardPageSaturday
			// 
			// 
			// 
			// 
			this.WizardPageSaturday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageSaturday.AntiAlias = false;
			this.WizardPageSaturday.Controls.Add(this.CanvSa);
			this.WizardPageSaturday.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageSaturday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageSaturday.Name = "WizardPageSaturday";
			this.WizardPageSaturday.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageSaturday.PageDescription = "< Wizard step description >";
			this.WizardPageSaturday.PageTitle = "< Wizard step title >";
			this.WizardPageSaturday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageSaturday.Style.Class = "";
			this.WizardPageSaturday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageSaturday.StyleMouseDown.Class = "";
			this.WizardPageSaturday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageSaturday.StyleMouseOver.Class = "";
			this.WizardPageSaturday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageSaturday.TabIndex = 14;
			// 
			// WizardPageFriday
			// 
			// 
			// 
			// 
			this.WizardPageFriday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageFriday.AntiAlias = false;
			this.WizardPageFriday.Controls.Add(this.CanvFr);
			this.WizardPageFriday.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageFriday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageFriday.Name = "WizardPageFriday";
			this.WizardPageFriday.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageFriday.PageDescription = "< Wizard step description >";
			this.WizardPageFriday.PageTitle = "< Wizard step title >";
			this.WizardPageFriday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageFriday.Style.Class = "";
			this.WizardPageFriday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageFriday.StyleMouseDown.Class = "";
			this.WizardPageFriday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageFriday.StyleMouseOver.Class = "";
			this.WizardPageFriday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageFriday.TabIndex = 13;
			// 
			// WizardPageThursday
			// 
			// 
			// 
			// 
			this.WizardPageThursday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageThursday.AntiAlias = false;
			this.WizardPageThursday.Controls.Add(this.CanvTh);
			this.WizardPageThursday.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageThursday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageThursday.Name = "WizardPageThursday";
			this.WizardPageThursday.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageThursday.PageDescription = "< Wizard step description >";
			this.WizardPageThursday.PageTitle = "< Wizard step title >";
			this.WizardPageThursday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageThursday.Style.Class = "";
			this.WizardPageThursday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageThursday.StyleMouseDown.Class = "";
			this.WizardPageThursday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageThursday.StyleMouseOver.Class = "";
			this.WizardPageThursday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageThursday.TabIndex = 12;
			// 
			// WizardPageWednesday
			// 
			// 
			// 
			// 
			this.WizardPageWednesday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageWednesday.AntiAlias = false;
			this.WizardPageWednesday.Controls.Add(this.CanvWe);
			this.WizardPageWednesday.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageWednesday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageWednesday.Name = "WizardPageWednesday";
			this.WizardPageWednesday.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageWednesday.PageDescription = "< Wizard step description >";
			this.WizardPageWednesday.PageTitle = "< Wizard step title >";
			this.WizardPageWednesday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageWednesday.Style.Class = "";
			this.WizardPageWednesday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageWednesday.StyleMouseDown.Class = "";
			this.WizardPageWednesday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageWednesday.StyleMouseOver.Class = "";
			this.WizardPageWednesday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWednesday.TabIndex = 11;
			// 
			// WizardPageTuesday
			// 
			// 
			// 
			// 
			this.WizardPageTuesday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageTuesday.AntiAlias = false;
			this.WizardPageTuesday.Controls.Add(this.CanvTu);
			this.WizardPageTuesday.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageTuesday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageTuesday.Name = "WizardPageTuesday";
			this.WizardPageTuesday.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageTuesday.PageDescription = "< Wizard step description >";
			this.WizardPageTuesday.PageTitle = "< Wizard step title >";
			this.WizardPageTuesday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageTuesday.Style.Class = "";
			this.WizardPageTuesday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageTuesday.StyleMouseDown.Class = "";
			this.WizardPageTuesday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageTuesday.StyleMouseOver.Class = "";
			this.WizardPageTuesday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageTuesday.TabIndex = 10;
			// 
			// WizardPageMonday
			// 
			// 
			// 
			// 
			this.WizardPageMonday.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageMonday.AntiAlias = false;
			this.WizardPageMonday.Controls.Add(this.CanvMo);
			this.WizardPageMonday.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageMonday.Location = new System.Drawing.Point(7, 72);
			this.WizardPageMonday.Name = "WizardPageMonday";
			this.WizardPageMonday.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
			this.WizardPageMonday.PageDescription = "< Wizard step description >";
			this.WizardPageMonday.PageTitle = "< Wizard step title >";
			this.WizardPageMonday.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageMonday.Style.Class = "";
			this.WizardPageMonday.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageMonday.StyleMouseDown.Class = "";
			this.WizardPageMonday.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageMonday.StyleMouseOver.Class = "";
			this.WizardPageMonday.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageMonday.TabIndex = 9;
			// 
			// WizardPageAllShifts
			// 
			// 
			// 
			// 
			this.WizardPageAllShifts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageAllShifts.AntiAlias = false;
			this.WizardPageAllShifts.Controls.Add(this.ComboBoxUnit);
			this.WizardPageAllShifts.Controls.Add(this.RbOrgUnit);
			this.WizardPageAllShifts.Controls.Add(this.RbAllCompany);
			this.WizardPageAllShifts.Location = new System.Drawing.Point(7, 72);
			this.WizardPageAllShifts.Name = "WizardPageAllShifts";
			this.WizardPageAllShifts.PageDescription = "< Wizard step description >";
			this.WizardPageAllShifts.PageTitle = "< Wizard step title >";
			this.WizardPageAllShifts.Size = new System.Drawing.Size(575, 276);
			// 
			// 
			// 
			this.WizardPageAllShifts.Style.Class = "";
			this.WizardPageAllShifts.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageAllShifts.StyleMouseDown.Class = "";
			this.WizardPageAllShifts.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageAllShifts.StyleMouseOver.Class = "";
			this.WizardPageAllShifts.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageAllShifts.TabIndex = 8;
			// 
			// ComboBoxUnit
			// 
			this.ComboBoxUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBoxUnit.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.ComboBoxUnit.BackgroundStyle.Class = "TextBoxBorder";
			this.ComboBoxUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.ComboBoxUnit.ButtonDropDown.Visible = true;
			this.ComboBoxUnit.Enabled = false;
			this.ComboBoxUnit.ImageIndex = 0;
			this.ComboBoxUnit.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.ComboBoxUnit.Location = new System.Drawing.Point(226, 98);
			this.ComboBoxUnit.Name = "ComboBoxUnit";
			this.ComboBoxUnit.SelectedUnit = null;
			this.ComboBoxUnit.SelectedUnitId = -1;
			this.ComboBoxUnit.Size = new System.Drawing.Size(317, 23);
			this.ComboBoxUnit.TabIndex = 2;
			// 
			// RbOrgUnit
			// 
			this.RbOrgUnit.AutoSize = true;
			this.RbOrgUnit.Location = new System.Drawing.Point(35, 104);
			this.RbOrgUnit.Name = "RbOrgUnit";
			this.RbOrgUnit.Size = new System.Drawing.Size(185, 17);
			this.RbOrgUnit.TabIndex = 1;
			this.RbOrgUnit.Text = "Wybrana jednostka organizacyjna";
			this.RbOrgUnit.UseVisualStyleBackColor = true;
			this.RbOrgUnit.CheckedChanged += new System.EventHandler(this.RbAllCompany_CheckedChanged);
			// 
			// RbAllCompany
			// 
			this.RbAllCompany.AutoSize = true;
			this.RbAllCompany.Checked = true;
			this.RbAllCompany.Location = new System.Drawing.Point(35, 81);
			this.RbAllCompany.Name = "RbAllCompany";
			this.RbAllCompany.Size = new System.Drawing.Size(83, 17);
			this.RbAllCompany.TabIndex = 0;
			this.RbAllCompany.TabStop = true;
			this.RbAllCompany.Text = "Cały zakład";
			this.RbAllCompany.UseVisualStyleBackColor = true;
			this.RbAllCompany.CheckedChanged += new System.EventHandler(this.RbAllCompany_CheckedChanged);
			// 
			// WizardPageWelcome
			// 
			// 
			// 
			// 
			this.WizardPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.WizardPageWelcome.BackColor = System.Drawing.Color.White;
			this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
			this.WizardPageWelcome.Controls.Add(this.LabelDesc);
			this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
			this.WizardPageWelcome.InteriorPage = false;
			this.WizardPageWelcome.Location = new System.Drawing.Point(0, 0);
			this.WizardPageWelcome.Name = "WizardPageWelcome";
			this.WizardPageWelcome.Size = new System.Drawing.Size(589, 360);
			// 
			// 
			// 
			this.WizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
			this.WizardPageWelcome.Style.BackgroundImage = Torlafen.Organizer.Properties.Resources.kreator_zmiany;
			this.WizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizardPageWelcome.Style.Class = "";
			this.WizardPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageWelcome.StyleMouseDown.Class = "";
			this.WizardPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			// 
			// 
			// 
			this.WizardPageWelcome.StyleMouseOver.Class = "";
			this.WizardPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardPageWelcome.TabIndex = 7;
			// 
			// LabelWelcome
			// 
			this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
			this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
			this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
			this.LabelWelcome.Name = "LabelWelcome";
			this.LabelWelcome.Size = new System.Drawing.Size(365, 66);
			this.LabelWelcome.TabIndex = 0;
			this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
			// 
			// LabelDesc
			// 
			this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
			this.LabelDesc.Location = new System.Drawing.Point(210, 100);
			this.LabelDesc.Name = "LabelDesc";
			this.LabelDesc.Size = new System.Drawing.Size(364, 228);
			this.LabelDesc.TabIndex = 1;
			this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief desc" +
	"ription of the process wizard is covering.>";
			// 
			// LabelNextInfo
			// 
			this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
			this.LabelNextInfo.Location = new System.Drawing.Point(210, 337);
			this.LabelNextInfo.Name = "LabelNextInfo";
			this.LabelNextInfo.Size = new System.Drawing.Size(364, 13);
			this.LabelNextInfo.TabIndex = 2;
			this.LabelNextInfo.Text = "To continue, click Next.";
			// 
			// WizardShift
			// 
			this.WizardShift.Cursor = System.Windows.Forms.Cursors.Default;
			this.WizardShift.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WizardShift.FinishButtonAlwaysVisible = true;
			this.WizardShift.FinishButtonTabIndex = 3;
			// 
			// 
			// 
			this.WizardShift.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.WizardShift.FooterStyle.BackColorGradientAngle = 90;
			this.WizardShift.FooterStyle.BackgroundImage = Torlafen.Organizer.Properties.Resources.LogoTTsm32_10;
			this.WizardShift.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
			this.WizardShift.FooterStyle.BorderBottomWidth = 1;
			this.WizardShift.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardShift.FooterStyle.BorderLeftWidth = 1;
			this.WizardShift.FooterStyle.BorderRightWidth = 1;
			this.WizardShift.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardShift.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.WizardShift.FooterStyle.BorderTopWidth = 1;
			this.WizardShift.FooterStyle.Class = "";
			this.WizardShift.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardShift.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardShift.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardShift.FormAcceptButton = DevComponents.DotNetBar.eWizardFormAcceptButton.Finish;
			this.WizardShift.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.WizardShift.HeaderImage = Torlafen.Organizer.Properties.Resources.kreator_zmiany1;
			// 
			// 
			// 
			this.WizardShift.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.WizardShift.HeaderStyle.BackColorGradientAngle = 90;
			this.WizardShift.HeaderStyle.BackgroundImage = Torlafen.Organizer.Properties.Resources.WizDes01;
			this.WizardShift.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
			this.WizardShift.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.WizardShift.HeaderStyle.BorderBottomWidth = 1;
			this.WizardShift.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.WizardShift.HeaderStyle.BorderLeftWidth = 1;
			this.WizardShift.HeaderStyle.BorderRightWidth = 1;
			this.WizardShift.HeaderStyle.BorderTopWidth = 1;
			this.WizardShift.HeaderStyle.Class = "";
			this.WizardShift.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.WizardShift.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.WizardShift.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.WizardShift.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.WizardShift.Location = new System.Drawing.Point(0, 0);
			this.WizardShift.Name = "WizardShift";
			this.WizardShift.Size = new System.Drawing.Size(589, 406);
			this.WizardShift.TabIndex = 0;
			this.WizardShift.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizardPageWelcome,
            this.WizardPageAllShifts,
            this.WizardPageMonday,
            this.WizardPageTuesday,
            this.WizardPageWednesday,
            this.WizardPageThursday,
            this.WizardPageFriday,
            this.WizardPageSaturday,
            this.WizardPageSunday});
			this.WizardShift.WizardPageChanged += new DevComponents.DotNetBar.WizardPageChangeEventHandler(this.WizardShift_WizardPageChanged);
			this.WizardShift.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardShift_CancelButtonClick);
			this.WizardShift.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardShift_NextButtonClick);
			this.WizardShift.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardShift_FinishButtonClick);
			this.WizardShift.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardShift_HelpButtonClick);
			// 
			// CanvMo
			// 
			this.CanvMo.ActiveSh1 = false;
			this.CanvMo.ActiveSh2 = false;
			this.CanvMo.ActiveSh3 = false;
			this.CanvMo.DayName = "Poniedziałek";
			this.CanvMo.DayOfWeek=DayOfWeek.Monday;
			this.CanvMo.Location = new System.Drawing.Point(77, 6);
			this.CanvMo.Name = "CanvMo";
			this.CanvMo.Size = new System.Drawing.Size(420, 265);
			this.CanvMo.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvMo.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvMo.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvMo.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvMo.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvMo.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvMo.TabIndex = 0;
			// 
			// CanvTu
			// 
			this.CanvTu.ActiveSh1 = false;
			this.CanvTu.ActiveSh2 = false;
			this.CanvTu.ActiveSh3 = false;
			this.CanvTu.DayName = "Wtorek";
			this.CanvTu.DayOfWeek = DayOfWeek.Tuesday;
			this.CanvTu.Location = new System.Drawing.Point(77, 6);
			this.CanvTu.Name = "CanvTu";
			this.CanvTu.Size = new System.Drawing.Size(420, 265);
			this.CanvTu.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvTu.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvTu.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvTu.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvTu.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvTu.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvTu.TabIndex = 1;
			// 
			// CanvWe
			// 
			this.CanvWe.ActiveSh1 = false;
			this.CanvWe.ActiveSh2 = false;
			this.CanvWe.ActiveSh3 = false;
			this.CanvWe.DayName = "Środa";
			this.CanvWe.DayOfWeek = DayOfWeek.Wednesday;
			this.CanvWe.Location = new System.Drawing.Point(77, 6);
			this.CanvWe.Name = "CanvWe";
			this.CanvWe.Size = new System.Drawing.Size(420, 265);
			this.CanvWe.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvWe.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvWe.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvWe.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvWe.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvWe.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvWe.TabIndex = 1;
			// 
			// CanvTh
			// 
			this.CanvTh.ActiveSh1 = false;
			this.CanvTh.ActiveSh2 = false;
			this.CanvTh.ActiveSh3 = false;
			this.CanvTh.DayName = "Czwartek";
			this.CanvTh.DayOfWeek = DayOfWeek.Thursday;
			this.CanvTh.Location = new System.Drawing.Point(77, 6);
			this.CanvTh.Name = "CanvTh";
			this.CanvTh.Size = new System.Drawing.Size(420, 265);
			this.CanvTh.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvTh.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvTh.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvTh.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvTh.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvTh.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvTh.TabIndex = 1;
			// 
			// CanvFr
			// 
			this.CanvFr.ActiveSh1 = false;
			this.CanvFr.ActiveSh2 = false;
			this.CanvFr.ActiveSh3 = false;
			this.CanvFr.DayName = "Piątek";
			this.CanvFr.DayOfWeek = DayOfWeek.Friday;
			this.CanvFr.Location = new System.Drawing.Point(77, 6);
			this.CanvFr.Name = "CanvFr";
			this.CanvFr.Size = new System.Drawing.Size(420, 265);
			this.CanvFr.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvFr.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvFr.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvFr.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvFr.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvFr.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvFr.TabIndex = 1;
			// 
			// CanvSa
			// 
			this.CanvSa.ActiveSh1 = false;
			this.CanvSa.ActiveSh2 = false;
			this.CanvSa.ActiveSh3 = false;
			this.CanvSa.DayName = "Sobota";
			this.CanvSa.DayOfWeek = DayOfWeek.Saturday;
			this.CanvSa.Location = new System.Drawing.Point(77, 6);
			this.CanvSa.Name = "CanvSa";
			this.CanvSa.Size = new System.Drawing.Size(420, 265);
			this.CanvSa.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvSa.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvSa.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvSa.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvSa.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvSa.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvSa.TabIndex = 1;
			// 
			// CanvSu
			// 
			this.CanvSu.ActiveSh1 = false;
			this.CanvSu.ActiveSh2 = false;
			this.CanvSu.ActiveSh3 = false;
			this.CanvSu.DayName = "Niedziela";
			this.CanvSu.DayOfWeek = DayOfWeek.Sunday;
			this.CanvSu.Location = new System.Drawing.Point(77, 6);
			this.CanvSu.Name = "CanvSu";
			this.CanvSu.Size = new System.Drawing.Size(420, 265);
			this.CanvSu.Start1 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvSu.Start2 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvSu.Start3 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvSu.Stop1 = new System.DateTime(2011, 8, 26, 15, 0, 0, 0);
			this.CanvSu.Stop2 = new System.DateTime(2011, 8, 26, 23, 0, 0, 0);
			this.CanvSu.Stop3 = new System.DateTime(2011, 8, 26, 7, 0, 0, 0);
			this.CanvSu.TabIndex = 1;

			// 
			// FWizShift
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(589, 406);
			this.Controls.Add(this.WizardShift);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FWizShift";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FWizShift";
			this.WizardPageSunday.ResumeLayout(false);
			this.WizardPageSaturday.ResumeLayout(false);
			this.WizardPageFriday.ResumeLayout(false);
			this.WizardPageThursday.ResumeLayout(false);
			this.WizardPageWednesday.ResumeLayout(false);
			this.WizardPageTuesday.ResumeLayout(false);
			this.WizardPageMonday.ResumeLayout(false);
			this.WizardPageAllShifts.ResumeLayout(false);
			this.WizardPageAllShifts.PerformLayout();
			this.WizardPageWelcome.ResumeLayout(false);
			this.WizardShift.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}

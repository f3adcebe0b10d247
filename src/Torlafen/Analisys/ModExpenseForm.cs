/*
 * A dialog for adding a vehicle expense or editing an existing CostItem. The edit constructor
 * copies the item into the controls through FillControls. Choosing an expense type shows that
 * type's extra panel (canvas), which CreateCanvas builds on first use; only the fuel type has one.
 * On OK, CheckData checks the controls and writes them back into mItem, which ModItem returns. For
 * new entries, changing the car, type, date or time refreshes the fuel canvas odometer through
 * SetOdometer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using Torlafen.Utils.CommonClasses.Expences;

namespace Torlafen.Analisys
{
	public partial class ModExpenseForm : Form
	{
		/// <summary>
		/// The record being edited. It is null for a new entry until CheckData creates one.
		/// </summary>
		private CostItem mItem;
		/// <summary>
		/// Only GetVehicleName uses this. The as-cast gives null for another cache type, and
		/// GetVehicleName then returns "".
		/// </summary>
		MeasureObjectsCache mCache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Auta) as MeasureObjectsCache;
		/// <summary>
		/// Holds one canvas per expense type, created lazily. Switching back to a type reuses its
		/// canvas and the data already entered in it.
		/// </summary>
		Dictionary<FMExpenseTypes, ICanvasExpense> mCanvasDict = new Dictionary<FMExpenseTypes, ICanvasExpense>();
		/// <summary>
		/// The canvas of the selected type, or null when that type has none.
		/// </summary>
		ICanvasExpense mCanvasEx;
		/// <summary>
		/// The car picked in this dialog, or -1 for none. SetOdometer looks up an odometer only
		/// when this is above 0.
		/// </summary>
		int mVehicleId = -1;

		public ModExpenseForm()
		{
			this.InitializeComponent();
			mItem = null;
			this.Text = LC.Localizer["Analisys.AddExpenseForm"];

			comboExpenseTypes1.RefreshCombo();
			ComboExpenseTags.RefreshCombo();
			ComboWorkers1.RefreshCombo(false, true, false);
			DateBegin.Value = DateTime.Now;
			// Only the hour, minute and second of TimeBegin are used when the date and time are
			// combined.
			TimeBegin.Value = DateTime.Now.AddHours(-1);

		}

		public ModExpenseForm(CostItem item)
		{
			this.InitializeComponent();

			mItem = item;
			this.Text = LC.Localizer["Analisys.ModExpenseForm"];
			
			comboExpenseTypes1.RefreshCombo();
			ComboExpenseTags.RefreshCombo();
			ComboWorkers1.RefreshCombo(false, true, false);
			// The combos are filled before FillControls selects values in them.
			FillControls();
		}

		private void ModExpenseForm_Load(object sender, EventArgs e)
		{

		}

		private void FillControls()
		{
			if (mItem == null)
				return;
			
			TBCar.Text = mItem.VehicleName;
			TBCar.Tag = mItem.IdVehicle;
			comboExpenseTypes1.SelectedType = (BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes)mItem.IdEType;
			ComboExpenseTags.SelectedTag = mItem.IdExpenseTag;
			// This runs after the item fields are read, so the fuel canvas is built from the
			// item's ExtraParams.
			FillCanvas(comboExpenseTypes1.SelectedType);
			DateBegin.Value = mItem.Date.ToLocalTime();
			TimeBegin.Value = mItem.Date.ToLocalTime();
			TBName.Text = mItem.ExtraParams.ExpenseName;
			TBCost.Text = mItem.Cost.HasValue ? mItem.Cost.Value.ToString("F2") : "";
			TBInvoiceNr.Text = mItem.ExtraParams.InvoiceNumber;
			TBInfo.Text = mItem.ExtraParams.ExpenseInfo;
			ComboWorkers1.SelectedID = mItem.idWorker;
			TBIle.Text = mItem.Quantity.HasValue ? mItem.Quantity.Value.ToString("F2") : "";
		}

		void FillCanvas(FMExpenseTypes? type)
		{
		   // Every canvas is hidden first, so only the selected type's canvas becomes visible.
		   AllCanvVisible(false);

		   if (type.HasValue && mCanvasDict.ContainsKey(type.Value))
		   {
			 mCanvasEx = mCanvasDict[type.Value] as ICanvasExpense;
			 mCanvasEx.CanvasVisible(true);
			 return;
		   }
			
		   mCanvasEx = null;
		   if (!type.HasValue)
			  return;

		   // A type with no case in CreateCanvas leaves mCanvasEx null.
		   CreateCanvas(type.Value);

		}

		void CreateCanvas(FMExpenseTypes type)
		{
			switch (type)
			{
				case FMExpenseTypes.Tankowanie:
					// New entries get an empty fuel canvas; an edited entry passes its ExtraParams
					// when they are fuel parameters.
					CanvFuelEx canv = new CanvFuelEx(mItem != null ? mItem.ExtraParams as Torlafen.Utils.CommonClasses.Expences.FuelExpenceParams : null);
					this.Controls.Add(canv);
					canv.Dock = DockStyle.Bottom;
					// BringToFront makes the canvas dock after okCancelLogo1, so it sits above the
					// OK/Cancel strip.
					canv.BringToFront();
					mCanvasDict.Add(type, canv);
					mCanvasEx = canv;
					canv.Visible = true;
					break;
			}
		}

		void AllCanvVisible(bool isVisible)
		{
			foreach (ICanvasExpense item in mCanvasDict.Values)
			  item.CanvasVisible(isVisible);
		}

		#region
		private string GetVehicleName(int id)
		{
			if (mCache == null)
				return "";

			MeasureObjectObj vehicle = mCache.TryGetItem(id);
			
			if (vehicle == null)
				return "";

			return string.Format("{0}", vehicle.Name);
		}

		private bool CheckData()
		{
		  // A new entry gets its record here. Fields set before a later check fails stay in it.
		  if (mItem == null)
			 mItem = new CostItem();

		  if (TBCar.Text == "")
		  {
			 TorlafenMessageBox.Show(LC.Localizer["Analisys.NotSelectedCar"], LC.Localizer["Messages.Warning"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
			 return false;
		  }

		  // A non-empty TBCar always comes with an int id in Tag, set by FillControls or by the
		  // car chooser.
		  mItem.IdVehicle = (int)TBCar.Tag;
		  mItem.VehicleName = GetVehicleName(mItem.IdVehicle);

		  if (comboExpenseTypes1.SelectedType.HasValue)
			 mItem.IdEType = (int)comboExpenseTypes1.SelectedType.Value;
		  else
		  {
			 TorlafenMessageBox.Show(LC.Localizer["Analisys.NotSelExpenseType"], LC.Localizer["Messages.Warning"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
			 return false;
		  }

		  mItem.ExpenseType = ExpenseTypesDict.TryGet((FMExpenseTypes)mItem.IdEType);
		  // ExtraParams is rebuilt from the type. The edited item's extra fields survive only
		  // where the code below or the canvas sets them again.
		  mItem.ExtraParams = ExtraExpenseParams.CreateExtraParams((FMExpenseTypes)mItem.IdEType);

		  if (ComboExpenseTags.SelectedTag.HasValue)
		  {
			  mItem.IdExpenseTag = ComboExpenseTags.SelectedTag.Value;
			  mItem.ExpenseTagName = ComboExpenseTags.SelectedName;
		  }
		  else
		  {
			  mItem.IdExpenseTag = -1;
			  mItem.ExpenseTagName = null;
		  }

		  DateTime date = DateBegin.Value;
		  DateTime time = TimeBegin.Value;
		  // The date comes from DateBegin and the time of day from TimeBegin; milliseconds are
		  // dropped.
		  mItem.Date = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, DateTimeKind.Local);

		  mItem.ExtraParams.ExpenseName = TBName.Text.Trim();

		  double tempCost = 0;
		  try
		  {
			tempCost = Convert.ToDouble(TBCost.Text);
		  }
		  catch (Exception)
		  {
			 TorlafenMessageBox.Show(LC.Localizer["Analisys.CostError"], LC.Localizer["Messages.Warning"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
			 return false;
		  }
		  mItem.Cost = Math.Round(tempCost, 2);

		  tempCost = 0;
		  try
		  {
			 tempCost = Convert.ToDouble(TBIle.Text);
		  }
		  catch (Exception)
		  {
			 TorlafenMessageBox.Show(LC.Localizer["Analisys.QuantityError"], LC.Localizer["Messages.Warning"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
			 return false;
		  }
		  mItem.Quantity = Math.Round(tempCost, 2);

		  mItem.ExtraParams.InvoiceNumber = TBInvoiceNr.Text;
		  mItem.ExtraParams.ExpenseInfo = TBInfo.Text;
		  mItem.idWorker = ComboWorkers1.SelectedID;

		  // A worker id of 0 is stored as null.
		  if (mItem.idWorker.HasValue && mItem.idWorker.Value == 0)
			 mItem.idWorker = null;

		  if (mCanvasEx != null)
		  {
			 // The canvas checks its own fields first, then copies them into the new ExtraParams.
			 if (!mCanvasEx.CheckData())
				return false;
			 mCanvasEx.SetupExtraParams(mItem.ExtraParams);
		  }

		  return true;
		}

		public CostItem ModItem
		{
		  get { return mItem; }
		}
	   #endregion
	  
		#region UILogo
		private void okCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			if (!CheckData())
			{
				// Setting DialogResult to None keeps the form open so the user can correct the
				// input.
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
		}
		#endregion

		#region Car
		private void BtnAppointments_Click(object sender, EventArgs e)
		{
			FormChoiceCar FCar = new FormChoiceCar();
			FCar.InitContent();
			if (FCar.ShowDialog() == DialogResult.OK)
			{
				TBCar.Text = FCar.SelectedCar.MOName;
				TBCar.Tag = FCar.SelectedCar.IdMO;
				mVehicleId = FCar.SelectedCar.IdMO;
				SetOdometer();
			}
		}

		private void buttonX3_Click(object sender, EventArgs e)
		{
			TBCar.Text = "";
			TBCar.Tag = null;
			mVehicleId = -1;
			SetOdometer();
		}
		#endregion

		#region combo
		private void comboExpenseTypes1_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillCanvas(comboExpenseTypes1.SelectedType);
			SetOdometer();
		}

		private void SetOdometer()
		{
			// Edited entries never get an odometer filled in.
			if (mItem != null)
				return;

			// The reading is reset to 0 first, so a stale value does not stay when there is no car
			// or no reading.
			if (mCanvasEx != null)
				mCanvasEx.SetOdometer(0);

			if (comboExpenseTypes1.SelectedType.HasValue)
			{
				switch(comboExpenseTypes1.SelectedType.Value)
				{
					case FMExpenseTypes.Tankowanie:
						if (mCanvasEx != null && mVehicleId > 0)
						{
							 DateTime date = DateBegin.Value;
							 DateTime time = TimeBegin.Value;
							 DateTime forDate = new DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, DateTimeKind.Local);

							 // A null or zero reading leaves the canvas at 0.
							 double odo = AGS.GetOdometer(mVehicleId, forDate) ?? 0;
							 if (odo > 0)
								mCanvasEx.SetOdometer(odo);
						}
						break;	
					
				}
			}
		}

		private void DateBegin_ValueChanged(object sender, EventArgs e)
		{
			SetOdometer();
		}

		private void TimeBegin_ValueChanged(object sender, EventArgs e)
		{
			SetOdometer();
		}
		#endregion
	}
}

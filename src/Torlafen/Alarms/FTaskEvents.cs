/*
 * Shows scheduled task events for vehicles, with buttons to view, filter and change them. Choosing
 * a unit in the tree fills the vehicle list on the left. Choosing a vehicle stores its id in
 * ActIndex, and RefreshList then loads that vehicle's tasks through BaseTaskEventRead, filtered by
 * the state flags in mFilter and the optional user id in mUserFilter. Selecting a task row sets
 * mActTask, shows its Info and updates the buttons through EnableButtons, which also reads
 * mAccessGranted from SetGrants. Toolbar actions open dialogs or delete a task, then call
 * RefreshList, which rebuilds every row and reselects the previous task by id. Object counts go
 * out through ContentNotify.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;
using XPTable.Events;
using DevComponents.DotNetBar;
using Torlafen.BaseForms;

namespace Torlafen.Alarms
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Zdarzenia harmonogramu zadań
	/// </summary>
	public class FTaskEvents : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Static, so it is shared by every instance of this form, and setting Info on one instance
		/// changes what all of them return.
		/// </summary>
		private static FormInfo mFormInfo;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// A value of -1 means no unit is selected.
		/// </summary>
		private int mActUnit = -1;
		/// <summary>
		/// A value of -1 means no user filter. RefreshList treats any value up to 0 the same way.
		/// </summary>
		private int mUserFilter = -1;
		/// <summary>
		/// These default flags must match the buttons checked in the designer: new and started
		/// shown, closed hidden.
		/// </summary>
		private TaskFilter mFilter = TaskFilter.NewTasks | TaskFilter.InProgress;
		/// <summary>
		/// The task behind the single selected row, or null when none is selected. Action handlers
		/// and EnableButtons read it, and RefreshList resets it on every reload.
		/// </summary>
		private TaskEventObj mActTask;
		/// <summary>
		/// Stays false until SetGrants runs. EnableButtons combines it with its other conditions,
		/// so no editing button turns on without it.
		/// </summary>
		private bool mAccessGranted;
		#region Kontrolki Wizualne
		private DevComponents.DotNetBar.Bar ToolBar;
		private DevComponents.DotNetBar.ButtonItem BItemNewTask;
		private DevComponents.DotNetBar.ButtonItem BItemModTask;
		private DevComponents.DotNetBar.ButtonItem BItemDelTask;
		private DevComponents.DotNetBar.ButtonItem BItemHelp;
		/// <summary>
		/// Its SelectionChanged event is wired to AdvTreeJO_AfterNodeSelect, which is the only
		/// place mActUnit changes.
		/// </summary>
		private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox TBoxFilter;
		private System.Windows.Forms.Label LabelSearch;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		private DevComponents.DotNetBar.PanelEx panelEx2;
		private Torlafen.Kernel.BevelLine BLineTaskList;
		private Torlafen.CommonComp.MObjectList VehiclesList;
		private DevComponents.DotNetBar.ButtonItem BItemShowClosed;
		/// <summary>
		/// Each row's Tag holds the TaskEventObj it was built from, and TaskList_SelectionChanged
		/// reads it back from there.
		/// </summary>
		private Table TasksList;
		private ColumnModel TableColumns;
		private ImageColumn ColIcon;
		private TextColumn ColUser;
		private TextColumn ColExpire;
		private TextColumn ColTask;
		private TableModel TableRows;
		private DevComponents.DotNetBar.ButtonItem BItemCloseTask;
		private DevComponents.DotNetBar.ButtonItem BItemTaskTypes;
		internal DevComponents.DotNetBar.PanelEx panelEx3;
		private Torlafen.Kernel.BevelLine BLineInfo;
		private Torlafen.Kernel.GMarkupLabel TBoxInfo;
		private TextColumn ColStart;
		/// <summary>
		/// Empty after the designer runs. ChangeColors adds four flag images, and RefreshList picks
		/// one for each task by its state.
		/// </summary>
		private ImageList ImageListStates;
		private TextColumn ColStop;
		private DevComponents.DotNetBar.ButtonItem BItemStartTask;
		private DevComponents.DotNetBar.ButtonItem BItemShowNormal;
		private DevComponents.DotNetBar.ButtonItem BItemShowStarted;
		private DevComponents.DotNetBar.ButtonItem BItemShowForUser;
		#endregion
		/// <summary>
		/// Konstruktor klasy <see cref="FTaskEvents"/>.
		/// </summary>
		public FTaskEvents()
			: base()
		{
			// Must run first, because every later call in the constructor uses controls that are
			// created here.
			InitializeComponent();
			// Must run before any list is loaded, because RefreshList indexes ImageListStates,
			// which is filled here.
			ChangeColors();
			Localize();
			// mAccessGranted is still false at this point, so every button EnableButtons controls
			// starts disabled, including the filter toggles and task types.
			EnableButtons(false);
		}
		#region Methods
		#region ILocalizable Members
		/// <summary>
		/// Metoda odpowiedzialna za lokalizację tekstów.
		/// </summary>
		public void Localize()
		{
			// Without a localizer, the designer's captions stay and no hints are added.
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["FleetMgr.FTaskEventsTitle"];
				LabelSearch.Text = LC.Localizer["Common.Search_"];
				BLineTaskList.Text = LC.Localizer["AlarmMod.BLineTaskList"];
				BLineInfo.Text = LC.Localizer["AlarmMod.BLineInfo"];
				ColExpire.Text = LC.Localizer["AlarmMod.TaskColExpire"];
				ColTask.Text = LC.Localizer["AlarmMod.TaskColTask"];
				ColUser.Text = LC.Localizer["AlarmMod.TaskColUser"];
				ColStart.Text = LC.Localizer["AlarmMod.TaskColStart"];
				ColStop.Text = LC.Localizer["AlarmMod.TaskColStop"];
				//hints
				AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);
				AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);
				AddHint(BItemNewTask, LC.Localizer["AlarmMod.NewTaskTitle"], "", LC.Localizer["AlarmMod.NewTaskHint"]);
				AddHint(BItemDelTask, LC.Localizer["AlarmMod.DelTaskTitle"], "", LC.Localizer["AlarmMod.DelTaskHint"]);
				AddHint(BItemModTask, LC.Localizer["AlarmMod.ModTaskTitle"], "", LC.Localizer["AlarmMod.ModTaskHint"]);
				AddHint(BItemStartTask, LC.Localizer["AlarmMod.StartTaskTitle"], "", LC.Localizer["AlarmMod.StartTaskHint"]);
				AddHint(BItemCloseTask, LC.Localizer["AlarmMod.CloseTaskTitle"], "", LC.Localizer["AlarmMod.CloseTaskHint"]);
				AddHint(BItemShowNormal, LC.Localizer["AlarmMod.ShowNormalTitle"], "", LC.Localizer["AlarmMod.ShowNormalHint"]);
				AddHint(BItemShowStarted, LC.Localizer["AlarmMod.ShowStartedTitle"], "", LC.Localizer["AlarmMod.ShowStartedHint"]);
				AddHint(BItemShowClosed, LC.Localizer["AlarmMod.ShowClosedTitle"], "", LC.Localizer["AlarmMod.ShowClosedHint"]);
				AddHint(BItemShowForUser, LC.Localizer["AlarmMod.ShowForUserTitle"], "", LC.Localizer["AlarmMod.ShowForUserdHint"]);
				AddHint(BItemTaskTypes, LC.Localizer["AlarmMod.TaskTypesTitle"], "", LC.Localizer["AlarmMod.TaskTypesHint"]);
				AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
			}
		}
		/// <summary>
		/// Lets a caller open the window already filtered to the logged-in user's tasks.
		/// </summary>
		public void ShowForUser()
		{
			// Setting Checked from code does not raise Click, so the handler is called directly to
			// apply the filter.
			BItemShowForUser.Checked = true;
			OnShowForUserClick(null, null);
		}
		#endregion ILocalizable Members
		#region IFormPlugin Members
		/// <summary>
		///	Pobiera lub ustawia informacje o komponencie
		/// </summary>
		public FormInfo Info
		{
			// Reads and writes the static field, not per-instance state.
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}
		/// <summary>
		/// Pobiera ikonę okna.
		/// </summary>
		public Icon FormIcon
		{
			// The form icon loaded from resources in InitializeComponent.
			get { return base.Icon; }
		}
		/// <summary>
		/// Pobiera obrazki okna.
		/// </summary>
		public Dictionary<EFormImage, Image> FormImages
		{
			// Callers get null rather than an empty dictionary.
			get { return null; }
		}
		/// <summary>
		/// Pobiera informację o stanie aktywnego obiektu.
		/// <remarks>Używane przez menadżer wtyczek do aktualizacji
		/// danych przesyłanych w argumentach zdarzenia <see cref="FormStateChanged"/>.
		/// </remarks>
		/// </summary>
		public override ContentNotifyArgs ActState
		{
			get
			{
				// Always null, so no active-object state is ever reported to the plugin manager.
				return null;
			}
		}
		#endregion IFormPlugin Members
		#region Metody IFormInitialize Members
		/// <summary>
		/// Metoda ma za zadanie zainicjować okno rodzajami czynności.
		/// </summary>
		/// <returns>true jeśli zakończyła się pomyślnie, false w przeciwnym przypadku</returns>
		public bool InitContent()
		{
			// Rebuilds the unit tree without passing a unit id.
			CBTreeUnits.RefreshTree();
			// Unless a unit was already chosen, mActUnit is still -1 here, so the vehicle list is
			// cleared and a count of 0 is reported.
			FillLViewVehicle();
			// Filtering by one's own tasks needs a logged-in user with a positive id.
			BItemShowForUser.Enabled = AGS.Glob.User.IdUser > 0;
			// Always returns true, whatever happened above.
			return true;
		}
		/// <summary>
		/// Przeglądanie istniejącego przewoźnika.
		/// </summary>
		/// <param name="id">Jednoznaczny identyfikator przewoźnika.</param>
		public void SetContent(int id)
		{
			// Nothing loads until a unit has been chosen. A negative id means no vehicle.
			if (id < 0 || mActUnit == -1)
				return;
			// ActIndex holds the vehicle id. RefreshList passes it to ReadList, and EnableButtons
			// checks it is above zero.
			ActIndex = id;
			RefreshList();
			// Runs after RefreshList, which has reset mActTask, so the task-dependent buttons
			// follow whatever selection the reload left.
			EnableButtons(true);
		}
		#endregion
		/// <summary>
		/// Czyści wyświetlaną zawartość z kontrolek
		/// </summary>
		private void ClearContent()
		{
			// Resets everything tied to a vehicle, so no task from the previous unit can still be
			// acted on.
			ActIndex = -1;
			mActTask = null;
			TBoxInfo.Text = "";
			TasksList.BeginUpdate();
			TasksList.TableModel.Clear();
			TasksList.EndUpdate();
			VehiclesList.SelectedVehicle = -1;
			EnableButtons(false);
			// After clearing, the count reported is the full vehicle list, not the task list.
			ObjectCount = VehiclesList.RowCount;
			// WorkerAll is sent here, while the fill and filter paths send WorkerSelected.
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.WorkerAll, ObjectCount));
		}
		/// <summary>
		/// Odświeżenie listy pojazdów.
		/// </summary>
		private void FillLViewVehicle()
		{
			// -1 means no unit, so the list is emptied instead of being loaded.
			if (mActUnit == -1)
			{
				VehiclesList.ClearList();
				ObjectCount = 0;
			}
			else
			{
				// Loads only objects of the Vehicle type for the chosen unit.
				VehiclesList.RefreshList(mActUnit, MOTypes.Vehicle);
				ObjectCount = VehiclesList.RowCount;
			}
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.WorkerSelected, ObjectCount));
		}
		/// <summary>
		/// Obsługa zdarzenia odświeżenia zawartości formatki.
		/// </summary>
		/// <param name="args">Argument zdarzenia.</param>
		public override void RefreshContent(Torlafen.Kernel.ERefreshReason reason, RefreshArgs param)
		{
			// The base class handles the notification first, and then this window applies its own
			// handling.
			base.RefreshContent(reason, param);
			// Add and delete notifications are ignored by this window.
			if (reason == ERefreshReason.DelObject || reason == ERefreshReason.AddObject)
				return; //nie reagujemy na takie zdarzenia
			switch (param.CardFile)
			{
				case CardFiles.Units:
					// The vehicle id is read before the list is refilled, then selected again, so
					// the user stays on the same vehicle.
					int id = ActIndex;
					// The current unit id is passed so the rebuilt tree is refreshed around the
					// unit already in use.
					CBTreeUnits.RefreshTree(mActUnit);
					FillLViewVehicle();
					VehiclesList.SelectedVehicle = id;
					break;
				case CardFiles.MeasureObjects:
				case CardFiles.Instruments:
					// The id variable declared in the Units case is in scope for the whole switch
					// block, so here it is assigned, not declared again.
					id = ActIndex;
					FillLViewVehicle();
					VehiclesList.SelectedVehicle = id;
					break;
				case CardFiles.Workers:
					// Worker names in the fourth column come from the workers cache, so only the
					// task rows need rebuilding.
					RefreshList();
					break;
				default:
					// Notifications carrying this application's own token are skipped for task
					// events. This window already refreshes after its own dialogs.
					if (param.Token != AGS.ApplicationToken)
					{
						if (param.CardFile == CardFiles.TaskEvents)
						{
							RefreshList();
						}
					}
					break;
			}
		}
		/// <summary>
		/// Obsługa zdarzenia komunikatu od formatki.
		/// </summary>
		/// <param name="sender">Nadawca komunikatu.</param>
		/// <param name="args">Argument zdarzenia.</param>
		public override void FormMessageProc(Form sender, FormMessageArgs args)
		{
			// The switch has only a default branch, so every message from other forms is ignored.
			switch (args.MessageType)
			{
				default:
					break;
			}
		}
		/// <summary>
		/// Formatowanie tekstu z uwzględnieniem wymogów WME JS
		/// </summary>
		/// <param name="src">Tekst źródłowy</param>
		/// <returns>Tekst sformatowany</returns>
		private string FormatText(string src)
		{
			// A null Info shows as an empty box.
			if (src == null)
				return "";
			// FormatText works on a copy of the reference, and the caller's string is never
			// changed.
			string tmp = src;
			tmp = Torlafen.Kernel.GMarkupLabel.Normalize(tmp);
			// Windows line breaks become markup breaks for the markup label. This runs after
			// Normalize, so the inserted tags are not altered by it.
			tmp = tmp.Replace("\r\n", "<br/>");
			return tmp;
		}
		///<summary>
		/// Ustala dostępność przycisków
		///</summary>
		private void EnableButtons(bool enabled)
		{
			// A new task needs a real vehicle, so the id must be above zero. Edit and close are
			// refused for closed tasks, and start only for tasks in the Normal state.
			bool isMObject = ActIndex > 0;
			BItemNewTask.Enabled = enabled && mAccessGranted && isMObject;
			BItemModTask.Enabled = (enabled && mAccessGranted) &&
				(mActTask != null) && (mActTask.State != ETaskEventState.Closed);
			// Unlike edit and close, delete does not check the state, so a closed task can still
			// be deleted.
			BItemDelTask.Enabled = enabled && mAccessGranted && (mActTask != null);
			// The three filter toggles depend only on access, not on the enabled argument, so they
			// stay usable with no vehicle selected.
			BItemShowNormal.Enabled = mAccessGranted;
			BItemShowStarted.Enabled = mAccessGranted;
			BItemShowClosed.Enabled = mAccessGranted;
			BItemStartTask.Enabled = enabled && mAccessGranted && (mActTask != null) && (mActTask.State == ETaskEventState.Normal); 
			BItemCloseTask.Enabled = (enabled && mAccessGranted) && (mActTask != null && mActTask.State != ETaskEventState.Closed);
			// Show-for-user and help are not touched here. InitContent sets the first, and the
			// designer leaves the second enabled.
			BItemTaskTypes.Enabled = mAccessGranted;
		}
		/// <summary>
		/// Zmiana kolorów kontrolek na domyślne
		/// </summary>
		private void ChangeColors()
		{
			// Background colours come from shared application constants, so this list matches
			// other lists.
			VehiclesList.BackColor = AGS.Const.ListBgColor;
			TBoxInfo.BackColor = AGS.Const.TextBoxBgColor;
			// The order of these four Images.Add calls fixes which flag each task state gets in
			// RefreshList. The filter buttons below reuse the same flags, so keep both in step.
			ImageListStates.Images.Add(Torlafen.Alarms.Properties.Resources.BlueFlag16);
			ImageListStates.Images.Add(Torlafen.Alarms.Properties.Resources.OrangeFlag16);
			ImageListStates.Images.Add(Torlafen.Alarms.Properties.Resources.GreenFlag16);
			ImageListStates.Images.Add(Torlafen.Alarms.Properties.Resources.RedFlag16);

			// These replace the Empty16 placeholder that the designer gives every button.
			BItemNewTask.Image = Torlafen.ResData.Properties.Resources.Add16;
			BItemModTask.Image = Torlafen.ResData.Properties.Resources.Edit16;
			BItemDelTask.Image = Torlafen.ResData.Properties.Resources.Delete16;
			BItemStartTask.Image = Torlafen.ResData.Properties.Resources.PlayGreen16;
			BItemCloseTask.Image = Torlafen.ResData.Properties.Resources.OK16;
			// Each filter button shows the same flag that RefreshList draws for the tasks it
			// filters.
			BItemShowNormal.Image = Torlafen.Alarms.Properties.Resources.BlueFlag16;
			BItemShowStarted.Image = Torlafen.Alarms.Properties.Resources.OrangeFlag16;
			BItemShowClosed.Image = Torlafen.Alarms.Properties.Resources.GreenFlag16;
			BItemShowForUser.Image = Torlafen.ResData.Properties.Resources.Workers16;
			BItemTaskTypes.Image = Torlafen.Alarms.Properties.Resources.TaskBoard16;
			BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16;
		}
		#region Metody uprawnień użytkownika
		/// <summary>
		/// Ustalenie uprawnień dla bieżącego użytkownika.
		/// </summary>
		/// <param name="level">Prawa dostępu.</param>
		public override bool SetGrants(EUserRightLevel level)
		{
			// Editor and Normal levels get read-only access. Every other level may change tasks
			// and task types.
			if ((level == EUserRightLevel.Editor) || (level == EUserRightLevel.Normal))
			{
				// Stored for EnableButtons to use. SetGrants does not refresh the buttons itself.
				mAccessGranted = false;
			}
			else
				mAccessGranted = true;
			// Always returns true, for every level.
			return true;
		}
		#endregion
		#region zdarzenia kontrolek
		private void LogoButtons_ClickHelp(object sender, EventArgs e)
		{
			// Opens the help topic keyed by this form's name.
			AGS.ShowHelp(this, "FTaskEvents");
		}
		private void AdvTreeJO_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			// The vehicle list is refilled before ClearContent, because ClearContent reports
			// VehiclesList.RowCount as the object count.
			mActUnit = CBTreeUnits.SelectedUnitId;
			FillLViewVehicle();
			// Also clears the vehicle selection and ActIndex, so tasks from the old unit cannot be
			// acted on.
			ClearContent();
		}
		private void VehiclesList_SelectionChanged(object sender, SelectionEventArgs e)
		{
			// An empty selection is ignored, so the shown tasks stay until another vehicle is
			// picked.
			if (e.NewSelectedIndicies.Length == 0) return;
			// SetContent returns at once for a negative id or when no unit is set.
			SetContent(VehiclesList.SelectedVehicle);
		}
		private void TBoxFilter_TextChanged(object sender, EventArgs e)
		{
			// The filter text is passed in lower case.
			VehiclesList.Filter(TBoxFilter.Text.ToLower());
			// The reported count follows the filtered rows. For example, 12 vehicles narrowed to 3
			// report 3.
			ObjectCount = VehiclesList.RowCount;
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.WorkerSelected, ObjectCount));
		}
		private void TaskList_SelectionChanged(object sender, SelectionEventArgs e)
		{
			// Details and buttons follow only a single selected row.
			if (TasksList.SelectedItems.Length == 0 || TasksList.SelectedItems.Length > 1)
				return;
			// The Tag was set by RefreshList. The as cast gives null for a row without a task.
			TaskEventObj td = TasksList.SelectedItems[0].Tag as TaskEventObj;
			if (td == null)
			{
				TBoxInfo.Text = "";
				return;
			}
			// Reselecting the task already shown skips redrawing the info and buttons.
			if (td == mActTask)
				return;
			mActTask = td;
			TBoxInfo.Text = FormatText(td.Info);
			EnableButtons(true);
		}
		private void BItemNewTask_Click(object sender, EventArgs e)
		{
			// The using block disposes the dialog whichever way it closes.
			using (FWizAddTask dlg = new FWizAddTask())
			{
				// Unit and vehicle are set before InitContent, so the wizard starts with them.
				dlg.ActUnit = mActUnit;
				dlg.IdMeasureObject = ActIndex;
				dlg.InitContent();
				// Any result other than Cancel reloads the list.
				if (dlg.ShowDialog() != DialogResult.Cancel)
				{
					RefreshList();
				}
			}
		}
		private void BItemModTask_Click(object sender, EventArgs e)
		{
			if (mActTask == null) return;
			using (FModTask dlg = new FModTask())
			{
				dlg.ActTask = mActTask;
				dlg.ActUnit = mActUnit;
				dlg.InitContent();
				// Only OK reloads here. The add wizard reloads on any result other than Cancel.
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					RefreshList();
				}
			}
		}
		private void BItemDelTask_Click(object sender, EventArgs e)
		{
			if (mActTask == null) return;
			if (TorlafenMessageBox.Show(LC.Localizer["AlarmMod.AskDefTask"], LC.Localizer["Messages.Question"],
					MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
			{
				// Deletes by id only. The object in mActTask is not sent.
				BaseTaskEventDel dlg = new BaseTaskEventDel(mActTask.IdTaskEvent);
				// The selection is dropped and the list reloaded only when the delete succeeded. A
				// failed save leaves the row in place.
				if (dlg.Save() == true)
				{
					// The reference is cleared before RefreshList, so it does not try to reselect
					// the deleted task.
					mActTask = null;
					RefreshList();
					// With mActTask now null, only the add button and the access-only buttons can
					// come back on.
					EnableButtons(true);
				}
			}
		}
		private void BItemShowClosed_Click(object sender, EventArgs e)
		{
			// Sets or clears the Closed flag to match the button. From the default
			// NewTasks|InProgress, checking it gives all three flags.
			if (BItemShowClosed.Checked)
				mFilter |= TaskFilter.Closed;
			else
				mFilter &= ~(TaskFilter.Closed);
			RefreshList();
		}
		private void OnBtnShowStartedClick(object sender, EventArgs e)
		{
			// Same pattern for the InProgress flag. Other flags in mFilter are left alone.
			if (BItemShowStarted.Checked)
				mFilter |= TaskFilter.InProgress;
			else
				mFilter &= ~(TaskFilter.InProgress);
			RefreshList();
		}
		private void OnBtnShowNormalClick(object sender, EventArgs e)
		{
			// Same pattern for the NewTasks flag. With all three buttons unchecked, none of these
			// flags is passed to ReadList.
			if (BItemShowNormal.Checked)
				mFilter |= TaskFilter.NewTasks;
			else
				mFilter &= ~(TaskFilter.NewTasks);
			RefreshList();
		}
		private void OnShowForUserClick(object sender, EventArgs e)
		{
			// While filtering by user, the unit tree and vehicle list are locked and adding is
			// off, since the rows are not tied to one vehicle.
			if (BItemShowForUser.Checked)
			{
				BItemNewTask.Enabled = false;
				CBTreeUnits.Enabled = false;
				VehiclesList.Enabled = false;
				ColUser.Text = LC.Localizer["AlarmMod.TaskColMO"];
				// InitContent enables this button only for a positive user id, so in that case
				// RefreshList sees a real filter.
				mUserFilter = AGS.Glob.User.IdUser;
			}
			else
			{
				ColUser.Text = LC.Localizer["AlarmMod.TaskColUser"];
				// -1 turns the user filter off, and the fourth column names workers again.
				mUserFilter = -1;
				CBTreeUnits.Enabled = true;
				VehiclesList.Enabled = true;
				// Adding comes back only if a vehicle is still selected and the user may change tasks.
				BItemNewTask.Enabled = mAccessGranted && (ActIndex > 0);
			}
			// The table is reloaded in both branches, so the header and the rows change together.
			RefreshList();
		}
		private void OnBtnStartTaskClick(object sender, EventArgs e)
		{
			if (mActTask == null)
				return;
			using (FChangeState dlg = new FChangeState())
			{
				dlg.ActTask = mActTask;
				dlg.InitContent();
				// A result other than OK returns inside the using block, which still disposes the
				// dialog, and the list is not reloaded.
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
			}
			RefreshList();
		}
		private void BItemCloseTask_Click(object sender, EventArgs e)
		{
			if (mActTask == null) return;
			using (FWizEndTask dlg = new FWizEndTask())
			{
				dlg.ActTask = mActTask;
				dlg.ActUnit = mActUnit;
				dlg.InitContent();
				// Same as start: only OK closes the task view and reloads the list.
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
			}
			RefreshList();
		}
		private void BItemTaskTypes_Click(object sender, EventArgs e)
		{
			using (FTaskTypes dlg = new FTaskTypes())
			{
				dlg.InitContent();
				// The list is rebuilt after a change to task types.
				if (dlg.ShowDialog() == DialogResult.OK)
					RefreshList();
			}
		}
		private void PropDocList_CellMouseDown(object sender, CellMouseEventArgs e)
		{
			// Only right clicks are handled here. Left clicks are left to the table's own
			// selection handling.
			if (e.Button == MouseButtons.Right)
			{
				// If the row that is right clicked isn't already selected, select it
				foreach (Row r in TasksList.TableModel.Selections.SelectedItems)
					if (r.Index == e.Row)
						return;
				// A right click on an unselected row moves the selection to that cell first.
				TasksList.TableModel.Selections.SelectCell(e.Row, e.Column);
			}
		}
		#endregion
		/// <summary>
		/// Odświeżenie wyświetlonych danych
		/// </summary>
		public void RefreshList()
		{
			// BeginUpdate and EndUpdate surround the whole rebuild, so the table is not redrawn
			// for each row.
			TasksList.BeginUpdate();
			TasksList.TableModel.Clear();
			// Rows are rebuilt from scratch. The previous task is kept only to find its row again
			// by IdTaskEvent, and mActTask stays null until the user or the reselection below
			// picks a row.
			TaskEventObj selectedObj = mActTask;
			mActTask = null;
			TBoxInfo.Text = "";
			int SelIdx = -1;
			// A new reader is created on every refresh. ReadList gets the vehicle id, the state
			// flags and the user filter.
			BaseTaskEventRead dlg = new BaseTaskEventRead();
			List<TaskEventObj> tasks = dlg.ReadList(ActIndex, mFilter, mUserFilter);
			// A null or empty result leaves the table empty, with no selection.
			if (tasks != null && tasks.Count > 0)
			{
				CellStyle cstyle = null;
				// The styles are built once per refresh and shared by every row that uses them.
				CellStyle cstyleNormal = new CellStyle();
				cstyleNormal.BackColor = System.Drawing.Color.White;
				CellStyle cstyleStart = new CellStyle();
				cstyleStart.BackColor = System.Drawing.Color.White;
				cstyleStart.ForeColor = System.Drawing.Color.DarkGreen;
				CellStyle cstyleStartTime = new CellStyle();
				cstyleStartTime.BackColor = System.Drawing.Color.Gold;
				cstyleStartTime.ForeColor = System.Drawing.Color.Black;
				CellStyle cstyleFatal = new CellStyle();
				cstyleFatal.BackColor = System.Drawing.Color.Red;
				cstyleFatal.ForeColor = System.Drawing.Color.White;
				CellStyle cstyleClosed = new CellStyle();
				cstyleClosed.BackColor = System.Drawing.Color.Gainsboro;
				cstyleClosed.ForeColor = System.Drawing.Color.Black;
				// Caches
				WorkersCache workerCache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
				MeasureObjectsCache MOCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
				foreach (TaskEventObj td in tasks)
				{
					Row row = new Row();
					string tagData = "";
					// Without a user filter the fourth column names the worker. With it, every row
					// belongs to the current user, so the column names the vehicle instead,
					// matching the header switch in OnShowForUserClick.
					if (mUserFilter <= 0)
					{
						// A missing cache or an unknown id leaves the cell empty rather than
						// failing.
						WorkerCacheObj wc = workerCache?.TryGetItem(td.IdUser);
						if (wc != null) tagData = wc.ToString();
					}
					else
					{
						MeasureObjectObj wc = MOCache?.TryGetItem(td.IdMeasureObject);
						if (wc != null) tagData = wc.Name;
					}
					// Both sides are cut to whole dates, so ts is a whole number of days. For
					// example, a task due in 2 days gives 172800 seconds, which is compared with
					// RemindBefore in seconds.
					TimeSpan ts = td.ExpireTime.Date - DateTime.Now.Date;
					// The checks run in a fixed order. An overdue task that is not closed is red
					// even if it was started or a reminder is due. The gold reminder style applies
					// only to tasks still in the Normal state. Due today gives ts of 0, so any
					// positive RemindBefore turns it gold.
					if (td.State != ETaskEventState.Closed && td.ExpireTime.Date < DateTime.Now.Date)
						cstyle = cstyleFatal;
					else if ((ts.TotalSeconds < td.RemindBefore) && (td.State == ETaskEventState.Normal))
						cstyle = cstyleStartTime;
					else if (td.State == ETaskEventState.Closed)
						cstyle = cstyleClosed;
					else if (td.State == ETaskEventState.InProgress)
						cstyle = cstyleStart;
					else cstyle = cstyleNormal;
					// The cell order must match the column order: icon, due date, task, worker or
					// vehicle, start, stop. The image index is the state value minus one, so a
					// state with value 1 uses the first flag added in ChangeColors.
					row.Cells.AddRange(new XPTable.Models.Cell[] {
						new XPTable.Models.Cell("", ImageListStates.Images[((int)td.State)-1], cstyle),
						new XPTable.Models.Cell(td.ExpireTime.ToString("yyyy-MM-dd"), cstyle),
						new XPTable.Models.Cell(td.Name,cstyle),
						new XPTable.Models.Cell(tagData, cstyle),
						new XPTable.Models.Cell(GetDateValue(td.StartTime), cstyle),
						new XPTable.Models.Cell(GetDateValue(td.StopTime), cstyle)
					});
					// The selection handler reads the task back from this Tag.
					row.Tag = td;
					row.Editable = false;
					int idx = TasksList.TableModel.Rows.Add(row);
					// Tasks are matched by IdTaskEvent, because ReadList returns new objects and a
					// reference comparison would never find the old one.
					if (selectedObj != null && selectedObj.IdTaskEvent == td.IdTaskEvent)
					{
						SelIdx = idx;
					}
				}
			}
			TasksList.EndUpdate();
			// The selection is restored only after EndUpdate and only when the same task came back
			// under the current filter. Otherwise nothing is selected and the info box stays
			// empty.
			if (SelIdx >= 0)
				TasksList.TableModel.Selections.SelectCell(SelIdx, 1);
		}
		/// <summary>
		/// A missing date shows as an empty cell. A present date is formatted the same way as the
		/// due date column.
		/// </summary>
		private string GetDateValue(DateTime? dt)
		{
			// Nullable dates print in the same yyyy-MM-dd form as the due date.
			if (dt.HasValue)
				return dt.Value.ToString(@"yyyy-MM-dd");
			return "";
		}
		#endregion Methods

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are disposed, and only when called with disposing true.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout. The toolbar with the unit combo sits on top, the vehicle list and
		/// search box on the left, and the task table above the info panel on the right. It wires
		/// every event handler in this class and checks the New and Started filter buttons by
		/// default.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTaskEvents));
			this.ToolBar = new DevComponents.DotNetBar.Bar();
			this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
			this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.BItemNewTask = new DevComponents.DotNetBar.ButtonItem();
			this.BItemModTask = new DevComponents.DotNetBar.ButtonItem();
			this.BItemDelTask = new DevComponents.DotNetBar.ButtonItem();
			this.BItemStartTask = new DevComponents.DotNetBar.ButtonItem();
			this.BItemCloseTask = new DevComponents.DotNetBar.ButtonItem();
			this.BItemShowNormal = new DevComponents.DotNetBar.ButtonItem();
			this.BItemShowStarted = new DevComponents.DotNetBar.ButtonItem();
			this.BItemShowClosed = new DevComponents.DotNetBar.ButtonItem();
			this.BItemShowForUser = new DevComponents.DotNetBar.ButtonItem();
			this.BItemTaskTypes = new DevComponents.DotNetBar.ButtonItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.VehiclesList = new Torlafen.CommonComp.MObjectList();
			this.panel1 = new System.Windows.Forms.Panel();
			this.TBoxFilter = new System.Windows.Forms.TextBox();
			this.LabelSearch = new System.Windows.Forms.Label();
			this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.TBoxInfo = new Torlafen.Kernel.GMarkupLabel();
			this.BLineInfo = new Torlafen.Kernel.BevelLine();
			this.TasksList = new XPTable.Models.Table();
			this.TableColumns = new XPTable.Models.ColumnModel();
			this.ColIcon = new XPTable.Models.ImageColumn();
			this.ColExpire = new XPTable.Models.TextColumn();
			this.ColTask = new XPTable.Models.TextColumn();
			this.ColUser = new XPTable.Models.TextColumn();
			this.ColStart = new XPTable.Models.TextColumn();
			this.ColStop = new XPTable.Models.TextColumn();
			this.TableRows = new XPTable.Models.TableModel();
			this.BLineTaskList = new Torlafen.Kernel.BevelLine();
			this.ImageListStates = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.ToolBar.SuspendLayout();
			this.panelEx1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
			this.panel1.SuspendLayout();
			this.panelEx2.SuspendLayout();
			this.panelEx3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TasksList)).BeginInit();
			this.SuspendLayout();
			// 
			// ToolBar
			// 
			this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
			this.ToolBar.AccessibleName = "DotNetBar Bar";
			this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.ToolBar.Controls.Add(this.CBTreeUnits);
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2003;
			this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1,
            this.BItemNewTask,
            this.BItemModTask,
            this.BItemDelTask,
            this.BItemStartTask,
            this.BItemCloseTask,
            this.BItemShowNormal,
            this.BItemShowStarted,
            this.BItemShowClosed,
            this.BItemShowForUser,
            this.BItemTaskTypes,
            this.BItemHelp});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RoundCorners = false;
			this.ToolBar.Size = new System.Drawing.Size(831, 27);
			this.ToolBar.Stretch = true;
			this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ToolBar.TabIndex = 108;
			this.ToolBar.TabStop = false;
			this.ToolBar.Text = "bar1";
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.CBTreeUnits.Location = new System.Drawing.Point(10, 2);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnit = null;
			this.CBTreeUnits.SelectedUnitId = -1;
			this.CBTreeUnits.Size = new System.Drawing.Size(220, 22);
			this.CBTreeUnits.TabIndex = 10002;
			// 
			// 
			// 
			this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.AdvTreeJO_AfterNodeSelect);
			// 
			// controlContainerItem1
			// 
			this.controlContainerItem1.AllowItemResize = false;
			this.controlContainerItem1.BeginGroup = true;
			this.controlContainerItem1.Control = this.CBTreeUnits;
			this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem1.Name = "controlContainerItem1";
			// 
			// BItemNewTask
			// 
			this.BItemNewTask.BeginGroup = true;
			this.BItemNewTask.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemNewTask.Name = "BItemNewTask";
			this.BItemNewTask.Text = "bItemAdd";
			this.BItemNewTask.Click += new System.EventHandler(this.BItemNewTask_Click);
			// 
			// BItemModTask
			// 
			this.BItemModTask.Enabled = false;
			this.BItemModTask.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemModTask.Name = "BItemModTask";
			this.BItemModTask.Text = "buttonItem2";
			this.BItemModTask.Click += new System.EventHandler(this.BItemModTask_Click);
			// 
			// BItemDelTask
			// 
			this.BItemDelTask.Enabled = false;
			this.BItemDelTask.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemDelTask.Name = "BItemDelTask";
			this.BItemDelTask.Text = "buttonItem3";
			this.BItemDelTask.Click += new System.EventHandler(this.BItemDelTask_Click);
			// 
			// BItemStartTask
			// 
			this.BItemStartTask.BeginGroup = true;
			this.BItemStartTask.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemStartTask.Name = "BItemStartTask";
			this.BItemStartTask.Click += new System.EventHandler(this.OnBtnStartTaskClick);
			// 
			// BItemCloseTask
			// 
			this.BItemCloseTask.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemCloseTask.Name = "BItemCloseTask";
			this.BItemCloseTask.Click += new System.EventHandler(this.BItemCloseTask_Click);
			// 
			// BItemShowNormal
			// 
			this.BItemShowNormal.AutoCheckOnClick = true;
			this.BItemShowNormal.BeginGroup = true;
			this.BItemShowNormal.Checked = true;
			this.BItemShowNormal.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemShowNormal.Name = "BItemShowNormal";
			this.BItemShowNormal.Click += new System.EventHandler(this.OnBtnShowNormalClick);
			// 
			// BItemShowStarted
			// 
			this.BItemShowStarted.AutoCheckOnClick = true;
			this.BItemShowStarted.Checked = true;
			this.BItemShowStarted.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemShowStarted.Name = "BItemShowStarted";
			this.BItemShowStarted.Click += new System.EventHandler(this.OnBtnShowStartedClick);
			// 
			// BItemShowClosed
			// 
			this.BItemShowClosed.AutoCheckOnClick = true;
			this.BItemShowClosed.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemShowClosed.Name = "BItemShowClosed";
			this.BItemShowClosed.Text = "buttonItem1";
			this.BItemShowClosed.Click += new System.EventHandler(this.BItemShowClosed_Click);
			// 
			// BItemShowForUser
			// 
			this.BItemShowForUser.AutoCheckOnClick = true;
			this.BItemShowForUser.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemShowForUser.Name = "BItemShowForUser";
			this.BItemShowForUser.Click += new System.EventHandler(this.OnShowForUserClick);
			// 
			// BItemTaskTypes
			// 
			this.BItemTaskTypes.BeginGroup = true;
			this.BItemTaskTypes.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemTaskTypes.Name = "BItemTaskTypes";
			this.BItemTaskTypes.Text = "buttonItem1";
			this.BItemTaskTypes.Click += new System.EventHandler(this.BItemTaskTypes_Click);
			// 
			// BItemHelp
			// 
			this.BItemHelp.Image = global::Torlafen.Alarms.Properties.Resources.Empty16;
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Text = "buttonItem4";
			this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx1.Controls.Add(this.VehiclesList);
			this.panelEx1.Controls.Add(this.panel1);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelEx1.Location = new System.Drawing.Point(0, 27);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(229, 567);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 109;
			// 
			// VehiclesList
			// 
			this.VehiclesList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
			this.VehiclesList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.VehiclesList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.VehiclesList.EnableWordWrap = true;
			this.VehiclesList.FullRowSelect = true;
			this.VehiclesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.VehiclesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.VehiclesList.Location = new System.Drawing.Point(0, 0);
			this.VehiclesList.Name = "VehiclesList";
			this.VehiclesList.SelectedVehicle = -1;
			this.VehiclesList.ShowArchived = false;
			this.VehiclesList.Size = new System.Drawing.Size(229, 539);
			this.VehiclesList.TabIndex = 6;
			this.VehiclesList.Text = "mObjectList1";
			this.VehiclesList.ShowCarerMO = false;
			this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.VehiclesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.VehiclesList_SelectionChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.TBoxFilter);
			this.panel1.Controls.Add(this.LabelSearch);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 539);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(229, 28);
			this.panel1.TabIndex = 5;
			// 
			// TBoxFilter
			// 
			this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
			this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
			this.TBoxFilter.Name = "TBoxFilter";
			this.TBoxFilter.Size = new System.Drawing.Size(175, 20);
			this.TBoxFilter.TabIndex = 1;
			this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
			// 
			// LabelSearch
			// 
			this.LabelSearch.AutoSize = true;
			this.LabelSearch.Location = new System.Drawing.Point(5, 7);
			this.LabelSearch.Name = "LabelSearch";
			this.LabelSearch.Size = new System.Drawing.Size(42, 13);
			this.LabelSearch.TabIndex = 0;
			this.LabelSearch.Text = "Szukaj:";
			// 
			// expandableSplitter1
			// 
			this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
			this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
			this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
			this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.Location = new System.Drawing.Point(229, 27);
			this.expandableSplitter1.Name = "expandableSplitter1";
			this.expandableSplitter1.Size = new System.Drawing.Size(5, 567);
			this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
			this.expandableSplitter1.TabIndex = 110;
			this.expandableSplitter1.TabStop = false;
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx2.Controls.Add(this.panelEx3);
			this.panelEx2.Controls.Add(this.BLineInfo);
			this.panelEx2.Controls.Add(this.TasksList);
			this.panelEx2.Controls.Add(this.BLineTaskList);
			this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx2.Location = new System.Drawing.Point(234, 27);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new System.Drawing.Size(597, 567);
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 111;
			// 
			// panelEx3
			// 
			this.panelEx3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panelEx3.AutoScroll = true;
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.Controls.Add(this.TBoxInfo);
			this.panelEx3.Location = new System.Drawing.Point(11, 490);
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Padding = new System.Windows.Forms.Padding(1);
			this.panelEx3.Size = new System.Drawing.Size(574, 69);
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.Color = System.Drawing.Color.MintCream;
			this.panelEx3.Style.BackColor2.Color = System.Drawing.Color.MintCream;
			this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx3.Style.GradientAngle = 90;
			this.panelEx3.TabIndex = 223;
			// 
			// TBoxInfo
			// 
			this.TBoxInfo.BackColor = System.Drawing.Color.Transparent;
			this.TBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TBoxInfo.Location = new System.Drawing.Point(1, 1);
			this.TBoxInfo.Name = "TBoxInfo";
			this.TBoxInfo.Padding = new System.Windows.Forms.Padding(3);
			this.TBoxInfo.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
			this.TBoxInfo.Size = new System.Drawing.Size(572, 67);
			this.TBoxInfo.TabIndex = 4;
			// 
			// BLineInfo
			// 
			this.BLineInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineInfo.Angle = 90;
			this.BLineInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineInfo.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineInfo.Location = new System.Drawing.Point(11, 466);
			this.BLineInfo.Name = "BLineInfo";
			this.BLineInfo.Size = new System.Drawing.Size(574, 18);
			this.BLineInfo.TabIndex = 222;
			this.BLineInfo.Text = "Informacje dodatkowe";
			// 
			// TasksList
			// 
			this.TasksList.AlternatingRowColor = System.Drawing.Color.Azure;
			this.TasksList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TasksList.ColumnModel = this.TableColumns;
			this.TasksList.EnableToolTips = true;
			this.TasksList.FullRowSelect = true;
			this.TasksList.GridLines = XPTable.Models.GridLines.Both;
			this.TasksList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TasksList.Location = new System.Drawing.Point(11, 30);
			this.TasksList.Name = "TasksList";
			this.TasksList.NoItemsText = "";
			this.TasksList.Size = new System.Drawing.Size(574, 430);
			this.TasksList.TabIndex = 221;
			this.TasksList.TableModel = this.TableRows;
			this.TasksList.Text = "table1";
			this.TasksList.UnfocusedSelectionBackColor = this.TasksList.SelectionBackColor;
			this.TasksList.UnfocusedSelectionForeColor = this.TasksList.SelectionForeColor;
			this.TasksList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TaskList_SelectionChanged);
			this.TasksList.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.PropDocList_CellMouseDown);
			// 
			// TableColumns
			// 
			this.TableColumns.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColIcon,
            this.ColExpire,
            this.ColTask,
            this.ColUser,
            this.ColStart,
            this.ColStop});
			this.TableColumns.HeaderHeight = 30;
			// 
			// ColIcon
			// 
			this.ColIcon.Width = 25;
			// 
			// ColExpire
			// 
			this.ColExpire.Text = "Termin";
			this.ColExpire.Width = 80;
			// 
			// ColTask
			// 
			this.ColTask.Text = "Zadanie";
			this.ColTask.Width = 200;
			// 
			// ColUser
			// 
			this.ColUser.Text = "Pracownik";
			this.ColUser.Width = 150;
			// 
			// ColStart
			// 
			this.ColStart.Text = "Czas rozpoczęcia";
			this.ColStart.Width = 80;
			// 
			// ColStop
			// 
			this.ColStop.Text = "Czas zakończenia";
			this.ColStop.Width = 80;
			// 
			// TableRows
			// 
			this.TableRows.RowHeight = 25;
			// 
			// BLineTaskList
			// 
			this.BLineTaskList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineTaskList.Angle = 90;
			this.BLineTaskList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineTaskList.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineTaskList.Location = new System.Drawing.Point(11, 6);
			this.BLineTaskList.Name = "BLineTaskList";
			this.BLineTaskList.Size = new System.Drawing.Size(574, 18);
			this.BLineTaskList.TabIndex = 171;
			this.BLineTaskList.Text = "Lista zadań";
			// 
			// ImageListStates
			// 
			this.ImageListStates.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ImageListStates.ImageSize = new System.Drawing.Size(16, 16);
			this.ImageListStates.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// FTaskEvents
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(831, 594);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.expandableSplitter1);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.ToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FTaskEvents";
			this.Text = "Harmonogram zadań";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ToolBar.ResumeLayout(false);

			this.panelEx1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelEx2.ResumeLayout(false);
			this.panelEx3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TasksList)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}//class
}

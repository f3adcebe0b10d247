/*
 * Edits the options of a binary alarm: the parameter or parameter type to watch, the state (on or
 * off) that raises it, the number of measurements required and an optional parameter subtype. The
 * control works in one of two modes held in ForManyObjects. With no active org-unit entry and at
 * most one measure object, it lists one vehicle's own binary parameters. Otherwise it lists binary
 * parameter types. The alarm's entries in AlarmObjects are resolved against the measure-object and
 * org-unit caches into VehicleIds, which both list builders read, so LoadObjects must run before
 * either. SetAlarmOptions fills the controls from a BinaryAlarm, and ReadAlarmOptions validates
 * the selections and writes them back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Alarms
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	internal class BinaryCanv : UserControl, LangTools.ILocalizable, IAlarmOptions
	{
		/// <summary>
		/// Entries of the alarm; SetObjects replaces them wholesale, and IsForManyObjects and
		/// AlertOn read them.
		/// </summary>
		private readonly List<AlarmObject> AlarmObjects = new List<AlarmObject>();
		/// <summary>
		/// Indexes of non-archived measure objects for which AlertOn holds, rebuilt by LoadObjects;
		/// SetupObjectParams uses only the first entry, OnAllObjects uses all of them.
		/// </summary>
		private readonly List<int> VehicleIds = new List<int>();

		/// <summary>
		/// True selects parameter-type mode; InitContent sets it, and SetAlarmOptions forces it
		/// true when the alarm already names a type, but SetObjects does not recompute it.
		/// </summary>
		private bool ForManyObjects;

		private System.ComponentModel.IContainer components;
		private NumericUpDown NPeriodCount;
		private Label LabelPeriod;
		private ComboBoxEx CBoxParams;
		private Label LabelParams;
		private CheckBox ChBoxAllParamTypes;
		private Label LabelBinaryState;
		private ComboBoxEx CBoxState;
		private Label LabelParamSubtype;
		private ComboBoxEx CBoxParamSubtype;
		private ToolTip ToolTips;


		/// <summary>
		/// The list is copied before InitContent because InitContent reads it; Localize runs last
		/// because the params label depends on how many vehicles LoadObjects found.
		/// </summary>
		public BinaryCanv(List<AlarmObject> objs)
		{
			AlarmObjects.AddRange(objs);
			InitializeComponent();
			InitContent();
			Localize();
		}

		public void InitContent()
		{
			// The guard keeps repeated calls from adding the states twice; index 0 means On and
			// index 1 Off, which SetAlarmOptions and ReadAlarmOptions rely on.
			if (CBoxState.Items.Count == 0)
			{
				CBoxState.Items.Add(LangTools.LC.Localizer["Common.BinaryStateOn"]);
				CBoxState.Items.Add(LangTools.LC.Localizer["Common.BinaryStateOff"]);
				CBoxState.SelectedIndex = 0;
			}
			ForManyObjects = IsForManyObjects();
			// Vehicles must be loaded before SwitchOptionsForManyObjects builds the parameter list
			// from them.
			LoadObjects();
			FillParamSubtypes();
			SwitchOptionsForManyObjects();
		}

		private void SwitchOptionsForManyObjects()
		{
			// In single-object mode the all-types checkbox is hidden and the subtype box disabled,
			// so the subtype stays at its placeholder.
			ChBoxAllParamTypes.Visible = ForManyObjects;
			CBoxParamSubtype.Enabled = ForManyObjects;
			if (!ForManyObjects)
				SetupObjectParams();
			else
				SetupBinaryParams();
		}

		/// <summary>
		/// Any org-unit entry whose relation is not DoNotUse selects type mode at once; otherwise
		/// more than one entry with a measure object is needed, e.g. two vehicle entries give
		/// countMos 2 and true, one gives false.
		/// </summary>
		private bool IsForManyObjects()
		{
			int countMos = 0;
			foreach (AlarmObject obj in AlarmObjects)
			{
				if (obj.IdOwner != -1 && obj.Relation != EAlarmRelation.DoNotUse)
					return true;
				if (obj.IdMeasureObject > 0)
					countMos++;
			}
			return countMos > 1;
		}

		private void LoadObjects()
		{
			VehicleIds.Clear();
			// Org units are refreshed first so that AlertOn's walk up the hierarchy sees current
			// parents.
			AGS.CacheMgr.RefreshCache(CardFiles.OrgUnits);
			MeasureObjectsCache moc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, FentaTo.CacheRefreshType.Never) as MeasureObjectsCache;
			if (moc == null)
				return;
			foreach (MeasureObjectObj obj in moc.Items)
			{
				if (!obj.IsArchived && AlertOn(obj.Index, obj.IdOwner))
					VehicleIds.Add(obj.Index);
			}
		}

		/// <summary>
		/// Sprawdza czy alarm jest zdefiniowany dla danego pojazdu
		/// </summary>
		/// <param name="idMo"></param>
		/// <param name="idOwner"></param>
		/// <returns></returns>
		private bool AlertOn(int idMo, int idOwner)
		{
			bool? alert = null;
			bool isAnyConditionInherited = false;
			// An entry naming the vehicle itself decides at once, and only Include counts. An
			// entry for the vehicle's own unit sets alert unless DoNotUse, and a later such entry
			// overwrites an earlier one. Entries of other units marked Inherit only flag that a
			// walk up the hierarchy may be needed.
			foreach (AlarmObject obj in AlarmObjects)
			{
				if (obj.IdMeasureObject == idMo)
					return obj.Relation == EAlarmRelation.Include;
				if (obj.IdOwner == idOwner)
					alert = (obj.Relation != EAlarmRelation.DoNotUse);
				else if (obj.IdOwner != -1 && obj.Relation == EAlarmRelation.Inherit)
					isAnyConditionInherited = true;
			}
			// The walk starts at the parent of the vehicle's unit and stops at the first ancestor
			// having any entry, which yields true only for Inherit. Example: a vehicle in unit 9,
			// parent 4 with an Include entry and grandparent 1 with an Inherit entry gives false,
			// since unit 4 is reached first.
			if (!alert.HasValue && isAnyConditionInherited)
			{
				OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, FentaTo.CacheRefreshType.Auto) as OrgUnitCache;
				if (ouc == null)
					return false;
				OrgUnitObj orgPoint = ouc.TryGetItem(idOwner);			// Jednostka organizacyjna do której jest przydzielony pojazd idMo
				orgPoint = orgPoint.Parent.HasValue ? ouc.TryGetItem(orgPoint.Parent.Value) : null;		// Jednostka organizacyjna wyżej w hierarchi o orgPoint
				// Szukaj przypisania w alarmie akceptując warunek dziedziczenia
				while (orgPoint != null && !alert.HasValue)
				{
					foreach (AlarmObject obj in AlarmObjects)
					{
						if (obj.IdOwner == orgPoint.Index)
						{
							alert = obj.Relation == EAlarmRelation.Inherit;
							// break leaves only the inner loop; the while condition then ends the
							// walk because alert now has a value.
							break;
						}
					}
					orgPoint = orgPoint.Parent.HasValue ? ouc.TryGetItem(orgPoint.Parent.Value) : null;
				}
			}

			// No entry anywhere on the path means the vehicle is not covered.
			if (alert.HasValue)
				return alert.Value;
			return false;
		}

		private void FillParamSubtypes()
		{
			CBoxParamSubtype.Items.Clear();
			ParamSubtypesCache psc = AGS.CacheMgr.GetCache(CardFiles.ParamSubtypes) as ParamSubtypesCache;
			if (psc == null)
				return;
			foreach (ParamSubtypeObj item in psc.Items)
				CBoxParamSubtype.Items.Add(item);
			// Toggling Sorted sorts the cached subtypes once, then turns sorting off so the
			// placeholder inserted next stays at the top.
			CBoxParamSubtype.Sorted = true;
			CBoxParamSubtype.Sorted = false;
			// The placeholder with Index 0 stands for no subtype; ReadAlarmOptions stores its 0,
			// and SetAlarmOptions selects only subtypes above 0.
			ParamSubtypeObj paramSubtypeObj = new ParamSubtypeObj { Index = 0, Name = LangTools.LC.Localizer["Devices.EmptySubtype"] };
			CBoxParamSubtype.Items.Insert(0, paramSubtypeObj);
			CBoxParamSubtype.SelectedIndex = 0;
		}

		/// <summary>
		/// lokalizacja zawartości kontrolki
		/// </summary>
		public void Localize()
		{
			if (LangTools.LC.Localizer != null)
			{
				LabelPeriod.Text = LangTools.LC.Localizer["AlarmMod.LabelMeasCount"];
				LabelBinaryState.Text = LangTools.LC.Localizer["AlarmMod.LabelBinaryState"];
				// One vehicle means the list shows that vehicle's parameters; otherwise it shows
				// parameter types.
				if (VehicleIds.Count == 1)
					LabelParams.Text = LangTools.LC.Localizer["AlarmMod.LabelParams"];
				else
					LabelParams.Text = LangTools.LC.Localizer["AlarmMod.LabelParamTypes"];
				LabelParamSubtype.Text = LangTools.LC.Localizer["Devices.LabelParSubtype"];
				ChBoxAllParamTypes.Text = LangTools.LC.Localizer["Common.All"];
				ToolTips.SetToolTip(ChBoxAllParamTypes, LangTools.LC.Localizer["AlarmMod.AllParametersDescription"]);
			}
		}

		private void OnAllParamsCheckChange(object sender, EventArgs e)
		{
			// Checking the box rebuilds the list from every binary type instead of only those
			// present on all vehicles.
			if (ForManyObjects)
				SetupBinaryParams();
		}

		private void OnParamChanged(object sender, EventArgs e)
		{
			if (!ForManyObjects)
				return;
			if (CBoxParams.SelectedIndex == -1)
			{
				CBoxParamSubtype.SelectedIndex = 0;
				CBoxParamSubtype.Enabled = false;
				return;
			}
			// Only the plain Binary type allows a subtype; the other binary kinds reset the
			// subtype to the placeholder and lock it.
			if (((ParamTypItem)CBoxParams.SelectedItem).ParTyp != ParamTypes.Binary)
			{
				CBoxParamSubtype.SelectedIndex = 0;
				CBoxParamSubtype.Enabled = false;
				return;
			}
			CBoxParamSubtype.Enabled = true;
		}

		public void SetObjects(List<AlarmObject> objs)
		{
			AlarmObjects.Clear();
			AlarmObjects.AddRange(objs);
			LoadObjects();
			// The previous type is remembered before the rebuild and is reselected if it is still
			// offered; otherwise nothing is selected. Single-object mode keeps its list unchanged
			// here.
			if (ForManyObjects)
			{
				ParamTypItem tmpItem = CBoxParams.SelectedItem as ParamTypItem;
				CBoxParams.Items.Clear();
				SetupBinaryParams();
				if (tmpItem != null)
				{
					for (int i = 0; i < CBoxParams.Items.Count; i++)
					{
						if (((ParamTypItem)CBoxParams.Items[i]).ParTyp == tmpItem.ParTyp)
						{
							CBoxParams.SelectedIndex = i;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// przekazanie do komponentu obiektu Alarms w celu wyświetlenia parametrów tego alarmu
		/// </summary>
		/// <param name="alarm"></param>
		public void SetAlarmOptions(Alarms alarm)
		{
			BinaryAlarm ba = (BinaryAlarm)alarm;
			// A stored parameter type means the alarm was saved in type mode, so the control
			// switches to it even when the current entries alone would not.
			if (ba.IdParamType > 0 && !ForManyObjects)
			{
				ForManyObjects = true;
				SwitchOptionsForManyObjects();
			}
			// Values below the spinner minimum of 1 leave the current count unchanged.
			if (ba.GracePeriod >= NPeriodCount.Minimum)
				NPeriodCount.Value = Convert.ToInt32(ba.GracePeriod);
			CBoxState.SelectedIndex = ba.AlarmValue ? 0 : 1;
			if (!ForManyObjects)
				SelectObjectOnList(CBoxParams, ba.IdParameter);
			else if (ba.IdParamType > 0)
			{
				// A type missing from the filtered list (not on every vehicle) is made available
				// by checking All, whose handler rebuilds the full binary type list; then the
				// lookup is repeated.
				if (!SelectParamTypeOnList(ba.IdParamType))
				{
					ChBoxAllParamTypes.Checked = true;
					SelectParamTypeOnList(ba.IdParamType);
				}
			}
			if (ForManyObjects && ba.IdParamSubtype > 0)
				SelectObjectOnList(CBoxParamSubtype, ba.IdParamSubtype);
		}

		private bool SelectParamTypeOnList(int idParamType)
		{
			for (int i = 0; i < CBoxParams.Items.Count; i++)
			{
				if ((int)((ParamTypItem)CBoxParams.Items[i]).ParTyp == idParamType)
				{
					CBoxParams.SelectedIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches by cache index and leaves the selection unchanged when no item has that id.
		/// </summary>
		private void SelectObjectOnList(ComboBoxEx comboBox, int id)
		{
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				if (((BaseCacheObj)comboBox.Items[i]).Index == id)
				{
					comboBox.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// odczytanie opcji alarmu z kontrolki
		/// </summary>
		/// <param name="alarm">obiekt alarmy do którego trafią opcje</param>
		/// <returns>czy udało się odczytać opcje</returns>
		public bool ReadAlarmOptions(Alarms alarm)
		{
			// At least one of o and paramType stays 0: o holds the parameter index in
			// single-object mode, paramType the type value in type mode.
			int o = 0;
			int paramType = 0;
			if (CBoxParams.SelectedIndex == -1)
			{
				if (!ForManyObjects)
					TorlafenMessageBox.Show(LangTools.LC.Localizer["AlarmMod.MsgNoParam"], LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				else
					TorlafenMessageBox.Show(LangTools.LC.Localizer["AlarmMod.MsgNoParamType"], LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			if (!ForManyObjects)
				o = ((ParameterObj)CBoxParams.SelectedItem).Index;
			else
				paramType = (int)((ParamTypItem)CBoxParams.SelectedItem).ParTyp;
			// The list holds at least the placeholder unless the subtypes cache was unavailable;
			// then it is empty and reading stops here.
			if (CBoxParamSubtype.SelectedIndex == -1)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.NullParamSubtype"], LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			ParamSubtypeObj o2 = (ParamSubtypeObj)CBoxParamSubtype.SelectedItem;

			BinaryAlarm ba = (BinaryAlarm)alarm;
			ba.GracePeriod = Convert.ToInt32(NPeriodCount.Value);
			ba.AlarmValue = CBoxState.SelectedIndex == 0;
			ba.IdParameter = o;
			ba.IdParamType = paramType;
			ba.IdParamSubtype = o2.Index;
			return true;
		}

		private void SetupBinaryParams()
		{
			CBoxParams.Items.Clear();
			AGS.CacheMgr.RefreshCache(CardFiles.Parameters);
			// A type is offered when it is binary and either All is checked or every loaded
			// vehicle has a parameter of that type.
			foreach (ParamTypes item in MOParamTypes.Dict.Keys)
			{
				if (IsBinary(item) && (ChBoxAllParamTypes.Checked || OnAllObjects(item)))
				{
					ParamTypItem newItem = new ParamTypItem(item, MOParamTypes.Dict[item]);
					CBoxParams.Items.Add(newItem);
				}
			}
		}

		private bool OnAllObjects(ParamTypes pt)
		{
			ParametersCache parameters = AGS.CacheMgr.GetCache(CardFiles.Parameters, FentaTo.CacheRefreshType.Auto) as ParametersCache;
			if (parameters == null)
				return false;
			// mofound marks vehicles already counted, so several parameters of one type on the
			// same vehicle count once. Example: VehicleIds [5, 7] and parameters of pt on vehicles
			// 5, 5 and 7 give count 2 and true; with no vehicles, count 0 equals 0 and every type
			// passes.
			bool[] mofound = new bool[VehicleIds.Count];
			int count = 0;
			foreach (ParameterObj obj in parameters.Items)
			{
				if (obj.ParamType == pt)
				{
					for (int i = 0; i < VehicleIds.Count; i++)
					{
						if (obj.IdMObject == VehicleIds[i] && !mofound[i])
						{
							count++;
							mofound[i] = true;
							break;
						}
					}
				}
			}
			return count == VehicleIds.Count;
		}

		private void SetupObjectParams()
		{
			CBoxParams.Items.Clear();
			ParametersCache parameters = AGS.CacheMgr.GetCache(CardFiles.Parameters, FentaTo.CacheRefreshType.Never) as ParametersCache;
			// With no active vehicle (its one vehicle archived) there is nothing to offer.
			if (parameters == null || VehicleIds.Count == 0)
				return;
			foreach (ParameterObj obj in parameters.Items)
			{
				// Only the first vehicle's parameters are listed; ReadAlarmOptions casts the
				// selection back to ParameterObj.
				if (obj.IdMObject == VehicleIds[0] && !obj.IsArchived && IsBinary(obj.ParamType))
					CBoxParams.Items.Add(obj);
			}
		}

		/// <summary>
		/// Sprawdzanie czy parametr ma typ binarny
		/// </summary>
		/// <param name="pType">typ parametru</param>
		/// <returns>true jeśli p jest binarny</returns>
		private bool IsBinary(ParamTypes pType)
		{
			// Plain Binary plus the three on/off kinds count as binary; OnParamChanged still
			// limits subtypes to plain Binary.
			switch (pType)
			{
				case ParamTypes.Binary:
				case ParamTypes.BinaryDevicesOnOff:
				case ParamTypes.BinaryEngineOnOff:
				case ParamTypes.BinaryCabinDoorOnOff:
					return true;
			}
			return false;
		}


		/// <summary>
		/// pole dla ilości pomiarów wymaganych dla generowania alarmu
		/// </summary>
		public int GracePeriod
		{
			get { return Convert.ToInt32(NPeriodCount.Value); }
			// NumericUpDown throws ArgumentOutOfRangeException for values outside its Minimum and
			// Maximum, so values below 1 fail here, unlike in SetAlarmOptions.
			set { NPeriodCount.Value = value; }
		}

		/// <summary>
		/// widocznsoć liczby pomiarów wymaganej dla alarmu
		/// </summary>
		public bool GracePeriodVisible
		{
			get { return NPeriodCount.Visible; }
			set
			{
				// The label is hidden or shown together with the spinner.
				NPeriodCount.Visible = value;
				LabelPeriod.Visible = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout; NPeriodCount starts at its minimum of 1, and OnParamChanged and
		/// OnAllParamsCheckChange are hooked to the params box and the checkbox.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.NPeriodCount = new System.Windows.Forms.NumericUpDown();
			this.LabelPeriod = new System.Windows.Forms.Label();
			this.CBoxParams = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LabelParams = new System.Windows.Forms.Label();
			this.ChBoxAllParamTypes = new System.Windows.Forms.CheckBox();
			this.LabelBinaryState = new System.Windows.Forms.Label();
			this.CBoxState = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.LabelParamSubtype = new System.Windows.Forms.Label();
			this.CBoxParamSubtype = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).BeginInit();
			this.SuspendLayout();
			// 
			// NPeriodCount
			// 
			this.NPeriodCount.Location = new System.Drawing.Point(21, 159);
			this.NPeriodCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.NPeriodCount.Name = "NPeriodCount";
			this.NPeriodCount.Size = new System.Drawing.Size(78, 20);
			this.NPeriodCount.TabIndex = 3;
			this.NPeriodCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.NPeriodCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// LabelPeriod
			// 
			this.LabelPeriod.AutoSize = true;
			this.LabelPeriod.Location = new System.Drawing.Point(18, 143);
			this.LabelPeriod.Name = "LabelPeriod";
			this.LabelPeriod.Size = new System.Drawing.Size(35, 13);
			this.LabelPeriod.TabIndex = 2;
			this.LabelPeriod.Text = "label1";
			// 
			// CBoxParams
			// 
			this.CBoxParams.DisplayMember = "Text";
			this.CBoxParams.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxParams.DropDownHeight = 150;
			this.CBoxParams.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxParams.FormattingEnabled = true;
			this.CBoxParams.IntegralHeight = false;
			this.CBoxParams.ItemHeight = 14;
			this.CBoxParams.Location = new System.Drawing.Point(21, 38);
			this.CBoxParams.MaxDropDownItems = 25;
			this.CBoxParams.Name = "CBoxParams";
			this.CBoxParams.Size = new System.Drawing.Size(194, 20);
			this.CBoxParams.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxParams.TabIndex = 5;
			this.CBoxParams.SelectedIndexChanged += new System.EventHandler(this.OnParamChanged);
			// 
			// LabelParams
			// 
			this.LabelParams.AutoSize = true;
			this.LabelParams.Location = new System.Drawing.Point(18, 22);
			this.LabelParams.Name = "LabelParams";
			this.LabelParams.Size = new System.Drawing.Size(35, 13);
			this.LabelParams.TabIndex = 15;
			this.LabelParams.Text = "label1";
			// 
			// ChBoxAllParamTypes
			// 
			this.ChBoxAllParamTypes.AutoSize = true;
			this.ChBoxAllParamTypes.Location = new System.Drawing.Point(221, 40);
			this.ChBoxAllParamTypes.Name = "ChBoxAllParamTypes";
			this.ChBoxAllParamTypes.Size = new System.Drawing.Size(80, 17);
			this.ChBoxAllParamTypes.TabIndex = 16;
			this.ChBoxAllParamTypes.Text = "checkBox1";
			this.ChBoxAllParamTypes.UseVisualStyleBackColor = true;
			this.ChBoxAllParamTypes.CheckedChanged += new System.EventHandler(this.OnAllParamsCheckChange);
			// 
			// LabelBinaryState
			// 
			this.LabelBinaryState.AutoSize = true;
			this.LabelBinaryState.Location = new System.Drawing.Point(18, 101);
			this.LabelBinaryState.Name = "LabelBinaryState";
			this.LabelBinaryState.Size = new System.Drawing.Size(35, 13);
			this.LabelBinaryState.TabIndex = 18;
			this.LabelBinaryState.Text = "label1";
			// 
			// CBoxState
			// 
			this.CBoxState.DisplayMember = "Text";
			this.CBoxState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxState.DropDownHeight = 150;
			this.CBoxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxState.FormattingEnabled = true;
			this.CBoxState.IntegralHeight = false;
			this.CBoxState.ItemHeight = 14;
			this.CBoxState.Location = new System.Drawing.Point(21, 118);
			this.CBoxState.MaxDropDownItems = 25;
			this.CBoxState.Name = "CBoxState";
			this.CBoxState.Size = new System.Drawing.Size(124, 20);
			this.CBoxState.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxState.TabIndex = 19;
			// 
			// LabelParamSubtype
			// 
			this.LabelParamSubtype.AutoSize = true;
			this.LabelParamSubtype.Location = new System.Drawing.Point(18, 62);
			this.LabelParamSubtype.Name = "LabelParamSubtype";
			this.LabelParamSubtype.Size = new System.Drawing.Size(35, 13);
			this.LabelParamSubtype.TabIndex = 21;
			this.LabelParamSubtype.Text = "label1";
			// 
			// CBoxParamSubtype
			// 
			this.CBoxParamSubtype.DisplayMember = "Text";
			this.CBoxParamSubtype.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxParamSubtype.DropDownHeight = 150;
			this.CBoxParamSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxParamSubtype.FormattingEnabled = true;
			this.CBoxParamSubtype.IntegralHeight = false;
			this.CBoxParamSubtype.ItemHeight = 14;
			this.CBoxParamSubtype.Location = new System.Drawing.Point(21, 78);
			this.CBoxParamSubtype.MaxDropDownItems = 25;
			this.CBoxParamSubtype.Name = "CBoxParamSubtype";
			this.CBoxParamSubtype.Size = new System.Drawing.Size(194, 20);
			this.CBoxParamSubtype.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxParamSubtype.TabIndex = 20;
			// 
			// ToolTips
			// 
			this.ToolTips.ToolTipTitle = "Typy parametrów";
			// 
			// BinaryCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.LabelParamSubtype);
			this.Controls.Add(this.CBoxParamSubtype);
			this.Controls.Add(this.CBoxState);
			this.Controls.Add(this.LabelBinaryState);
			this.Controls.Add(this.ChBoxAllParamTypes);
			this.Controls.Add(this.LabelParams);
			this.Controls.Add(this.CBoxParams);
			this.Controls.Add(this.NPeriodCount);
			this.Controls.Add(this.LabelPeriod);
			this.Name = "BinaryCanv";
			this.Size = new System.Drawing.Size(386, 190);
			((System.ComponentModel.ISupportInitialize)(this.NPeriodCount)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

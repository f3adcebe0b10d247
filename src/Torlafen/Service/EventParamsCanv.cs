/*
 * Lets the user build one event condition from three choices (a parameter, a comparison sign and a
 * threshold) and writes them into an EventConditionParams. The host sets VehicleData and
 * AggregateValue, and optionally CurrentAggregation, then calls Init once. Init fills the lists
 * from the vehicle's parameters and the area cache and preselects any current values. Picking a
 * parameter fires OnParameterChange, which outside area mode rebuilds the sign and threshold lists
 * for that parameter's type. It also switches between the threshold combo box and the free-text
 * box. ReadData later checks the three choices and copies them out.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.Service
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Panel for editing one event condition: a parameter, a sign, and a threshold or area.
	/// VehicleData and AggregateValue must be set before Init. CurrentAggregation is optional; when
	/// set, its values are preselected.
	/// </summary>
	internal class EventParamsCanv : UserControl, ILocalizable, ICanvas
	{
		/// <summary>
		/// Source of the parameters listed by Init and read only there, so it must be set before
		/// Init is called.
		/// </summary>
		private BaseEventParams mVehicleData;
        /// <summary>
        /// Its IdAggregationValue picks the mode, where 4 is area mode. Init, OnParameterChange and
        /// ReadData each test for it separately, so all three checks must stay the same.
        /// </summary>
        private AggregValueParams mParams;
        /// <summary>
        /// Read only inside Init, so assigning it after Init has run changes nothing on screen.
        /// </summary>
        private EventConditionParams mCurrentAgg;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// CBoxThreshold and TBoxThreshold share one position, and Init and OnParameterChange keep
        /// exactly one of them visible.
        /// </summary>
        private ComboBoxEx CBoxThreshold;
        private ComboBoxEx CBoxSign;
        private ComboBoxEx CBoxParameters;
        private Label LabelSign;
        private Label LabelThreshold;
        private Label LabelParameters;
        private Label LabelEventThresholdUnit;
        private TextBox TBoxThreshold;

        private bool mAddMode = true;

        public EventParamsCanv ()
		{
			// InitializeComponent must come first because Localize writes to the labels it
			// creates.
			InitializeComponent ();
			Localize ();
		}

		/// <summary>
		/// With no localizer set, the designer's placeholder texts stay. Init and OnParameterChange
		/// later overwrite the sign and threshold labels, so calling Localize again afterwards
		/// restores the non-area wording and blanks the unit label, even in area mode.
		/// </summary>
		public void Localize ()
		{
			if(LC.Localizer != null)
			{
				LabelParameters.Text = LC.Localizer["Service.LabelParameter"];
                LabelSign.Text = LC.Localizer[ "Service.LabelEventAggSign" ];
                LabelThreshold.Text = LC.Localizer[ "Service.LabelEventThreshold" ];
                LabelEventThresholdUnit.Text = "";
			}
		}

        /// <summary>
        /// Appends to the lists without clearing them, so it runs once per panel. Area mode lists
        /// only area parameters, and its lists never change. Otherwise OnParameterChange rebuilds
        /// the sign and threshold lists for each picked parameter.
        /// </summary>
        public void Init ()
        {
            if (mParams.IdAggregationValue == 4) // areas in/out
            {
                foreach (MOParameter param in mVehicleData.MOParameters)
                {
                    if (param.IdParamType == ParamTypes.ParameterArea)
                    {
                        CBoxParameters.Items.Add(param);
                    }
                }
                CBoxSign.Items.Add(new SignInfo(BoolSign.InArea, LC.Localizer["Service.LabelEventSignInArea"]));
                CBoxSign.Items.Add(new SignInfo(BoolSign.NotInArea, LC.Localizer["Service.LabelEventSignNotInArea"]));
                // Both threshold controls sit at the same position. Whichever is visible is the
                // one ReadData takes the threshold from.
                CBoxThreshold.Visible = true;
                TBoxThreshold.Visible = false;

                LabelSign.Text = LC.Localizer["Service.LabelEventAggAreasSign"];
                LabelThreshold.Text = LC.Localizer["Service.LabelThresholdArea"];

                // Value 0 stands for all areas. The other entries carry the area index as the
                // threshold value.
                CBoxThreshold.Items.Add(new EventThreshold(0, LC.Localizer["Service.LabelEventAggAllAreas"]));
                // In area mode this list is filled only here, so areas added to the cache later
                // appear only in a new panel.
                AreaCache areaCache = (AreaCache) AGS.CacheMgr.GetCache(CardFiles.Areas);
                foreach (AreaObj area in areaCache.Items)
                {
                    CBoxThreshold.Items.Add(new EventThreshold(area.Index, area.Name));
                }
            }
            else
            {
                // Every parameter is listed here. Area and binary ones get their own sign and
                // threshold lists once OnParameterChange sees them selected.
                foreach (MOParameter param in mVehicleData.MOParameters)
                {
                    CBoxParameters.Items.Add(param);
                }
                // These defaults fit a numeric parameter and last only until a parameter is
                // selected.
                CBoxSign.Items.Add(new SignInfo(BoolSign.LE, "<="));
                CBoxSign.Items.Add(new SignInfo(BoolSign.LT, "<"));
                CBoxSign.Items.Add(new SignInfo(BoolSign.EQ, "="));
                CBoxSign.Items.Add(new SignInfo(BoolSign.GT, ">"));
                CBoxSign.Items.Add(new SignInfo(BoolSign.GE, ">="));
                CBoxSign.Items.Add(new SignInfo(BoolSign.NE, "<>"));

                CBoxThreshold.Visible = false;
                TBoxThreshold.Visible = true;

                // The on/off entries stay hidden while the text box is visible, and they remain
                // until OnParameterChange replaces them.
                CBoxThreshold.Items.Add(new EventThreshold(1, LC.Localizer["Service.LabelEventAggBinaryOn"]));
                CBoxThreshold.Items.Add(new EventThreshold(0, LC.Localizer["Service.LabelEventAggBinaryOff"]));
            }

            // SelectParameter must run first. It fires OnParameterChange, which clears and refills
            // the sign and threshold lists, so a sign or threshold selected earlier would be lost.
            if (mCurrentAgg != null)
            {
                // For example, take a stored binary parameter with Sign EQ and Value 1. This call
                // leaves = and <> plus On/Off in the lists, and the next two calls then select =
                // and On.
                SelectParameter((int) mCurrentAgg.IdParameter);
                SelectSign(mCurrentAgg.Sign);
                SelectThreshold(mCurrentAgg.Value);
                // Set in both modes, so the value shows in whichever threshold control is visible.
                TBoxThreshold.Text = mCurrentAgg.Value.ToString();
            }
        }

        /// <summary>
        /// Selects the first item with this id. With no match the selection stays as it was, and
        /// OnParameterChange does not run.
        /// </summary>
        void SelectParameter(int idParameter)
        {
            for (int i = 0; i < CBoxParameters.Items.Count; i++)
            {
                // The cast holds because Init is the only code that adds to this list, and it adds
                // only MOParameter items.
                if (((MOParameter) CBoxParameters.Items[i]).IdParameter == idParameter)
                {
                    CBoxParameters.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Uses the same scan as SelectParameter. A sign the current list lacks, such as GT after a
        /// binary parameter limited the list to = and &lt;&gt;, leaves the sign unselected, and
        /// ReadData will then ask for one.
        /// </summary>
        void SelectSign(BoolSign sign)
        {
            for (int i = 0; i < CBoxSign.Items.Count; i++)
            {
                if (((SignInfo) CBoxSign.Items[i]).Sign == sign)
                {
                    CBoxSign.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so 1.0 matches an item valued 1. When values repeat, the
        /// first match wins.
        /// </summary>
        void SelectThreshold(decimal val)
        {
            // In text-box mode a value such as 12.5 matches no item here, and Init shows it
            // through TBoxThreshold instead.
            for (int i = 0; i < CBoxThreshold.Items.Count; i++)
            {
                if (((EventThreshold) CBoxThreshold.Items[i]).Value == val)
                {
                    CBoxThreshold.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Checks the parameter, sign and threshold in that order and stops at the first missing
        /// one. It shows a warning unless silent is set. agg is written only when every check
        /// passes.
        /// </summary>
        internal bool ReadData(EventConditionParams agg, bool silent)
        {
            // A drop-down list cannot hold free text, so -1 here means nothing was picked.
            if (CBoxParameters.SelectedIndex == -1)
            {
                if (silent)
                {
                    return false;
                }
                TorlafenMessageBox.Show(LC.Localizer["Service.MsgEventSelectParameter"], LC.Localizer["Service.MsgTitleEventWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            MOParameter param = (MOParameter) CBoxParameters.SelectedItem;
            decimal threshold;
            if (CBoxSign.SelectedIndex == -1)
            {
                if (silent)
                {
                    return false;
                }
                string s;
                // Area parameters get area wording. In area mode every listed parameter is an area
                // one, since Init adds no others.
                if (param.IdParamType == ParamTypes.ParameterArea)
                {
                    s = LC.Localizer["Service.MsgEventSelectAreaSign"];
                }
                else
                {
                    s = LC.Localizer["Service.MsgEventSelectSign"];
                }
                TorlafenMessageBox.Show(s, LC.Localizer["Service.MsgTitleEventWizard"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // Visible reads false whenever the panel itself is not shown, so the threshold control
            // is chosen from the mode and the parameter type, as OnParameterChange does.
            if (mParams.IdAggregationValue == 4 || param.IdParamType == ParamTypes.ParameterArea || param.IsBinary)
            {
                // For example, in area mode picking the all-areas entry yields threshold 0, and
                // picking an area entry yields that area's index.
                if (CBoxThreshold.SelectedIndex == -1)
                {
                    if (silent)
                    {
                        return false;
                    }
                    string s;
                    if (param.IdParamType == ParamTypes.ParameterArea)
                    {
                        s = LC.Localizer["Service.MsgEventSelectArea"];
                    }
                    else
                    {
                        s = LC.Localizer["Service.MsgEventSelectThreshold"];
                    }
                    TorlafenMessageBox.Show(s, LC.Localizer["Service.MsgTitleEventWizard"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                threshold = ((EventThreshold) CBoxThreshold.SelectedItem).Value;
            }
            else
            {
                // Parsing uses the current culture. Empty or non-numeric text fails here.
                if (!Decimal.TryParse(TBoxThreshold.Text, out threshold))
                {
                    if (silent)
                    {
                        return false;
                    }
                    TorlafenMessageBox.Show(LC.Localizer["Service.MsgEventThresholdFail"], LC.Localizer["Service.MsgTitleEventWizard"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
            }

            // agg must not be null, because it is first used here after all checks have passed.
            SignInfo sign = (SignInfo) CBoxSign.SelectedItem;
            
            agg.IdParameter = param.IdParameter;
            agg.Sign = sign.Sign;
            agg.Value = threshold;

            return true;
        }

        /// <summary>
        /// Shows the parameter's unit in brackets, e.g. unit "V" becomes "[V]"; a null unit leaves
        /// the label empty.
        /// </summary>
        void OnParameterChange (object sender, EventArgs e)
		{
            // With no parameter picked there is nothing to show, and the lists stay as they are.
            if (CBoxParameters.SelectedIndex == -1)
		    {
                return;
            }

		    MOParameter param = (MOParameter) CBoxParameters.SelectedItem;
            if (param.JM.IsNull)
            {
                LabelEventThresholdUnit.Text = "";
            }
            else
            {
                LabelEventThresholdUnit.Text = String.Format("[{0}]", param.JM.Value);
            }

            // In area mode the lists built by Init stay as they are; only the unit label changes.
            if (mParams.IdAggregationValue == 4) // areas in/out
            {
                return;
            }

            // Outside area mode, an area parameter switches the panel to the same lists Init
            // builds for area mode. The areas are reread from the cache each time such a parameter
            // is picked.
            if (param.IdParamType == ParamTypes.ParameterArea)
            {
                LabelSign.Text = LC.Localizer["Service.LabelEventAggAreasSign"];
                LabelThreshold.Text = LC.Localizer["Service.LabelThresholdArea"];

                // Clearing drops any earlier sign and threshold selection, so they must be picked
                // again after the parameter changes.
                CBoxSign.Items.Clear();
                CBoxThreshold.Items.Clear();
                CBoxSign.Items.Add(new SignInfo(BoolSign.InArea, LC.Localizer["Service.LabelEventSignInArea"]));
                CBoxSign.Items.Add(new SignInfo(BoolSign.NotInArea, LC.Localizer["Service.LabelEventSignNotInArea"]));

                CBoxThreshold.Items.Add(new EventThreshold(0, LC.Localizer["Service.LabelEventAggAllAreas"]));
                AreaCache areaCache = (AreaCache) AGS.CacheMgr.GetCache(CardFiles.Areas);
                foreach (AreaObj area in areaCache.Items)
                {
                    CBoxThreshold.Items.Add(new EventThreshold(area.Index, area.Name));
                }

                CBoxThreshold.Visible = true;
                TBoxThreshold.Visible = false;
            }
            else
            {
                // The text box keeps whatever was typed before, so a numeric threshold survives
                // switching between two non-binary parameters.
                CBoxSign.Items.Clear();
                CBoxThreshold.Items.Clear();

                LabelSign.Text = LC.Localizer["Service.LabelEventAggSign"];
                LabelThreshold.Text = LC.Localizer["Service.LabelEventThreshold"];

                // Binary parameters allow only = and <>, with threshold 1 for on and 0 for off.
                if (param.IsBinary)
                {
                    CBoxThreshold.Visible = true;
                    TBoxThreshold.Visible = false;
                    CBoxSign.Items.Add(new SignInfo(BoolSign.EQ, "="));
                    CBoxSign.Items.Add(new SignInfo(BoolSign.NE, "<>"));

                    CBoxThreshold.Items.Add(new EventThreshold(1, LC.Localizer["Service.LabelEventAggBinaryOn"]));
                    CBoxThreshold.Items.Add(new EventThreshold(0, LC.Localizer["Service.LabelEventAggBinaryOff"]));
                }
                else
                {
                    CBoxSign.Items.Add(new SignInfo(BoolSign.LE, "<="));
                    CBoxSign.Items.Add(new SignInfo(BoolSign.LT, "<"));
                    CBoxSign.Items.Add(new SignInfo(BoolSign.EQ, "="));
                    CBoxSign.Items.Add(new SignInfo(BoolSign.GT, ">"));
                    CBoxSign.Items.Add(new SignInfo(BoolSign.GE, ">="));
                    CBoxSign.Items.Add(new SignInfo(BoolSign.NE, "<>"));

                    CBoxThreshold.Visible = false;
                    TBoxThreshold.Visible = true;
                }
            }
        }

        /// <summary>
        /// The setter has no side effects, so the lists reflect a new value only when Init runs
        /// afterwards.
        /// </summary>
        public BaseEventParams VehicleData
        {
            get
            {
                return mVehicleData;
            }
            set
            {
                mVehicleData = value;
            }
        }

        /// <summary>
        /// The mode is read from this at every check. Replacing it after Init makes
        /// OnParameterChange and ReadData use the new mode while the lists still follow the old
        /// one.
        /// </summary>
        public AggregValueParams AggregateValue
        {
            get
            {
                return mParams;
            }
            set
            {
                mParams = value;
            }
        }

        public EventConditionParams CurrentAggregation
        {
            get
            {
                return mCurrentAgg;
            }
            set
            {
                mCurrentAgg = value;
            }
        }

        public bool AddMode
        {
            get
            {
                return mAddMode;
            }
            set
            {
                mAddMode = value;
            }
        }

        /// <summary>
        /// Follows the designer's disposal pattern: the container is released only on explicit
        /// disposal, and then the base class disposes the child controls.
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
        /// Wires SelectedIndexChanged to OnParameterChange, so any change of SelectedIndex, whether
        /// by code or by the user, reruns it. CBoxThreshold starts hidden, so the text box shows
        /// until Init picks a mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.CBoxThreshold = new ComboBoxEx();
            this.CBoxSign = new ComboBoxEx();
            this.CBoxParameters = new ComboBoxEx();
            this.LabelSign = new Label();
            this.LabelThreshold = new Label();
            this.LabelParameters = new Label();
            this.LabelEventThresholdUnit = new Label();
            this.TBoxThreshold = new TextBox();
            this.SuspendLayout();
            // 
            // CBoxThreshold
            // 
            this.CBoxThreshold.DisplayMember = "Text";
            this.CBoxThreshold.DrawMode = DrawMode.OwnerDrawFixed;
            this.CBoxThreshold.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxThreshold.FormattingEnabled = true;
            this.CBoxThreshold.ItemHeight = 14;
            this.CBoxThreshold.Location = new Point(161, 87);
            this.CBoxThreshold.Name = "CBoxThreshold";
            this.CBoxThreshold.Size = new Size(166, 20);
            this.CBoxThreshold.Style = eDotNetBarStyle.StyleManagerControlled;
            this.CBoxThreshold.TabIndex = 226;
            this.CBoxThreshold.Visible = false;
            // 
            // CBoxSign
            // 
            this.CBoxSign.DisplayMember = "Text";
            this.CBoxSign.DrawMode = DrawMode.OwnerDrawFixed;
            this.CBoxSign.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxSign.FormattingEnabled = true;
            this.CBoxSign.ItemHeight = 14;
            this.CBoxSign.Location = new Point(161, 56);
            this.CBoxSign.Name = "CBoxSign";
            this.CBoxSign.Size = new Size(166, 20);
            this.CBoxSign.Style = eDotNetBarStyle.StyleManagerControlled;
            this.CBoxSign.TabIndex = 225;
            // 
            // CBoxParameters
            // 
            this.CBoxParameters.DisplayMember = "Text";
            this.CBoxParameters.DrawMode = DrawMode.OwnerDrawFixed;
            this.CBoxParameters.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBoxParameters.FormattingEnabled = true;
            this.CBoxParameters.ItemHeight = 14;
            this.CBoxParameters.Location = new Point(161, 26);
            this.CBoxParameters.Name = "CBoxParameters";
            this.CBoxParameters.Size = new Size(166, 20);
            this.CBoxParameters.Style = eDotNetBarStyle.StyleManagerControlled;
            this.CBoxParameters.TabIndex = 224;
            this.CBoxParameters.SelectedIndexChanged += new EventHandler(this.OnParameterChange);
            // 
            // LabelSign
            // 
            this.LabelSign.Location = new Point(12, 54);
            this.LabelSign.Name = "LabelSign";
            this.LabelSign.Size = new Size(143, 23);
            this.LabelSign.TabIndex = 229;
            this.LabelSign.Text = "-Znak";
            this.LabelSign.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelThreshold
            // 
            this.LabelThreshold.Location = new Point(12, 84);
            this.LabelThreshold.Name = "LabelThreshold";
            this.LabelThreshold.Size = new Size(143, 23);
            this.LabelThreshold.TabIndex = 228;
            this.LabelThreshold.Text = "-Wartość progowa";
            this.LabelThreshold.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelParameters
            // 
            this.LabelParameters.Location = new Point(12, 24);
            this.LabelParameters.Name = "LabelParameters";
            this.LabelParameters.Size = new Size(143, 23);
            this.LabelParameters.TabIndex = 227;
            this.LabelParameters.Text = "-Parametr";
            this.LabelParameters.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelEventThresholdUnit
            // 
            this.LabelEventThresholdUnit.Location = new Point(334, 84);
            this.LabelEventThresholdUnit.Name = "LabelEventThresholdUnit";
            this.LabelEventThresholdUnit.Size = new Size(43, 23);
            this.LabelEventThresholdUnit.TabIndex = 232;
            this.LabelEventThresholdUnit.Text = "[%]";
            this.LabelEventThresholdUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // TBoxThreshold
            // 
            this.TBoxThreshold.BackColor = SystemColors.Window;
            this.TBoxThreshold.ForeColor = SystemColors.WindowText;
            this.TBoxThreshold.Location = new Point(161, 87);
            this.TBoxThreshold.MaxLength = 50;
            this.TBoxThreshold.MinimumSize = new Size(50, 4);
            this.TBoxThreshold.Name = "TBoxThreshold";
            this.TBoxThreshold.Size = new Size(166, 20);
            this.TBoxThreshold.TabIndex = 230;
            this.TBoxThreshold.TextAlign = HorizontalAlignment.Right;
            // 
            // EventParamsCanv
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.LabelEventThresholdUnit);
            this.Controls.Add(this.TBoxThreshold);
            this.Controls.Add(this.CBoxThreshold);
            this.Controls.Add(this.CBoxSign);
            this.Controls.Add(this.CBoxParameters);
            this.Controls.Add(this.LabelSign);
            this.Controls.Add(this.LabelThreshold);
            this.Controls.Add(this.LabelParameters);
            this.Name = "EventParamsCanv";
            this.Size = new Size(536, 165);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The combo box shows ToString, so Name is the visible text and Sign is what ReadData stores.
    /// </summary>
    class SignInfo
    {
        /// <summary>
        /// ReadData copies this into the condition, and SelectSign matches on it.
        /// </summary>
        public BoolSign Sign;
        public string Name;
        public SignInfo(BoolSign sign, string name)
        {
            Sign = sign;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Value becomes the condition threshold; Name is the displayed text.
    /// </summary>
    class EventThreshold
    {
        /// <summary>
        /// Holds an area index in area lists and 1 or 0 in binary lists. ReadData stores it
        /// unchanged as the condition value.
        /// </summary>
        public decimal Value;
        public string Name;
        public EventThreshold(decimal val, string name)
        {
            Value = val;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}

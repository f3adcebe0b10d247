/*
 * Proposes pairings between a vehicle's parameters and a device's sensors, and shows them in a
 * table with a checkbox for each pair. The constructor fills the table straight away. A first pass
 * pairs items whose names are equal, and a second pass pairs leftover items whose types
 * CompareByType accepts. Each pair found removes its parameter and sensor from the lists passed
 * in, so no item appears in two rows and the caller's lists end up holding only the unpaired
 * items. On OK, each checked row is written through BaseParameter.ModSensorConnectParam and the
 * form closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
	public class FConnectMODev : CFBaseForm, ILocalizable
    {

        /// <summary>
        /// Potencjalne parametry
        /// </summary>
        private List<BaseParameter>  mPList;
        /// <summary>
        /// Potencjalne czujniki
        /// </summary>
        private List<BaseSensor> mSList;

        /// <summary>
        /// Nazwa urz¹dzenia
        /// </summary>
        private string mDevName;
        /// <summary>
        /// Nazwa pojazdu
        /// </summary>
        private string mMOName;

		/// <summary>Columns of the table, in the order of ColModel1.</summary>
		private enum Cols { Enable, Param, Sensor }

		private System.ComponentModel.IContainer components;

        public XPTable.Models.Table TabXP_act;
        private ColumnModel ColModel1;
        public TableModel TabModel1;

        private TextColumn ColParam;
        private TextColumn ColSensor;
        private Label LabelInfo;
        private Panel panel1;
        private CommonComp.OkCancelLogo okCancelLogo1;
        /// <summary>
        /// Checkbox column at index Cols.Enable; each row's Checked state starts as true and
        /// decides whether that pair is saved on OK.
        /// </summary>
        private CheckBoxColumn ColCheck;

		/// <summary>
		/// pl and sl are stored by reference and shortened by FillTableXP, so the caller sees the
		/// removals; Localize and FillTableXP must follow InitializeComponent because they use the
		/// label and table model it creates.
		/// </summary>
		public FConnectMODev(List<BaseParameter> pl, List<BaseSensor> sl, string devName, string moName)
		{
			InitializeComponent();
            mPList = pl;
            mSList = sl;
            mDevName = devName;
            mMOName = moName;
            Localize();
            FillTableXP();
		}

        public void Localize()
        {
            // Without a localizer the designer texts stay, including the label's unformatted {0}
            // and {1} placeholders.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Devices.FConnectMODev"];
                LabelInfo.Text = string.Format(LC.Localizer["Devices.AutoConnectDevMO"], mMOName, mDevName);
            }
        }

        private void FillTableXP()
        {
            // Name matching runs before type matching, so a parameter that has a same-named sensor
            // is never paired by type with another sensor.
            TabModel1.Clear();
 
            ConnectByName();
            ConnectByType();
        }



        /// <summary>
        /// Greedy one-to-one pairing where ParamName equals PlaceName, and each parameter takes the
        /// first remaining sensor in list order. Example: parameters [A, B] and sensors [X named B,
        /// Y named A]. A skips X and matches Y, giving row A–Y. Both are removed, i drops to -1,
        /// and the loop resumes at 0 with B, which now matches X.
        /// </summary>
        private void ConnectByName()
        {
            int i, j;
            BaseParameter p;
            BaseSensor s;
            Row r;

            // Pary pasuj¹cych czujników i parametrów
            for (i = 0; i < mPList.Count; i++)
            {
                p = mPList[i];

                for (j = 0; j < mSList.Count; j++)
                {
                    s = mSList[j];

                    if (p.ParamName == s.PlaceName)
                    {
                        r = new Row();
                        // Cell 0 is the checkbox, created checked, so every proposed pair is
                        // preselected; the other two cells show name and type of each side.
                        r.Cells.AddRange(new Cell[] { new Cell("", true), new Cell(string.Format("{0} - {1}", p.ParamName, p.ParamTypeName)), new Cell(string.Format("{0} - {1}", s.PlaceName, s.TypeName)) });

                        // The sensor goes in the row tag and the parameter in the checkbox cell
                        // tag; okCancelLogo1_ClickOk reads them back from exactly these places.
                        r.Tag = s;
                        r.Cells[(int)Cols.Enable].Tag = p;

                        TabModel1.Rows.Add(r);

                        mPList.Remove(p);
                        // Removing at index i shifts the next parameter into slot i; the decrement
                        // plus the loop's increment revisits that slot instead of skipping it.
                        i--; //zapobieganie przeskokom w wspisach
                        mSList.Remove(s);
                        j--; //zapobieganie przeskokom w wspisach
                        // The parameter is paired, so the sensor scan ends and the outer loop
                        // moves on.
                        break;
                    }

                }
            }
        }

        /// <summary>
        /// Same greedy pass as ConnectByName, run only over the items that pass left unpaired, with
        /// CompareByType as the test: each parameter takes the first leftover sensor of a
        /// compatible type.
        /// </summary>
        private void ConnectByType()
        {
            int i, j;
            BaseParameter p;
            BaseSensor s;
            Row r;

            for (i = 0; i < mPList.Count; i++)
            {
                p = mPList[i];

                for (j = 0; j < mSList.Count; j++)
                {
                    s = mSList[j];

                    if (CompareByType(p, s))
                    {
                        r = new Row();
                        r.Cells.AddRange(new Cell[] { new Cell("", true), new Cell(string.Format("{0} - {1}", p.ParamName, p.ParamTypeName)), new Cell(string.Format("{0} - {1}", s.PlaceName, s.TypeName)) });

                        r.Tag = s;
                        r.Cells[(int)Cols.Enable].Tag = p;

                        TabModel1.Rows.Add(r);

                        mPList.Remove(p);
                        i--; //zapobieganie przeskokom w wspisach
                        mSList.Remove(s);
                        j--; //zapobieganie przeskokom w wspisach
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Most parameter types accept only the sensor type of the same name. SpeedGPS also accepts
        /// SpeedGPSGSM, EngineRPM also accepts EngineRPM2, and HigBeam also accepts HigBeam2.
        /// TempExt1WM accepts TempExt1WM, TempExt1, TempExt2 or TempExt1_2. Parameter types without
        /// a case never match.
        /// </summary>
        private bool CompareByType(BaseParameter p, BaseSensor s)
        {
            // Both ids are cast straight to the enums, so the mapping depends on the stored
            // numeric ids equalling the enum values.
            ParamTypes pt = (ParamTypes)p.IdParamType.Value;
            SensorTypes st = (SensorTypes)s.TypeGlobalID.Value;

            switch (pt)
            {
                case ParamTypes.SpeedGPS:
                    if (st == SensorTypes.SpeedGPS || st == SensorTypes.SpeedGPSGSM)
                        return true;
                    break;

                case ParamTypes.TempExt1WM:
                    if (st == SensorTypes.TempExt1WM || st == SensorTypes.TempExt1 || st == SensorTypes.TempExt2 || st == SensorTypes.TempExt1_2)
                        return true;

                    break;

                case ParamTypes.DriverDS1990:
                    if (st == SensorTypes.DriverDS1990)
                        return true;

                    break;

                case ParamTypes.EngineRPM:
                    if (st == SensorTypes.EngineRPM || st == SensorTypes.EngineRPM2)
                        return true;

                    break;

                case ParamTypes.WheelSpeed:
                    if (st == SensorTypes.WheelSpeed)
                        return true;

                    break;

                case ParamTypes.TotMilParam:
                    if (st == SensorTypes.TotMilParam)
                        return true;

                    break;

                case ParamTypes.TripMil:
                    if (st == SensorTypes.TripMil)
                        return true;

                    break;

                case ParamTypes.FuelLevel:
                    if (st == SensorTypes.FuelLevel)
                        return true;

                    break;

                case ParamTypes.FuelLevel1:
                    if (st == SensorTypes.FuelLevel1)
                        return true;

                    break;

                case ParamTypes.ParkBrake:
                    if (st == SensorTypes.ParkBrake)
                        return true;

                    break;

                case ParamTypes.Foward:
                    if (st == SensorTypes.Foward)
                        return true;

                    break;

                case ParamTypes.ServBrake:
                    if (st == SensorTypes.ServBrake)
                        return true;

                    break;

                case ParamTypes.StopCurr:
                    if (st == SensorTypes.StopCurr)
                        return true;

                    break;

                case ParamTypes.AccelPedal:
                    if (st == SensorTypes.AccelPedal)
                        return true;

                    break;

                case ParamTypes.HigBeam:
                    if (st == SensorTypes.HigBeam || st == SensorTypes.HigBeam2)
                        return true;

                    break;

                case ParamTypes.TurnSignalLeft:
                    if (st == SensorTypes.TurnSignalLeft)
                        return true;

                    break;

                case ParamTypes.TurnSignalRight:
                    if (st == SensorTypes.TurnSignalRight)
                        return true;

                    break;

                case ParamTypes.Ignition:
                    if (st == SensorTypes.Ignition)
                        return true;

                    break;

                case ParamTypes.DigitalInput:
                    if (st == SensorTypes.DigitalInput)
                        return true;

                    break;

                case ParamTypes.DigitalOutput:
                    if (st == SensorTypes.DigitalOutput)
                        return true;

                    break;

                case ParamTypes.FuelUsage:
                    if (st == SensorTypes.FuelUsage)
                        return true;

                    break;

                case ParamTypes.Voltage:
                    if (st == SensorTypes.Voltage)
                        return true;

                    break;

                case ParamTypes.TachoGTS:
                    if (st == SensorTypes.TachoGTS)
                        return true;

                    break;

                default: 
                    return false;
            }

            return false;
        }


        /// <summary>
        /// Only rows carrying both tags and a checked box are saved, one ModSensorConnectParam call
        /// per row with the sensor id first; unchecked rows are skipped even though their items
        /// were already removed from the lists at construction.
        /// </summary>
        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            Row r;
            BaseParameter p;
            BaseSensor s;

            for (int i = 0; i < TabModel1.Rows.Count; i++)
            {
                r = TabModel1.Rows[i];
                s = r.Tag as BaseSensor;

                if (s != null)
                {
                    p = r.Cells[(int)Cols.Enable].Tag as BaseParameter;

                    if(p != null)
                    {
                        if (r.Cells[(int)Cols.Enable].Checked == true)
                        {
                            BaseParameter.ModSensorConnectParam(s.IdSensor, p.IdParameter);
                        }
                    }
                }


            }

            // The result is set before Close so a caller using ShowDialog receives OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.TabXP_act = new XPTable.Models.Table();
            this.ColModel1 = new XPTable.Models.ColumnModel();
            this.ColCheck = new XPTable.Models.CheckBoxColumn();
            this.ColParam = new XPTable.Models.TextColumn();
            this.ColSensor = new XPTable.Models.TextColumn();
            this.TabModel1 = new XPTable.Models.TableModel();
            this.LabelInfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_act)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TabXP_act
            // 
            this.TabXP_act.AlternatingRowColor = System.Drawing.Color.Empty;
            this.TabXP_act.ColumnModel = this.ColModel1;
            this.TabXP_act.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabXP_act.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TabXP_act.FullRowSelect = true;
            this.TabXP_act.GridLines = XPTable.Models.GridLines.Both;
            this.TabXP_act.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TabXP_act.Location = new System.Drawing.Point(0, 36);
            this.TabXP_act.MinimumSize = new System.Drawing.Size(100, 100);
            this.TabXP_act.Name = "TabXP_act";
            this.TabXP_act.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.TabXP_act.Size = new System.Drawing.Size(673, 405);
            this.TabXP_act.TabIndex = 183;
            this.TabXP_act.TableModel = this.TabModel1;
            this.TabXP_act.Text = "table1";
            // 
            // ColModel1
            // 
            this.ColModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColCheck,
            this.ColParam,
            this.ColSensor});
            this.ColModel1.HeaderHeight = 22;
            // 
            // ColCheck
            // 
            this.ColCheck.Width = 25;
            // 
            // ColParam
            // 
            this.ColParam.Text = "Parametr [Nazwa - typ]";
            this.ColParam.Width = 300;
            // 
            // ColSensor
            // 
            this.ColSensor.Text = "Czujnik [Nazwa - typ]";
            this.ColSensor.Width = 300;
            // 
            // TabModel1
            // 
            this.TabModel1.RowHeight = 18;
            // 
            // LabelInfo
            // 
            this.LabelInfo.AutoSize = true;
            this.LabelInfo.Location = new System.Drawing.Point(30, 9);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(307, 13);
            this.LabelInfo.TabIndex = 184;
            this.LabelInfo.Text = "Połaczenie parametrów pojazdu {0} z czujnikami urządzenia {1}";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LabelInfo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(673, 36);
            this.panel1.TabIndex = 185;
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 441);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(673, 48);
            this.okCancelLogo1.TabIndex = 186;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // FConnectMODev
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(673, 489);
            this.Controls.Add(this.TabXP_act);
            this.Controls.Add(this.okCancelLogo1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConnectMODev";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FConnectMODev1";
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_act)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

    }
}

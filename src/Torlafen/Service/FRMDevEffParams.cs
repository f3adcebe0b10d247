/*
 * Collects the settings for a device efficiency analysis in a dockable panel and copies them into
 * a DevEfficientAnalizeParams. InitContent fills the device-type list, checks every type and loads
 * the company list. Choosing a company loads its measure objects with their devices into
 * mVehicles, and SetupVehicles shows only those whose device type is checked. GetParams is called
 * last and turns the date range, databases, limits and checked lists into the parameter object.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using FentaTo.Log;

namespace Torlafen.Service
{
    public partial class FRMDevEffParams : DockContent, IFormInitialize, ILocalizable
    {
        /// <summary>
        /// Rows from the most recent LoadVehicles call; SetupVehicles filters this list into
        /// ChbVehicles, so unchecking a type hides vehicles without reloading them.
        /// </summary>
        List<MoDevice> mVehicles = new List<MoDevice>();

        public FRMDevEffParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to controls created there.
            Localize();
        }

        public virtual bool InitContent()
        {
            DateRange.DtRange.StartDateTime = DateTime.Now.Date;
            // 86399 seconds is one second short of a day, so the default range is today 00:00:00
            // to 23:59:59.
            DateRange.DtRange.StopDateTime = DateRange.DtRange.StartDateTime.AddSeconds(86399);
            CLBoxDeviceTypes.Items.Add(DeviceType.GaltavangerF);
            CLBoxDeviceTypes.Items.Add(DeviceType.GaltavangerFir);
            CLBoxDeviceTypes.Items.Add(DeviceType.GaltavangerQ);
            CLBoxDeviceTypes.Items.Add(DeviceType.RotoStateF);			
			CLBoxDeviceTypes.Items.Add(DeviceType.RotoStateM);
            CLBoxDeviceTypes.Items.Add(DeviceType.TransloggerF);
            CLBoxDeviceTypes.Items.Add(DeviceType.TransloggerLN3);
            CLBoxDeviceTypes.Items.Add(DeviceType.TransloggerM);
            CLBoxDeviceTypes.Items.Add(DeviceType.TransloggerQ);
            CLBoxDeviceTypes.Items.Add(DeviceType.Zbyszek);
			CLBoxDeviceTypes.Items.Add(DeviceType.VisualLogger553);
			CLBoxDeviceTypes.Items.Add(DeviceType.TraxF905);
			CLBoxDeviceTypes.Items.Add(DeviceType.Locky);
            for (int i=0; i<CLBoxDeviceTypes.Items.Count ; i++)
            {
                // Each SetItemChecked raises ItemCheck and so SetupVehicles, but mVehicles is
                // still empty here, so the vehicle list stays empty.
                CLBoxDeviceTypes.SetItemChecked(i, true);
            }
            LoadBases();
            return true;
        }

        private void LoadBases()
        {
            string curBase = AGS.LicenseKey.BaseName;
            // Any license base other than "Torlafen_AllBases" gives a single entry with the
            // "Torlafen_" prefix cut off, so the name must start with that prefix.
            if (curBase != "Torlafen_AllBases")
            {
                CBoxCompany.Items.Add(curBase.Remove(0,"Torlafen_".Length));
                CBoxCompany.SelectedIndex = 0;
            }
            else
            {
                // In this mode index 0 is a placeholder ahead of the real databases;
                // OnSelectedDBChange and GetParams both treat index 0 specially.
                CBoxCompany.Items.Add("Wszystkie");
                CBoxCompany.SelectedIndex = 0;
                foreach (string s in AGS.SqlConnMgr.GetDatabaseList())
                {
                    CBoxCompany.Items.Add(s.Substring("Torlafen_".Length));
                }
            }
        }

        /// <summary>
        /// Tłumaczenie komponentów
        /// </summary>
        public void Localize()
        {
            // With no localizer the designer texts stay in place.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Service.DevEffPropertiesTitle"];
                BevelLCompany.Text = LC.Localizer["Service.Company"];
                BevelLOptions.Text = LC.Localizer["Service.DevEffOptions"];

                ChbSelectActCompany.Text = LC.Localizer["Service.DevEffCurrentCompany"];

                LabelMaxBreakTime.Text = LC.Localizer["Service.LabelMaxBreakTime"];
                LabelMaxGPSBreak.Text = LC.Localizer["Service.LabelMaxGPSBreak"];
                LabelMaxJump.Text = LC.Localizer["Service.LabelMaxJump"];
                LabelMaxOffTime.Text = LC.Localizer["Service.LabelMaxOffTime"];

                ChbSkipEfficient.Text = LC.Localizer["Service.DevSkipEfficient"];

                ChbJumpNoIgnition.Text = LC.Localizer["Service.DevEffJumpNoIgnition"];

            }
        }
        
        /// <summary>
        /// Pobiera parametry po takzeniu OK
        /// </summary>
        internal bool GetParams(DevEfficientAnalizeParams par)
        {
            // An empty or reversed range shows a warning and returns false, leaving par untouched.
            if (DateRange.DtRange.StartDateTime >= DateRange.DtRange.StopDateTime)
            {
                TorlafenMessageBox.Show(LC.Localizer["Services.DateTimeRangeFail"], LC.Localizer["TorlafenClient.AppTitle"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            par.DateStart = DateRange.DtRange.StartUTC;
            par.DateStop = DateRange.DtRange.StopUTC;

            // Index 0 or no selection sends every list entry after the first, with the prefix put
            // back; for example entries "Wszystkie", "A", "B" give "Torlafen_A", "Torlafen_B".
            if (CBoxCompany.SelectedIndex <= 0)
            {                
                par.DataBases = CBoxCompany.Items.Cast<string>().Skip(1).Select(x => "Torlafen_" + x).ToList();
            }
            else
            {
                par.DataBases = new List<string>(1);
                par.DataBases.Add("Torlafen_" + (string)CBoxCompany.SelectedItem);
            }

            // Convert.ToInt32 turns the decimal spinner values into minutes or metres, within the
            // designer ranges (3 to 240, 100 to 10000, 0 to 240).
            par.MaxBreakTime = Convert.ToInt32(MaxBrakeTime.Value);
            par.MaxGPSTime = Convert.ToInt32(MaxBreakGPS.Value);
            par.MaxJump = Convert.ToInt32(MaxJump.Value);
            par.MaxOffTime = Convert.ToInt32(MaxOffTime.Value);
            par.SkipEfficient = ChbSkipEfficient.Checked;
            par.JumpNoIgnition = ChbJumpNoIgnition.Checked;

            // Entries are appended to par.Types and par.MoList without clearing them first, so par
            // should arrive with those lists empty.
            for (int i=0; i<CLBoxDeviceTypes.CheckedItems.Count;i++)
            {
                par.Types.Add((DeviceType)CLBoxDeviceTypes.CheckedItems[i]);
            }

            for (int i = 0; i < ChbVehicles.CheckedItems.Count; i++)
            {
                par.MoList.Add((MoDevice)ChbVehicles.CheckedItems[i]);
            }

            return true;
        }

        private void OnCurrentCompanyClick(object sender, EventArgs e)
        {
            if (ChbSelectActCompany.Checked)
            {
                // Changing the selection here raises SelectedIndexChanged, which reloads the
                // vehicle list for that company.
                CBoxCompany.SelectedItem = AGS.CurrentDBName.Substring("Torlafen_".Length);
                CBoxCompany.Enabled = false;
            }
            else
                CBoxCompany.Enabled = true;
        }

        private void OnSelectedDBChange(object sender, EventArgs e)
        {
            // Index 0 never triggers a vehicle load, so the vehicle list keeps whatever it showed
            // before.
            if (CBoxCompany.SelectedIndex <= 0)
                return;

            LoadVehicles(CBoxCompany.Text);        
            // Passing -1 means no pending check change, so the filter uses the checked device
            // types as they stand.
            SetupVehicles(-1, false);
        }


        /// <summary>
        /// Załadowanie listy wszystkich obiektów z urządzeniami
        /// </summary>
        private void LoadVehicles(string db)
        {
            SqlDataReader reader = null;
            SqlConnection conn = null;
            try
            {
                // Cleared first so a failed query leaves an empty or partial list rather than
                // another company's rows.
                mVehicles.Clear();
                // Doubling "]" keeps the name inside the bracketed identifier used in the query.
                string dbName = (db ?? string.Empty).Replace("]", "]]");
                conn = new SqlConnection(AGS.SqlConnMgr.ConnectionString);
                conn.Open();
                StringBuilder sb = new StringBuilder();
                // The database is named in every table reference, so the query runs from master
                // against the chosen company's tables.
                sb.Append("use master; ");
                sb.Append(@"SELECT mo.idMeasureObject, RTRIM(mo.name), RTRIM(d.serialNr), d.globalTypeID, d.idDevice ");
                sb.AppendFormat(@"  FROM [TorlaFen_{0}].[dbo].MeasureObjects mo ", dbName);
                sb.AppendFormat(@"  JOIN [TorlaFen_{0}].[dbo].Parameters p ON (p.idMeasureObject = mo.idMeasureObject AND p.idParamType = {1}) ", dbName, 8);
                sb.AppendFormat(@"  JOIN [TorlaFen_{0}].[dbo].SensorDeviceR sdr ON (sdr.idSensor = p.idSensor) ", dbName);
                sb.AppendFormat(@"  JOIN [TorlaFen_{0}].[dbo].Device d ON (d.idDevice = sdr.idDevice) ", dbName);
                sb.Append(@" ORDER BY mo.name ");

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = sb.ToString();
                reader = cmd.ExecuteReader();
                while(reader.Read())
                {
                    MoDevice dev = new MoDevice();
                    dev.IdMeasureObject = reader.GetInt32(0);
                    dev.MoName = reader.GetString(1);
                    dev.DeviceNr = reader.GetString(2);
                    dev.DeviceType = reader.GetInt32(3);
                    dev.IDDevice = reader.GetInt32(4);

                    mVehicles.Add(dev);
                }
                // Reader and connection are nulled after a normal close so the finally block
                // closes them only when an exception skipped these lines.
                reader.Close();
                reader = null;
                conn.Close();
                conn = null;
            }
            catch (Exception e)
            {
                // Errors are only logged; the caller goes on with whatever rows were read.
                Logs.Log(Logs.LogLevel.Error, e);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                if (conn != null)
                    conn.Close();
            }
        }

        private void OnDevTypeCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's state changes, so the index and new state are
            // passed along for SetupVehicles to apply itself.
            SetupVehicles(e.Index, e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// Ustawienie listy pojazdów
        /// </summary>
        private void SetupVehicles(int ndx, bool add)
        {
            List<int> ldt = new List<int>();
            for (int i = 0; i < CLBoxDeviceTypes.CheckedItems.Count; i++)
            {
                ldt.Add((int)CLBoxDeviceTypes.CheckedItems[i]);
            }
            // Applies the pending change: a type being checked is not in CheckedItems yet and is
            // added, one being unchecked is still there and is removed.
            if (ndx != -1 && ndx < CLBoxDeviceTypes.Items.Count)
            {
                if (add)
                    ldt.Add((int)CLBoxDeviceTypes.Items[ndx]);
                else
                    ldt.Remove((int)CLBoxDeviceTypes.Items[ndx]);
            }
            // Rebuilding the list drops any vehicle check marks the user had set.
            ChbVehicles.Items.Clear();
            foreach (MoDevice dev in mVehicles)
            {
                if (ldt.Contains(dev.DeviceType))
                    ChbVehicles.Items.Add(dev);
            }
        }

        


    }
}

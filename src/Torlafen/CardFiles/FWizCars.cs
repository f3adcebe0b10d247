using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Adds a vehicle: its name, evidence number and organisational unit. The new measure object
    /// and its MOVehicles row are stored together; the other fields are filled in FEditCars.
    /// </summary>
    public class FWizCars : Form, ILocalizable
    {
        private VehicleNameCanv NameCanv;
        private Button BtnOk;
        private Button BtnCancel;
        private int mActOrgUnit = -1;
        private int mNewVehicle = -1;

        public FWizCars()
        {
            NameCanv = new VehicleNameCanv { Left = 0, Top = 0 };
            BtnOk = new Button { Top = NameCanv.Bottom + 8, Left = NameCanv.Right - 160, Width = 75 };
            BtnCancel = new Button { Top = NameCanv.Bottom + 8, Left = NameCanv.Right - 80, Width = 75, DialogResult = DialogResult.Cancel };
            BtnOk.Click += BtnOk_Click;
            Controls.AddRange(new Control[] { NameCanv, BtnOk, BtnCancel });
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(NameCanv.Right + 5, BtnOk.Bottom + 8);
            Localize();
        }

        /// <summary>Unit the vehicle is added to; after OK, the unit chosen in the wizard.</summary>
        public int ActOrgUnit
        {
            get { return mActOrgUnit; }
            set
            {
                mActOrgUnit = value;
                NameCanv.SelectedOrgUnitId = value;
            }
        }

        /// <summary>Id of the added vehicle (measure object), -1 until it is saved.</summary>
        public int NewVehicle
        {
            get { return mNewVehicle; }
        }

        public void InitContent()
        {
            NameCanv.Init();
        }

        public void Localize()
        {
            Text = LC.Localizer["CardFiles.FWizCarsTitle"];
            BtnOk.Text = LC.Localizer["Common.OK"];
            BtnCancel.Text = LC.Localizer["Common.Cancel"];
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The canvas warns about the first missing field itself.
            int owner = -1;
            if (!NameCanv.VerifyVehicleIdentity() || !NameCanv.GetVehicleOrgUnitId(ref owner))
                return;
            int id = Save(NameCanv.GetVehicleUniqueName().Trim(), NameCanv.GetVehicleGlobalId().Trim(), owner);
            if (id == SqlStmt.NullInt)
                return;

            mNewVehicle = id;
            mActOrgUnit = owner;
            // Other clients learn about the new vehicle only after it is stored.
            AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.BaseVehicles, ModTypes.Add, id, AGS.ApplicationToken),
                typeof(Shared.Communication3.MSG_CardFileMsgReply));
            DialogResult = DialogResult.OK;
            Close();
        }

        private static int Save(string name, string globalID, int owner)
        {
            SqlStmt st = new SqlStmt(AGS.SqlConn);
            try
            {
                // The evidence number is the vehicle's refName as well (MeasureObjectsCache's GlobalId, the reports' vehicle).
                st.Query = "INSERT INTO MeasureObjects (name, type, idOwner, refName) VALUES (@name, @type, @idOwner, @globalID); " +
                           "DECLARE @id INT = SCOPE_IDENTITY(); " +
                           "INSERT INTO MOVehicles (idMeasureObject, globalID) VALUES (@id, @globalID); " +
                           // Logged as addMeasureObject logs it, so the vehicles' cache takes the new vehicle.
                           "INSERT INTO Logs (idTable, idRec, operation) VALUES (9, @id, 1); " +
                           "SELECT @id";
                st.AddParameter("@name", SqlDbType.NVarChar, 50, name);
                st.AddParameter("@type", SqlDbType.Int, new BaseVehicles().IdMOType);
                st.AddParameter("@idOwner", SqlDbType.Int, owner);
                st.AddParameter("@globalID", SqlDbType.NVarChar, 50, globalID);
                st.PrepareQuery();
                st.Execute();
                return st.Read() ? st.GetInt32(0) : SqlStmt.NullInt;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Stop);
                return SqlStmt.NullInt;
            }
            finally
            {
                st.Close();
            }
        }
    }
}

/*
 * Builds a handover protocol and shows it in a ReportViewer. PrintHelper keeps one PrintDataSet of
 * five tables and reuses it for every PrintDoc call. PrintDoc empties the tables and lets
 * SetTables add rows from the document, the vehicle and the ProtocolCfg switches. It then adds one
 * header row of images, binds the tables to the viewer and picks the .rdlc file. Finally it
 * resolves worker, supervisor and owner names through the AGS caches and sets the report
 * parameters. Disposing PrintHelper disposes the tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Microsoft.Reporting.WinForms;
using System.IO;
using System.Drawing;
using Torlafen.FleetMgr.Properties;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;

namespace Torlafen.FleetMgr
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Holds the tables the report reads. Columns are fixed at construction, so each PrintDoc only
    /// adds rows.
    /// </summary>
    public class PrintDataSet : IDisposable
    {
        public System.Data.DataSet DataSet;
        public System.Data.DataTable ParamTable;
        public System.Data.DataTable HeadTable;
        public System.Data.DataTable OtherTable;
        public System.Data.DataTable GetsTable;
        public System.Data.DataTable DamageTable;
        public PrintDataSet()
        {
            DataSet = new DataSet();
            ParamTable = new DataTable();
            HeadTable = new DataTable();
            OtherTable = new DataTable();
            GetsTable = new DataTable();
            DamageTable = new DataTable();

            ((System.ComponentModel.ISupportInitialize)(this.ParamTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeadTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OtherTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GetsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DamageTable)).BeginInit();

            ParamTable.TableName = "ParamTable";
            HeadTable.TableName = "HeadTable";
            OtherTable.TableName = "OtherTable";
            GetsTable.TableName = "GetsTable";
            DamageTable.TableName = "DamageTable";

            DataSet.Tables.AddRange(new System.Data.DataTable[] { ParamTable, HeadTable, GetsTable, OtherTable, DamageTable });


            ((System.ComponentModel.ISupportInitialize)(this.ParamTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeadTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OtherTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GetsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DamageTable)).EndInit();

            // HeadTable gets byte-array columns because PrintDoc stores PNG-encoded images there,
            // or DBNull when an image is absent.
            AddColumn(HeadTable, "ImageLogo", System.Type.GetType("System.Byte[]"));
            AddColumn(HeadTable, "SchemaCarImg", System.Type.GetType("System.Byte[]"));
            
            
            AddColumn(ParamTable, "Lp", System.Type.GetType("System.String"));
            AddColumn(ParamTable, "Key", System.Type.GetType("System.String"));
            AddColumn(ParamTable, "Value", System.Type.GetType("System.String"));
            
            AddColumn(GetsTable, "Lp", System.Type.GetType("System.String"));
            AddColumn(GetsTable, "Key", System.Type.GetType("System.String"));
            AddColumn(GetsTable, "Value", System.Type.GetType("System.String"));
            
            AddColumn(OtherTable, "Lp", System.Type.GetType("System.String"));
            AddColumn(OtherTable, "Value", System.Type.GetType("System.String"));

            // DamageTable pairs each configured damage item (Value) with the matching line of the
            // document's Info text (Desc).
            AddColumn(DamageTable, "Value", System.Type.GetType("System.String"));
            AddColumn(DamageTable, "Desc", System.Type.GetType("System.String"));

        }

        public void Dispose()
        {
            ParamTable.Dispose();
            HeadTable.Dispose();
            OtherTable.Dispose();
            GetsTable.Dispose();
            DamageTable.Dispose();
            DataSet.Dispose();
        }

        /// <summary>
        /// Empties every table but keeps its columns. PrintDoc calls this before appending rows,
        /// so earlier ones do not remain.
        /// </summary>
        public void Clear() 
        {
            DataSet.Clear();
        }

        /// <summary>
        /// Creates a column of the given type and appends it to dt; adding a name the table already
        /// has makes the column collection throw.
        /// </summary>
        public DataColumn AddColumn(DataTable dt, string name, System.Type typ)
        {
            DataColumn NewCol = new DataColumn(name, typ);
            dt.Columns.Add(NewCol);
            return NewCol;
        }
    }

    /// <summary>
    /// Fills a PrintDataSet and drives the ReportViewer it is given; Dispose releases only the data
    /// set, not the viewer.
    /// </summary>
    public class PrintHelper :IDisposable
    {
        ReportViewer mViewer;
        PrintDataSet mDataSet;
        ProtocolCfg mConfig = new ProtocolCfg();
        public PrintHelper(ReportViewer viewer)
        {
            // LoadCfg is called only here, so every PrintDoc on this helper uses the settings read
            // when the helper was created.
            mConfig.LoadCfg();
            mViewer = viewer;
            mViewer.LocalReport.EnableHyperlinks = true;
            mDataSet = new PrintDataSet();
        }

        public void Dispose()
        {
            mDataSet.Dispose();
        }

        /// <summary>
        /// The tables are refilled before binding, and the parameters are set last, after
        /// ReportPath, because they must match the loaded report definition.
        /// </summary>
        public void PrintDoc(BasePropertyDoc doc, BaseVehicle veh)
        {
            mDataSet.Clear();
            SetTables(doc,veh);
            // data row
            DataRow row = mDataSet.HeadTable.NewRow();
            // If the user's header config has no logo, ImageLogo gets DBNull. Copying into a new
            // Bitmap and saving as PNG turns any source format into the bytes the column holds.
            ReportHeaderConfig rh = AGS.Glob.User.GetUserHdrConfig();
            if ((rh != null) && (rh.Logo != null))
            {
                Bitmap ob = new Bitmap(rh.Logo);
                MemoryStream ms = new MemoryStream();
                ob.Save(ms, ImageFormat.Png);
                row["ImageLogo"] = ms.ToArray();
            }
            else
            {
                row["ImageLogo"] = DBNull.Value;
            }
            // SchemaCarImg stays DBNull unless ShowCarSchema is set; then it holds the CarSchema
            // resource as PNG bytes.
            row["SchemaCarImg"] = DBNull.Value;
            if (mConfig.ShowCarSchema)
            {
                Bitmap ob = Resources.CarSchema;
                MemoryStream ms = new MemoryStream();
                ob.Save(ms, ImageFormat.Png);
                row["SchemaCarImg"] = ms.ToArray();
            }
            // The worker statement stays empty unless DocType is 1; then SetKeyWords fills the
            // configured template from the vehicle and the document date.
            string osw = "";
            if (doc.DocType.Value == 1)
            {
                osw = SetKeyWords(mConfig.WorkerStatement, veh,doc.Date.Value);
            }


            mDataSet.HeadTable.Rows.Add(row);
            // Clearing first replaces the designer's null-valued sources and any left from an
            // earlier print; each name must match a dataset name in the report definition.
            mViewer.LocalReport.DataSources.Clear();
            mViewer.LocalReport.EnableHyperlinks = true;
            mViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_ParamTable", mDataSet.ParamTable));
            mViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_HeadTable", mDataSet.HeadTable));
            mViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_OtherTable", mDataSet.OtherTable));
            mViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_GetsTable", mDataSet.GetsTable));
            mViewer.LocalReport.DataSources.Add(new ReportDataSource("DataSet1_DamageTable", mDataSet.DamageTable));

            // The database name is lowercased, trimmed and tested for the substring diagnosis, so
            // Diagnosis_Main picks DIA_F3228.rdlc and any other name picks FMD_F3228.rdlc.
            if (AGS.CurrentDBName.ToLower().Trim().Contains("diagnosis"))
            {
                mViewer.LocalReport.ReportPath = AGS.RepSchemaDir + @"\DIA_F3228.rdlc";
            }
            else
            {
                mViewer.LocalReport.ReportPath = AGS.RepSchemaDir + @"\FMD_F3228.rdlc";
            }
            
            
            // If the workers or org-unit cache is unavailable, PrintDoc returns early: the tables
            // are bound and the path is set, but no parameters are set and RefreshReport is not
            // called.
            WorkersCache wCache = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.IfNeeded) as WorkersCache;
            if (wCache == null) return;
            string WorkerName = "";
            string SpName = "";
            // DocType 1 gives the receiving wording and any other value the handing-over wording;
            // the phrase goes into Statement.
            string UnitInfo = (doc.DocType.Value == 1) ? "przyjmuję od" : "przekazuję do";



            // An id that is not in the cache leaves the name empty and the object null, which
            // blanks the ID card and PESEL values and may leave the owner unresolved.
            WorkerCacheObj SpNameObj = wCache.TryGetItem(doc.IdSupervisor.Value);
            if (SpNameObj != null)
            {
                SpName = string.Format("{0} {1}", SpNameObj.Name, SpNameObj.LastName);
            }
            WorkerCacheObj WNameObj = wCache.TryGetItem(doc.IdWorker.Value);
            if (WNameObj != null)
            {
                WorkerName = string.Format("{0} {1}", WNameObj.Name, WNameObj.LastName);
            }

            MeasureObjectObj mObj = (AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.IfNeeded) as MeasureObjectsCache).TryGetItem(doc.IdMeasureObject.Value);
            string Vowner = "";
            OrgUnitCache orgOwnerCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, CacheRefreshType.IfNeeded) as OrgUnitCache;
            if (orgOwnerCache == null) return;
            OrgUnitObj orgOwnerRec = null;
            // The owner org unit comes from the IdOwner of the record OwnerType names (supervisor,
            // worker or measure object) or, for Other, from the config. A missing record or an
            // unknown id leaves orgOwnerRec null and Vowner empty.
            switch (mConfig.OwnerType)
            {
                case ProtocolCfg.OwnerTypes.FromSupervisor:
                    if (SpNameObj != null)
                    {
                        orgOwnerRec = orgOwnerCache.TryGetItem(SpNameObj.IdOwner);
                    }
                    break;

                case ProtocolCfg.OwnerTypes.FromWorker:
                    if (WNameObj != null)
                    {
                        orgOwnerRec = orgOwnerCache.TryGetItem(WNameObj.IdOwner);
                    }
                    break;

                case ProtocolCfg.OwnerTypes.FormVehicle:
                    if (mObj != null)
                    {
                        orgOwnerRec = orgOwnerCache.TryGetItem(mObj.IdOwner);
                    }
                    break;

                case ProtocolCfg.OwnerTypes.Other:
                    orgOwnerRec = orgOwnerCache.TryGetItem(mConfig.IdOwner);
                    break;
            }

            // NameL2 is preferred and NameL1 is used when NameL2 is null or empty; for example,
            // NameL2 "" and NameL1 "U" give Vowner "U".
            if (orgOwnerRec != null)
            {
                Vowner = orgOwnerRec.NameL2;
            }
            if (String.IsNullOrEmpty(Vowner) && (orgOwnerRec != null))
            { 
                Vowner = orgOwnerRec.NameL1;
            }




            // Each name must be a parameter declared in the chosen .rdlc; the false flag keeps the
            // parameter out of the viewer's prompt area.
            List<ReportParameter> parameters = new List<ReportParameter>();

            // Both dates are shifted with ToLocalTime and formatted in the current culture's
            // default date and time pattern.
            parameters.Add(new ReportParameter("DocGenDateTime", doc.DateCreate.Value.ToLocalTime().ToString(), false));
            parameters.Add(new ReportParameter("Date", doc.Date.Value.ToLocalTime().ToString(), false));
            parameters.Add(new ReportParameter("Comments", doc.ToString(doc.Info), false));
            parameters.Add(new ReportParameter("GaltavanAplVer", System.Windows.Forms.Application.ProductVersion, false));
            parameters.Add(new ReportParameter("RepSymbol", mConfig.FormNumber, false));
            // With WorkerName "A B", DocType 1 and Vowner "U", this reads "Ja, A B przyjmuję od
            // U"; empty parts still leave their spaces.
            parameters.Add(new ReportParameter("Statement", string.Format("Ja, {0} {1} {2}", WorkerName, UnitInfo, Vowner), false));
            parameters.Add(new ReportParameter("DocumentNo",  doc.DocNrTxt.Value, false));
            parameters.Add(new ReportParameter("DocumentType","PROTOKÓŁ PRZYJĘCIA / ZDANIA MIENIA", false));
            parameters.Add(new ReportParameter("DocumentTypeShort", doc.DocType.Value == 1 ? "Przyjęcia" : "Zdania" , false));
            parameters.Add(new ReportParameter("DateType", "Data przekazania:", false));
            parameters.Add(new ReportParameter("Place", doc.Place.Value, false));

            parameters.Add(new ReportParameter("Supervisor", SpName, false));
            parameters.Add(new ReportParameter("Worker", WorkerName, false));
            parameters.Add(new ReportParameter("WorkerIdCard", (WNameObj != null) ? WNameObj.IdCard : "", false));
            parameters.Add(new ReportParameter("WorkerPesel", (WNameObj != null) ? WNameObj.Pesel : "", false));
            parameters.Add(new ReportParameter("WorkerStatement", osw, false));

            mViewer.LocalReport.SetParameters(parameters);
            mViewer.RefreshReport();

        }

        /// <summary>
        /// Fills {marka}, {model} and {rej} from the vehicle, or with a dotted line when a field is
        /// null, and fills {date_p} and {date_n} with short dates. Replace is case-sensitive and
        /// replaces every occurrence; "{marka} {model}" with a null mark and model "M" gives
        /// "........... M".
        /// </summary>
        private string SetKeyWords(string osw, BaseVehicle veh,DateTime dateP )
        {
            string key = osw;
            if (veh.TradeMark.IsNull)
            {
                key = key.Replace("{marka}", "...........");
            }
            else
            {
                key = key.Replace("{marka}", veh.TradeMark.Value);
            }
            if (veh.ModelName.IsNull)
            {
                key = key.Replace("{model}", "...........");
            }
            else
            {
                key = key.Replace("{model}", veh.ModelName.Value);
            }

            if (veh.RegistrationNr.IsNull)
            {
                key = key.Replace("{rej}", "...........");
            }
            else
            {
                key = key.Replace("{rej}", veh.RegistrationNr.Value);
            }
            key = key.Replace("{date_p}", dateP.ToLocalTime().ToShortDateString());
            key = key.Replace("{date_n}", DateTime.Now.ToShortDateString());
            return key;
        }
        /// <summary>
        /// Adds one ParamTable row for each enabled switch in a fixed order, so row numbers shift
        /// with the switches, then fills the other-info, receiver and damage tables from the config
        /// lists.
        /// </summary>
        private void SetTables(BasePropertyDoc doc, BaseVehicle veh)
        {
            if (mConfig.CarNr)
            {
                AddParameterRow("Nr rejestracyjny",veh.ToString(veh.RegistrationNr));
            }
            if (mConfig.Mark)
            {
                AddParameterRow("Marka", veh.ToString(veh.TradeMark));
            }
            if (mConfig.Model)
            {
                AddParameterRow("Model", veh.ToString(veh.ModelName));
            }
            if (mConfig.Vin)
            {
                AddParameterRow("Nr nadwozia (VIN)", veh.ToString(veh.Vin));
            }
            if (mConfig.EngineNr)
            {
                AddParameterRow("Nr silnika", veh.ToString(veh.EngineNr));
            }
            if (mConfig.GuaranteeCard)
            {
                AddParameterRow("Nr karty gwarancyjnej", veh.ToString(veh.WarrantyCard));
            }

            if (mConfig.Destiny)
            {
                AddParameterRow("Przeznaczenie", string.Join(", ", veh.VehicleTags.ToArray()));
            }

            if (mConfig.FuelCard)
            {
                AddParameterRow("Nr karty paliwowej",veh.ToString(veh.FuelCard));
            }

            if (mConfig.Counter)
            {
                
                // The custom format "0 km" rounds to a whole number and appends the text, so
                // 12345.6 gives "12346 km" and a null meter gives "". FuelLevel below works the
                // same way with " l".
                AddParameterRow("Stan licznika", (doc.Meter.IsNull) ? ("") : (((float)doc.Meter.Value).ToString("0 km", CultureInfo.CurrentCulture)));
            }

            if (mConfig.FuelLevel)
            {
                AddParameterRow("Poziom paliw", (doc.FuelLevel.IsNull) ? ("") : (((float)doc.FuelLevel.Value).ToString("0 l", CultureInfo.CurrentCulture)));
            }

            if (mConfig.NrEvidence)
            {
                AddParameterRow("Nr dowodu rejestracyjnego", veh.ToString(veh.NrEvidence));
            }

            if (mConfig.EngineCapacity)
            {
                AddParameterRow("Pojemność silnika", veh.ToString(veh.EngineCapacity));
            }

            if (mConfig.InsuranceNr)
            {
                AddParameterRow("Numer polisy", veh.ToString(veh.InsuranceNr));
            }

            // The MPK row needs both the switch and an MPK id on the document; an id missing from
            // the cache still adds the row, with an empty name.
            if (mConfig.Mpk) 
            {
                if (!doc.IdMpk.IsNull)
                {
                    string mpkName = string.Empty;
                    DictMPKObj obj = ((DictMPKCache)AGS.CacheMgr.GetCache(CardFiles.MPK)).TryGetItem(doc.IdMpk.Value);
                    if (obj != null) mpkName = obj.Name;
                    AddParameterRow("Konto MPK", mpkName);
                }
            }
            if (mConfig.Equipment)
            {
                // ReadEquipment runs only when the document has equipment ids and VehicleEquipment
                // is empty, so a list that already holds items is not read again.
                if ((doc.IdEquipment.Length > 0) && (doc.VehicleEquipment.Count == 0))
                {
                    doc.ReadEquipment(doc.IdPropertyDoc.Value);
                }
                AddParameterRow("Wyposażenie", string.Join("; ", doc.VehicleEquipment.ToArray()));
            }


            if (doc.DocType.Value == 1)
            {
                foreach (string row in mConfig.OtherListOut)
                {
                    AddOtherInfoRow(row);
                }
            }
            else 
            {
                foreach (string row in mConfig.OtherListIn)
                {
                    AddOtherInfoRow(row);
                }
            }

            

            // Each configured receiver gets a GetsTable row, numbered from 1, with an empty Value.
            foreach(string row in mConfig.ReceiversList)
            {
                DataRow rw1 = mDataSet.GetsTable.NewRow();
                rw1["Lp"] = mDataSet.GetsTable.Rows.Count + 1;
                rw1["Key"] = row;
                rw1["Value"] = "";
                mDataSet.GetsTable.Rows.Add(rw1);
            }

            // Damage items pair by position with the lines of Info. Lines a and b separated by CR
            // LF split on LF, and Trim drops the CR. A third item gets "", and Info lines beyond
            // the damage list are not printed.
            string[] desclst = doc.ToString(doc.Info).Split('\n');
            int i = 0;
            foreach (string row in mConfig.DamageList)
            {
                DataRow rw1 = mDataSet.DamageTable.NewRow();
                rw1["Value"] = row;
                if (desclst.Length > i)
                {
                    rw1["Desc"] = desclst[i].Trim();
                }
                else
                {
                    rw1["Desc"] = "";
                }

                mDataSet.DamageTable.Rows.Add(rw1);
                i++;
            }

        }

        /// <summary>
        /// Lp is the row count before the add, so OtherTable numbering starts at 0, while
        /// ParamTable and GetsTable start at 1.
        /// </summary>
        private void AddOtherInfoRow(string val)
        {
            DataRow rw1 = mDataSet.OtherTable.NewRow();            
            rw1["Lp"] = mDataSet.OtherTable.Rows.Count;
            rw1["Value"] = val;
            mDataSet.OtherTable.Rows.Add(rw1);
        }

        /// <summary>
        /// Lp is the row count plus one, so parameter rows are numbered from 1 in the order
        /// SetTables adds them.
        /// </summary>
        private void AddParameterRow(string key, string value)
        {
            DataRow rw1 = mDataSet.ParamTable.NewRow();
            rw1["Lp"] = mDataSet.ParamTable.Rows.Count + 1;
            rw1["Key"] = key;
            rw1["Value"] = value;
            mDataSet.ParamTable.Rows.Add(rw1);
        }

    }
}

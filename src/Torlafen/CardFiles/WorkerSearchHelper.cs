using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using XPTable.Models;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Finds workers in the workers cache by last name (param1) and first name (param2), each a
    /// case-insensitive part of the name; index, when not negative, is the worker's id.
    /// </summary>
    public class WorkerSearchHelper : ISearchFormHelper
    {
        /// <summary>What the search hands back: the worker and the unit it belongs to.</summary>
        public class WorkerInfo
        {
            public int IdUser;
            public int IdOwner;
        }

        public string SearchFormTitle { get; set; }
        public string Param1Label { get; set; }
        public string Param2Label { get; set; }
        public string Param3Label { get; set; }
        public ImageList ImageList { get { return null; } }

        public void FillList(Table list, string param1, string param2, int index)
        {
            list.ColumnModel = new ColumnModel(new Column[] { new TextColumn(Param1Label, 150), new TextColumn(Param2Label, 120), new TextColumn(Param3Label, 60) });
            list.TableModel = new TableModel();
            WorkersCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Workers) as WorkersCache;
            if (cache == null)
                return;
            foreach (WorkerCacheObj w in cache.Items)
            {
                if (index >= 0 && w.Index != index)
                    continue;
                if (!Contains(w.LastName, param1) || !Contains(w.Name, param2))
                    continue;
                Row r = new Row(new[] { new Cell(w.LastName), new Cell(w.Name), new Cell(w.Index.ToString()) });
                r.Tag = new WorkerInfo { IdUser = w.Index, IdOwner = w.IdOwner };
                list.TableModel.Rows.Add(r);
            }
        }

        internal static bool Contains(string value, string part)
        {
            return string.IsNullOrEmpty(part) || (value ?? "").IndexOf(part, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }

    /// <summary>
    /// Finds vehicles in the measure objects cache by name (param1) and registration number
    /// (param2); index, when not negative, is the vehicle's id.
    /// </summary>
    public class VehicleSearchHelper : ISearchFormHelper
    {
        /// <summary>What the search hands back: the vehicle and the unit it belongs to.</summary>
        public class VehicleInfo
        {
            public int IdMeasureObject;
            public int IdOwner;
        }

        public string SearchFormTitle { get; set; }
        public string Param1Label { get; set; }
        public string Param2Label { get; set; }
        public string Param3Label { get; set; }
        public ImageList ImageList { get { return null; } }

        public void FillList(Table list, string param1, string param2, int index)
        {
            list.ColumnModel = new ColumnModel(new Column[] { new TextColumn(Param1Label, 150), new TextColumn(Param2Label, 120), new TextColumn(Param3Label, 60) });
            list.TableModel = new TableModel();
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache == null)
                return;
            foreach (MeasureObjectObj m in cache.Items)
            {
                if (index >= 0 && m.Index != index)
                    continue;
                if (!WorkerSearchHelper.Contains(m.Name, param1) || !WorkerSearchHelper.Contains(m.RegistrationNr, param2))
                    continue;
                Row r = new Row(new[] { new Cell(m.Name), new Cell(m.RegistrationNr), new Cell(m.Index.ToString()) });
                r.Tag = new VehicleInfo { IdMeasureObject = m.Index, IdOwner = m.IdOwner };
                list.TableModel.Rows.Add(r);
            }
        }
    }
}

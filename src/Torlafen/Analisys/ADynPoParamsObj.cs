/*
 * A parameter holder for the ADYN_PO report: a start and stop date, a name, an
 * EOrgUnitCalculationType and the IDs of the selected vehicles. The copy constructor copies the
 * scalar fields and turns VehicleIds into a new list. Later changes to the source's sequence
 * therefore do not reach the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Класс параметров отчета "Отчет по Dynamics"
    /// </summary>
    public class ADynPoParamsObj : IReportParameters
    {
        System.DateTime mDateStart;
        System.DateTime mDateStop;
        string mRapName;
        EOrgUnitCalculationType mCalculationType;

        public ADynPoParamsObj()
        {
            // Both dates default to the current local time; the panel later replaces them with UTC
            // values.
            mDateStart = System.DateTime.Now;
            mDateStop = System.DateTime.Now;
            // Separate (per owning unit) is the default calculation type.
            mCalculationType = EOrgUnitCalculationType.Separate;
            // An empty sequence rather than null, so the copy constructor and
            // GetVehiclesIDCommaString can enumerate it at once.
            VehicleIds = Enumerable.Empty<int>();
        }

        /// <summary>
        /// Copies the dates and the calculation type and takes a snapshot of the vehicle list.
        /// </summary>
        public ADynPoParamsObj(ADynPoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mCalculationType = obj.mCalculationType;
            // ToList throws ArgumentNullException when the source's VehicleIds has been set to
            // null.
            VehicleIds = obj.VehicleIds.ToList();
        }

        public System.DateTime DateStart
        {
            get
            {
                return mDateStart;
            }
            set
            {
                mDateStart = value;
            }
        }

        public System.DateTime DateStop
        {
            get
            {
                return mDateStop;
            }
            set
            {
                mDateStop = value;
            }
        }

        public string RapName
        {
            get
            {
                return mRapName;
            }
            set
            {
                mRapName = value;
            }
        }
        #region IReportParameters Members

        public string Serialize()
        {
            return "";
        }
        /// <summary>
        /// Данные содержащие в строке заголовка
        /// Определяется в каждом отчете отдельно
        /// </summary>
        /// <returns></returns>
        public Torlafen.Kernel.ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
        }
        #endregion

        public EOrgUnitCalculationType CalculationType
        {
            get
            {
                return mCalculationType;
            }
            set
            {
                mCalculationType = value;
            }
        }

        public IEnumerable<int> VehicleIds { get; set; }

        public string GetVehiclesIDCommaString()
        {
            // A null list yields an empty string; otherwise a list copy is passed to
            // AGS.IntListToStr for formatting.
            return VehicleIds != null ? Torlafen.Kernel.AGS.IntListToStr(VehicleIds.ToList()) : string.Empty;
        }
    }
}

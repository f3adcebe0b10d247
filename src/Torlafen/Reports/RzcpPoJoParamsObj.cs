/*
 * Holds one report's parameters: the date window (UTC once the panel sets it), the checked unit
 * ids, a report name and a calculation type. The default constructor sets both dates to the
 * current local time, leaves OrgUnits null and chooses Separate. The copy constructor gives the
 * copy its own OrgUnits array. Serialize returns an empty string, Deserialize does nothing, and
 * GetMainParameter returns null.
 */
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    public class RzcpPoJoParamsObj : IReportParameters
    {
        #region Properties
        /// <summary>
        /// Data poczatku szukanego przeddzialu czasowego
        /// </summary>
        public System.DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        /// <summary>
        /// Data konca szukanego przeddzialu czasowego
        /// </summary>
        public System.DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        /// <summary>
        /// Nazwa raportu globalnego
        /// </summary>
        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }

        #endregion


        #region IReportParameters Members

        /// <summary>
        /// serializacja obiektu do Stringa
        /// </summary>
        /// <returns>zserializowany string</returns>
        public string Serialize()
        {
            // Returns the empty string, so these parameters produce no serialized form.
            string xml = "";

            return xml;
        }


        /// <summary>
        /// Metoda zwraca podstawowe parametry raportu
        /// </summary>
        /// <returns>Podstawowe parametry raportu na podstawie ktorych jest wystawiony</returns>
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        /// <summary>
        /// deserializacja parametrow raportu na podstawie stringu xml
        /// </summary>
        public void Deserialize(string xml)
        {
        }
        #endregion

        #region Privates
        private System.DateTime mDateStart;
        private System.DateTime mDateStop;
        private string mRapName;
        #endregion

        public int[] OrgUnits
        {
            get { return mOrgUnits; }
            set { mOrgUnits = value; }
        }

        public RzcpPoJoParamsObj()
        {
            // DateTime.Now is local time; RzcpPoJoParams overwrites both dates with UTC values
            // before the object is used for a query.
            mDateStart = System.DateTime.Now;
            mDateStop = System.DateTime.Now;
            mCalculationType = EOrgUnitCalculationType.Separate;
            mOrgUnits = null;
        }

        /// <summary>
        /// obj and its OrgUnits must be non-null. The new array means later changes to the source's
        /// ids do not reach the copy. CalculationType is not copied and keeps the enum's default
        /// value.
        /// </summary>
        public RzcpPoJoParamsObj(RzcpPoJoParamsObj obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            this.mOrgUnits = new int[obj.mOrgUnits.Length];
            System.Array.Copy(obj.mOrgUnits, this.mOrgUnits, obj.mOrgUnits.Length);
        }

        public EOrgUnitCalculationType CalculationType
        {
            get { return mCalculationType; }
            set { mCalculationType = value; }
        }

        #region Private fields
        private int[] mOrgUnits;
        private EOrgUnitCalculationType mCalculationType;
        #endregion
    }
}

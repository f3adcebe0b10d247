using System;

using Torlafen.Kernel;

namespace Torlafen.Reports
{
    /// <summary>
    /// Obiekt RuraRParamsObj persystujący parametry raportu RURA_R
    /// </summary>
    public class RuraRParamsObj : IReportParameters
    {
        private DateTime mDateStart, mDateStop;
        /// <summary>
        /// Neither constructor sets this, so it stays null until RapName is assigned.
        /// </summary>
        private string mRapName;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public RuraRParamsObj()
        {
            // These defaults are local time, unlike the UTC values RuraRParams.CheckData writes.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
        }
        /// <summary>
        /// Kostruktor kopiujący.
        /// </summary>
        /// <param name="obj">Obiekt kopiowany</param>
        public RuraRParamsObj(RuraRParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
        }
        /// <summary>
        /// Data/czas początkowy zakresu czasowego
        /// </summary>
        public DateTime DateStart
        {
            get { return this.mDateStart; }
            set { mDateStart = value; }
        }
        /// <summary>
        /// Data/czas końcowy zakresu czasowego
        /// </summary>
        public DateTime DateStop
        {
            get { return this.mDateStop; }
            set { mDateStop = value; }
        }
        /// <summary>
        /// Nazwa raportu
        /// </summary>
        public string RapName
        {
            get { return this.mRapName; }
            set { mRapName = value; }
        }

        #region IReportParameters Members

        /// <summary>
        /// Metoda Serialize nie jest używana, ponieważ okna raportu nie
        /// zapamiętuje parametrów między ponownym odpaleniem raportu
        /// </summary>
        /// <returns>Zwraca pusty ciąg znaków</returns>
        public string Serialize()
        {
            return "";
        }
        /// <summary>
        /// Parametry główne CORE
        /// </summary>
        /// <returns>Zwraca null</returns>

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }
        /// <summary>
        /// Metoda Deserialize nie jest używana, ponieważ okna raportu nie
        /// zapamiętuje parametrów między ponownym odpaleniem raportu
        /// </summary>
        /// <param name="xml">Łańcuch do deserializacji</param>
        public void Deserialize(string xml)
        {
        }
        #endregion
    }
}

/*
 * Holds the settings for one report run: a start and stop date, a report name, two lists of
 * integer ids and a reference to a form's radio button. Callers set these through properties, and
 * the copy constructor clones an object by giving it its own copies of the lists while still
 * pointing at the same radio button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Analisys;


namespace Torlafen.Analisys
{ 
      public class AvFuelParamsObj : IReportParameters
      {
            private DateTime mDateStart;
            private DateTime mDateStop;
            private string mRapName;
            private List<int> mMOList;
            private List<int> mFuelTypesList;
            private RadioButton mRBKm;
            
            /// <summary>
            /// Both dates start at the current local time, so a fresh object describes a
            /// zero-length range, and the lists stay null until assigned.
            /// </summary>
            public AvFuelParamsObj()
            {
                  mDateStart = DateTime.Now;
                  mDateStop = DateTime.Now;
                  mMOList = null;
                  mFuelTypesList = null;
                  mRBKm = null;
            }

            public AvFuelParamsObj( AvFuelParamsObj obj )
            {
                  mDateStart = obj.mDateStart;
                  mDateStop = obj.mDateStop;
                  mRapName = obj.mRapName;
                  // A list is copied into a new List only when present, so Add or Remove on the
                  // clone leaves the source unchanged, and a null list stays null.
                  if ( obj.mMOList != null ) {
                        mMOList = new List<int>( obj.mMOList );
                  }
                  if ( obj.mFuelTypesList != null ) {
                        mFuelTypesList = new List<int>(obj.mFuelTypesList);
                  }
                  // The button is shared rather than cloned, so both objects refer to the same
                  // control.
                  mRBKm = obj.mRBKm;
            }

            #region Accessors

            public DateTime DateStart
            {
                  get { return mDateStart; }
                  set { mDateStart = value; }
            }

            public DateTime DateStop
            {
                  get { return mDateStop; }
                  set { mDateStop = value; }
            }

            public string RapName
            {
                  get { return mRapName; }
                  set { mRapName = value; }
            }


            #endregion


            #region IReportParameters Members

            public string Serialize()
            {
                  return "";
            }

            public ReportMainParameter GetMainParameter()
            {
                  return null;
            }

            public void Deserialize(string xml)
            {
            }

            #endregion

            /// <summary>
            /// The getter returns the stored list itself, so callers can change it in place.
            /// </summary>
            public List<int> MOList
            {
                  get { return mMOList; }
                  set { mMOList = value; }
            }

            public List<int> FuelTypesList
            {
                  get { return mFuelTypesList; }
                  set { mFuelTypesList = value; }
            }

            public RadioButton RBKm
            {
                  get { return mRBKm; }
                  set { mRBKm = value; }
            }
      }

}

/*
 * Holds the settings for one run of the report: a date range, a measured object id with its
 * display name, a list of area ids, a map from tag ids to area ids, and two display flags. The
 * copy constructor gives the copy its own Areas list and TagsDict map. Serialize, Deserialize and
 * GetMainParameter satisfy IReportParameters.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
		public class RokSoParamsObj : IReportParameters
		{
				private DateTime						mDateStart;
				private DateTime						mDateStop;
				private string							mRapName;
				private int														mMOID;
				private String												mVehicleName;
				private List<int>				mAreas = new List<int>();
				private Dictionary<int, List<int>>						mTagsDict = new Dictionary<int, List<int>>();
				private bool																									mShowVisited;
				private bool																									mShowNotVisited;

				/// <summary>
				/// Starts with both dates at the current local time, MOID -1 and only visited items
				/// shown. Areas, TagsDict and RapName end up null, replacing the field
				/// initializers, so TagsDict must be assigned before code that enumerates it, such
				/// as RokSoTable.OnlyOneArea.
				/// </summary>
				public RokSoParamsObj()
				{
						mDateStart = DateTime.Now;
						mDateStop = DateTime.Now;
						mVehicleName = "";
						mMOID = -1;
						mAreas = null;
						mTagsDict = null;
						mShowVisited = true;
						mShowNotVisited = false;
				}

				public RokSoParamsObj(RokSoParamsObj obj)
				{
						mDateStart = obj.mDateStart;
						mDateStop = obj.mDateStop;
						mRapName = obj.mRapName;
						mVehicleName = obj.VehicleName;
						mMOID = obj.MOID;
						mAreas = obj.mAreas != null ? new List<int>(obj.mAreas) : null;
						// Dictionary's copy constructor copies the keys and the list references
						// only, so editing a tag's area list through the copy also changes it in
						// the source object.
						mTagsDict = obj.mTagsDict != null ? new Dictionary<int, List<int>>(obj.mTagsDict) : null;
						mShowVisited = obj.mShowVisited;
						mShowNotVisited = obj.mShowNotVisited;
				}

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

				public int MOID
				{
						get { return mMOID; }
						set { mMOID = value; }
				}

				public String VehicleName
				{
						get { return mVehicleName; }
						set { mVehicleName = value; }
				}

				public List<int> Areas
				{
						get { return mAreas; }
						set { mAreas = value; }
				}

				public Dictionary<int, List<int>> TagsDict
				{
						get { return mTagsDict; }
						set { mTagsDict = value; }
				}

				public bool ShowVisited
				{
						get { return mShowVisited; }
						set { mShowVisited = value; }
				}

				public bool ShowNotVisited
				{
						get { return mShowNotVisited; }
						set { mShowNotVisited = value; }
				}
		}
}

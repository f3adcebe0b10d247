/*
 * Holds cost report filter settings: a date range, a report name, two integer id lists and a text
 * filter. The copy constructor gives the copy its own id lists, turning null ones into empty
 * lists. GetIdsExpenseTypes joins expense type ids with commas, while Serialize, Deserialize and
 * GetMainParameter return empty or null results.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Torlafen.Analisys
{
	public class CostPoParamsObj:Torlafen.Kernel.IReportParameters
	{

		/// <summary>
		/// Both dates start at the current time and both lists start as null here, whereas copying
		/// yields empty lists.
		/// </summary>
		public CostPoParamsObj()
		{
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			mMOList = null;
			mExpenseTypesList = null;
			mTextFilter = "";
		}

		public CostPoParamsObj(CostPoParamsObj obj)
		{
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
			if (obj.mMOList != null)
				mMOList = new List<int>(obj.mMOList);
			else
				mMOList = new List<int>();
			if (obj.mExpenseTypesList != null)
				mExpenseTypesList = new List<int>(obj.mExpenseTypesList);
			else
				mExpenseTypesList = new List<int>();
			mTextFilter = obj.mTextFilter;
		}


		private DateTime mDateStart;
		public DateTime DateStart
		{
			get{return mDateStart;}
			set{mDateStart=value;}
		}
		
		private DateTime mDateStop;
		public DateTime DateStop
		{
			get{return mDateStop;}
			set{mDateStop=value;}	
		}
		
		private string mRapName;
		public string RapName
		{
			get{return mRapName;}
			set{mRapName=value;}	
		}
		
		public string Serialize()
		{
			return "";
		}
		
		public Kernel.ReportMainParameter GetMainParameter()
		{
			return null;
		}
		
	
		public  void Deserialize(string xml)
		{
		}
		
		public string GetIdsExpenseTypes()
		{
			// Null and empty lists both yield null, not an empty string.
			if (mExpenseTypesList == null)
				return null;
			if (mExpenseTypesList.Count == 0)
				return null;
			
			StringBuilder str = new StringBuilder();
			
			foreach(int id in mExpenseTypesList)
			{
				str.AppendFormat("{0},",id);
			}
			
			// Drops the trailing comma the loop leaves; ids 3 and 7 build "3,7," and return "3,7".
			str.Remove(str.Length - 1, 1);
			
			return str.ToString();
		}
		
		private List<int> mMOList;
		public List<int> MOList
		{
			get{return mMOList;}
			set{mMOList=value;}	
		}
		
		private List<int> mExpenseTypesList;
		public List<int> ExpenseTypesList
		{
			get{return mExpenseTypesList;}
			set{mExpenseTypesList=value;}	
		}
		
		private string mTextFilter;
		public string TextFilter
		{
			get{return mTextFilter;}
			set{mTextFilter=value;}
		}
	}
}

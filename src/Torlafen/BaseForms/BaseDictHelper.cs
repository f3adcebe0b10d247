/*
 * Default IDictionaryHelper for a simple name-only dictionary. The label properties supply UI
 * captions. SaveValue, ModValue and DelValue each build a fresh BaseDictWritter pointed at
 * DictName and forward the value to it. Subclasses set DictName in their constructor and override
 * FillList, and FillCategories where needed, because the base versions throw.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;


namespace Torlafen.BaseForms
{
	/// <summary>
	/// Summary description for BaseDictHelper.
	/// </summary>
	public class BaseDictHelper : IDictionaryHelper
	{		
		private string mDictionaryTitle = "Słownik";
		private string mListTitle = "Lista wartości";
		private string mColumnLp = "Lp.";
		private string mColumn1Value = "Nazwa";
		private string mColumn2Value = "Wartość";
		private string mCategoryLabel = "Kategoria";		
		/// <summary>
		/// Default casing and a category of -1 apply unless a caller or subclass changes them.
		/// </summary>
		private CharacterCasing mCharacterCasing = CharacterCasing.Lower;
		private int mCategory = -1;
		
		/// <summary>
		/// Must be set before any save, edit or delete, because every writer call uses it as
		/// DictName.
		/// </summary>
		private string mDictName = "";

		public string DictName
		{
			get{return mDictName;}
			set{mDictName = value;}
		}
		public string DictionaryTitle
		{
			get{return mDictionaryTitle;}
			set{mDictionaryTitle = value;}
		}
		public string ListTitle
		{
			get{return mListTitle;}
			set{mListTitle = value;}
		}
		public string ColumnLp
		{
			get{return mColumnLp;}
			set{mColumnLp = value;}
		}
		public string Column1Value
		{
			get{return mColumn1Value;}
			set{mColumn1Value = value;}
		}
		public string Column2Value
		{
			get{return mColumn2Value;}
			set{mColumn2Value = value;}
		}
		public string CategoryLabel
		{
			get{return mCategoryLabel;}
			set{mCategoryLabel = value;}
		}
		public CharacterCasing CharacterCasing
		{
			get{return mCharacterCasing;}
			set{mCharacterCasing = value;}
		}
		public virtual bool SaveValue(string value)
		{
			#region Simple DictWritter

			BaseDictWritter dictWritter = new BaseDictWritter();
			dictWritter.DictName = mDictName;
			dictWritter.Name = value;

			// Success means AddRecord returned anything other than SqlStmt.NullInt; the new id
			// itself is not passed back to the caller.
			return (dictWritter.AddRecord()!=SqlStmt.NullInt);

			#endregion
		}
		public virtual bool ModValue(int id, string value)
		{
			#region Simple DictWritter
			BaseDictWritter dictWritter = new BaseDictWritter();
			dictWritter.DictName = mDictName;
			dictWritter.Id = id;
			dictWritter.Name = value;
			return dictWritter.ModRecord();

			#endregion
		}
		public virtual bool DelValue(int id)
		{
			#region Simple DictWritter
		
			BaseDictWritter dictWritter = new BaseDictWritter();
			dictWritter.Id = id;
			dictWritter.DictName = mDictName;

			return dictWritter.DelRecord();
			#endregion
		}

		public virtual int Category 
		{
			get{return mCategory;}
			set{mCategory = value;}
		}
		/// <summary>
		/// Maximum entry length. Subclasses override it, for example 200 for vehicle groups.
		/// </summary>
		public virtual int MaxLength 
		{
			get{return 30;}
		}
		/// <summary>
		/// Throws NotImplementedException; a subclass must override it before a list can be filled.
		/// </summary>
		public virtual void FillList(ListView list)
		{
			throw new NotImplementedException();
		}
		public virtual void FillCategories(System.Windows.Forms.ComboBox cb)
		{
			throw new NotImplementedException();
		}
	}
}

/*
 * Backs the country dictionary, whose entries carry a code, a name and an English name instead of
 * a single value. The constructor pulls the three column captions from the localizer, and they
 * stay empty strings when no localizer exists. FillList copies every cached country into a
 * ListView and then installs a comparer on the name column. Writes go through a new
 * BaseCauntryWriter each time: the three-field SaveValue and ModValue calls succeed when AddRecord
 * returns something other than NullInt, and DelValue needs only the id.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlTypes;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;

namespace Torlafen.BaseForms
{
	public class CountryHelper : BaseDictHelper, IDictionaryCountryHelper
	{
		private string mColumnCode = ""; //Код страны
		private string mColumnName = ""; //Название страны
		private string mColumnEng  = ""; //Название на английском языке

		public CountryHelper()
		{
			//Получение локализованных строк
			if(LC.Localizer != null)
			{
				// These assignments are skipped when LC.Localizer is null, so the captions keep
				// their empty defaults.
				mColumnCode = LC.Localizer["CardFiles.CountryCode"];
				mColumnName = LC.Localizer["Common.LabelName"];
				mColumnEng =  LC.Localizer["CardFiles.EnglishName"];
			};
		}

		public override int MaxLength
		{
			get
			{
				// The limit applies to the country name, while the code has its own limit in
				// MaxCodeLength.
				return 30;
			}
		}

		public override bool DelValue(int id)
		{
			BaseCauntryWriter cauntryData = new BaseCauntryWriter();
			cauntryData.IdCountry = id;

			return cauntryData.DelRecord();
		}

		public override void FillList(System.Windows.Forms.ListView list)
		{
			Kernel.CountriesCache countriesCache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.Countries) as Kernel.CountriesCache;

			if (countriesCache == null) return;

			// Clearing the sorter before adding rows means each Add appends in cache order instead
			// of re-sorting the list on every insertion.
			list.ListViewItemSorter = null;

			int i = 1;

			//Обходим все элементы кэша для заполнения списка
			foreach(Kernel.CountryCacheObj country in countriesCache.Items)
			{
				// Sub-item 0 holds this running number, so code, name and English name land at
				// sub-items 1, 2 and 3.
				ListViewItem item = list.Items.Add(new ListViewItem(i.ToString()));
				item.SubItems.Add(country.Code);
				item.SubItems.Add(country.Name);
				item.SubItems.Add(country.EngName);
				// Tag holds the cache index so a selected row can be mapped back to its country.
				item.Tag = country.Index;
				i++;
			};

			// The sorter was reset above, so this check passes and a comparer is installed.
			// Sub-item 2 is the name, so rows end up ordered by country name.
			if(list.ListViewItemSorter == null)
			{
				//Сравнитель для списка
				list.ListViewItemSorter = new ListViewItemComparer(2);
			};
		}

		public string ColumnCode
		{
			get
			{
				return mColumnCode;
			}
			set
			{
				mColumnCode = value;
			}
		}

		public string ColumnName
		{
			get
			{
				return mColumnName;
			}
			set
			{
				mColumnName = value;
			}
		}

		public string ColumnEng
		{
			get
			{
				return mColumnEng;
			}
			set
			{
				mColumnEng = value;
			}
		}

		public int MaxCodeLength
		{
			get
			{
				// Country codes are limited to three characters, separate from the 30-character
				// MaxLength.
				return 3;
			}
		}

		public bool SaveValue(string code, string name, string engName)
		{
			BaseCauntryWriter cauntryWriter = new BaseCauntryWriter();
			cauntryWriter.Code    = code;
			cauntryWriter.Country = name;
			cauntryWriter.EngName = engName;
			return (cauntryWriter.AddRecord()!=SqlStmt.NullInt);
		}

		public bool ModValue(int id, string code, string name, string engName)
		{
			BaseCauntryWriter cauntryWriter = new BaseCauntryWriter();
			cauntryWriter.IdCountry = id;
			cauntryWriter.Code = code;
			cauntryWriter.Country = name;
			cauntryWriter.EngName = engName;
			return (cauntryWriter.AddRecord()!=SqlStmt.NullInt);
		}

		/// <summary>
		/// Сравнитель для колонок
		/// </summary>
		private class ListViewItemComparer : IComparer 
		{
			/// <summary>
			/// The sub-item index whose text is compared; the parameterless constructor picks 0,
			/// the running-number column.
			/// </summary>
			private int col;

			public ListViewItemComparer()
			{
				col = 0;
			}
			public ListViewItemComparer(int column)
			{
				col = column;
			}

			public int Compare(Object x, Object y) 
			{
				// The comparison is culture-aware and works on text, so in the number column "10"
				// sorts before "2". An item with fewer sub-items than col throws.
				return String.Compare(((ListViewItem)x).SubItems[col].Text, 
									  ((ListViewItem)y).SubItems[col].Text);
			}

		}//Class ListViewItemComparer
	}//class CountryHelper
}

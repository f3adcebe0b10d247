/*
 * Connects the aggregation-value dictionary to the BaseDictHelper contract. Each save, modify or
 * delete call builds a new BaseAggregationWriter, fills in the id and/or name, and returns the
 * writer's outcome as a bool. FillList reads the aggregation-values cache and appends only
 * user-defined entries to a ListView, giving each row a display number and keeping the cache index
 * in its Tag.
 */
namespace Torlafen.BaseForms
{
	using System;
	using System.Windows.Forms;
	using System.Data.SqlTypes;
	using Torlafen.DataTypes;
		
	using Torlafen.Kernel;

	public class AggregationValuesHelper : BaseDictHelper
	{
		public override int MaxLength
		{
			get
			{
				return 50;
			}
		}

		//Сохранение объекта
		public override bool SaveValue(string value)
		{
			BaseAggregationWriter aggregationData = new BaseAggregationWriter();
			aggregationData.AvName = value;
			System.Data.SqlTypes.SqlInt32 avSaved = aggregationData.AddRecord();
			// The SqlInt32 comparison yields an SqlBoolean, and IsTrue turns both a false result
			// and an SqlBoolean.Null result into false, so a null key from AddRecord counts as a
			// failed save.
			return (avSaved != Torlafen.DBTools.SqlStmt.NullInt).IsTrue;
		}

		//Модификация объекта
		public override bool ModValue(int id, string value)
		{
			//Модифицируем существующую запись
			BaseAggregationWriter aggregationData = new BaseAggregationWriter();
			aggregationData.IdAggregateValue = id;
			aggregationData.AvName = value;
			return aggregationData.ModRecord();
		}

		//Удаление объекта
		public override bool DelValue(int id)
		{
			BaseAggregationWriter aggregationData = new BaseAggregationWriter();
			aggregationData.IdAggregateValue = id;
			return aggregationData.DelRecord();
		}
		
		public override void FillList(System.Windows.Forms.ListView list)
		{
			Kernel.AggregationValuesCache avCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.AggregationValues) as Kernel.AggregationValuesCache;

			// Without the cache the list is left exactly as it was.
			if (avCache == null) return;

			// The counter only advances for rows that are added, so numbering stays gapless: if
			// the cache holds user, built-in, user entries, the rows are numbered 1 and 2.
			int i = 1;

			//Обходим все элементы кэша для заполнения списка
			foreach(Kernel.AggregateValueObj av in avCache.Items)
			{
				if (av.IsUserDefined)
				{
					ListViewItem item = list.Items.Add(new ListViewItem(i.ToString()));
					item.SubItems.Add(av.Name);
					// The display number and the stored index differ, so callers must read Tag
					// rather than the first column to get the cache index.
					item.Tag = av.Index;
					i++;
				}
			}
		}
	}
}

/*
 * Connects the expense-tag dictionary to the BaseDictHelper contract. A new BaseExpenseTagWriter
 * is created for each save, modify or delete; it receives the name and/or id, and its result is
 * returned as a bool. FillList rebuilds a ListView from the expense-tags cache, numbering rows
 * from 1 and storing each tag's cache index in Tag.
 */
namespace Torlafen.BaseForms
{
	using System;
	using System.Windows.Forms;
	using Torlafen.DataTypes;
		
	using Torlafen.Kernel;

	public class TagsExpensHelper : BaseDictHelper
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
			BaseExpenseTagWriter aggregationData = new BaseExpenseTagWriter();
			aggregationData.Name = value;
			System.Data.SqlTypes.SqlInt32 avSaved = aggregationData.AddRecord();
			// Because IsTrue maps a null comparison to false, a NullInt key returned by AddRecord
			// is reported as a failed save.
			return (avSaved != Torlafen.DBTools.SqlStmt.NullInt).IsTrue;
		}

		//Модификация объекта
		public override bool ModValue(int id, string value)
		{
			//Модифицируем существующую запись
			BaseExpenseTagWriter aggregationData = new BaseExpenseTagWriter();
			// IdExpenseTag selects the record that ModRecord overwrites with the new name.
			aggregationData.IdExpenseTag = id;
			aggregationData.Name = value;
			return aggregationData.ModRecord();
		}

		//Удаление объекта
		public override bool DelValue(int id)
		{
			BaseExpenseTagWriter aggregationData = new BaseExpenseTagWriter();
			aggregationData.IdExpenseTag = id;
			return aggregationData.DelRecord();
		}
		
		public override void FillList(System.Windows.Forms.ListView list)
		{
			Kernel.ExpenseTagsCache expenseTagsCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.ExpenseTags) as Kernel.ExpenseTagsCache;

			// When the cache is missing, FillList returns before clearing, so the rows already in
			// the list remain.
			if (expenseTagsCache == null) return;

			// Clearing before refilling keeps each row's display number equal to its position,
			// e.g. three tags give rows 1, 2 and 3 no matter what was shown before.
			list.Items.Clear();
			int i = 1;

			//Обходим все элементы кэша для заполнения списка
			foreach(Kernel.ExpenseTagObj expenseTag in expenseTagsCache.Items)
			{
				ListViewItem item = list.Items.Add(new ListViewItem(i.ToString()));
				item.SubItems.Add(expenseTag.Name);
				item.Tag = expenseTag.Index;
				i++;
			}
		}
	}
}

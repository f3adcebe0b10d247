/*
 * Connects the parameter-subtype dictionary to the BaseDictHelper contract. Each save, modify or
 * delete call builds a new BaseParamSubtypeWriter, sets its id and/or name, and returns the
 * writer's result. FillList lists every cached subtype, with a display number first and the cache
 * index kept in Tag.
 */
namespace Torlafen.BaseForms
{
	using System;
	using System.Windows.Forms;
	using Torlafen.DataTypes;
		
	using Torlafen.Kernel;

	public class ParamsSubtypesHelper : BaseDictHelper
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
			BaseParamSubtypeWriter aggregationData = new BaseParamSubtypeWriter();
			aggregationData.AvName = value;
			System.Data.SqlTypes.SqlInt32 avSaved = aggregationData.AddRecord();
			// IsTrue treats both a false and a null SqlBoolean as failure, so a NullInt key from
			// AddRecord makes SaveValue return false.
			return (avSaved != Torlafen.DBTools.SqlStmt.NullInt).IsTrue;
		}

		//Модификация объекта
		public override bool ModValue(int id, string value)
		{
			//Модифицируем существующую запись
			BaseParamSubtypeWriter aggregationData = new BaseParamSubtypeWriter();
			// The id chooses which record ModRecord changes, and the name replaces its old value.
			aggregationData.IdParamSubtype = id;
			aggregationData.AvName = value;
			return aggregationData.ModRecord();
		}

		//Удаление объекта
		public override bool DelValue(int id)
		{
			BaseParamSubtypeWriter aggregationData = new BaseParamSubtypeWriter();
			aggregationData.IdParamSubtype = id;
			return aggregationData.DelRecord();
		}
		
		public override void FillList(System.Windows.Forms.ListView list)
		{
			Kernel.ParamSubtypesCache paramTypesCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.ParamSubtypes) as Kernel.ParamSubtypesCache;

			// Without the cache, FillList returns and adds nothing.
			if (paramTypesCache == null) return;

			// The list is not cleared first, so rows are appended after any existing ones, with
			// numbering starting again at 1 on each call.
			int i = 1;

			//Обходим все элементы кэша для заполнения списка
			foreach(Kernel.ParamSubtypeObj paramType in paramTypesCache.Items)
			{
				ListViewItem item = list.Items.Add(new ListViewItem(i.ToString()));
				item.SubItems.Add(paramType.Name);
				// Tag keeps the cache index, which is separate from the display number in the
				// first column.
				item.Tag = paramType.Index;
				i++;
			}
		}
	}
}

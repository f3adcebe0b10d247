/*
 * A settings panel that maps each order field to a column of imported rows that have already been
 * split into strings. Init first loads the saved column indexes from config into mFilter. If
 * ImportValues holds at least one row, it then trims the rows and fills every combo box with the
 * entries of the first row, preselecting the saved index. ImportValues must therefore be set
 * before Init. CheckFilter later requires each field to take a different column, stores the
 * choices in mFilter and copies them to the caller's filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning.Privibex
{
	/// <summary>
	/// Настройки импорта для заказов Privibex
	/// </summary>
	internal partial class PrivibexImportFilterCanv : UserControl, ILocalizable, ICanvas
	{
		#region Declaration

		/// <summary>
		/// Rows of split strings, where row 0 supplies the combo captions; the property setter
		/// stores the caller's list itself, so ClearValue edits those same lists in place.
		/// </summary>
		private List<List<string>> mValues;
		/// <summary>
		/// Column index for each order field: filled by LoadFilter, overwritten field by field in
		/// CheckFilter, then copied out.
		/// </summary>
		private ImportFilter mFilter = new ImportFilter();
		/// <summary>
		/// Set by any SelectedIndexChanged; setting SelectedIndex from code raises that event too,
		/// so the preselection in SetupCombos also sets it.
		/// </summary>
		private bool mChanged;

		#endregion

		#region Constructor

		public PrivibexImportFilterCanv()
		{
			// Localize must follow InitializeComponent because it overwrites the label texts the
			// designer has just assigned.
			InitializeComponent();
			Localize();
		}

		#endregion

		#region ILocalizable Members

		public void Localize()
		{
			// Without a localizer the labels keep their designer texts.
			if (LC.Localizer != null)
			{
				LabNumberZIO.Text = LC.Localizer["RoutePlan.LabNumberZIO"];
				LabPlaceZSEE.Text = LC.Localizer["RoutePlan.LabPlaceZSEE"];
				LabPhone.Text = LC.Localizer["Common.Phone"];
				LabPostCode.Text = LC.Localizer["Common.Zip"];
				LabCity.Text = LC.Localizer["Maps.City"];
				LabStreet.Text = LC.Localizer["Common.Street"];
				LabBuildingNumber.Text = LC.Localizer["Common.BuildingNumber"];
				LabFlatNumber.Text = LC.Localizer["Common.FlatNumber"];
				// Each of these two labels joins two captions with "/", because one column feeds
				// both meanings.
				LabAddrAnnotation.Text = LC.Localizer["RoutePlan.LabAddrAnnotation"]
					+ "/" + LC.Localizer["RoutePlan.LabTypeNameZIO"];
				LabCreatDate.Text = LC.Localizer["RoutePlan.LabCreatDate"]
					+ "/" + LC.Localizer["RoutePlan.LabCount"];
				LabReceiptDate.Text = LC.Localizer["RoutePlan.LabReceiptDate"];
				LabOperatorRole.Text = LC.Localizer["RoutePlan.LabOperatorRole"];
				LabOrderAnnotation.Text = LC.Localizer["RoutePlan.LabOrderAnnotation"];
			}
		}

		#endregion

		public void Init()
		{
			// загрузить настройки фильтра
			LoadFilter();
			// With null or empty rows only the filter is loaded, and the combo lists are left as
			// they were.
			if (mValues != null && mValues.Count > 0)
			{
				ClearValue();
				// формирование списков
				SetupCombos();
			}
		}

		/// <summary>
		/// Загрузка настроек фильтра
		/// </summary>
		private void LoadFilter()
		{
			// Each value is a zero-based column index, with the default used when the key is
			// absent; the defaults run 0, 2, 3 … 13, so column 1 is unmapped by default.
			mFilter.NumberZIO = AGS.Config.GetValue("/Main/RoutePlan/Import/NumberZIO", 0);
			mFilter.PlaceZSEE = AGS.Config.GetValue("/Main/RoutePlan/Import/PlaceZSEE", 2);
			mFilter.Phone = AGS.Config.GetValue("/Main/RoutePlan/Import/Phone", 3);
			mFilter.PostCode = AGS.Config.GetValue("/Main/RoutePlan/Import/PostCode", 4);
			mFilter.City = AGS.Config.GetValue("/Main/RoutePlan/Import/City", 5);
			mFilter.Street = AGS.Config.GetValue("/Main/RoutePlan/Import/Street", 6);
			mFilter.BuildingNumber = AGS.Config.GetValue("/Main/RoutePlan/Import/BuildingNumber", 7);
			mFilter.FlatNumber = AGS.Config.GetValue("/Main/RoutePlan/Import/FlatNumber", 8);
			mFilter.AddrAnnotation = AGS.Config.GetValue("/Main/RoutePlan/Import/AddrAnnotation", 9);
			mFilter.CreatDate = AGS.Config.GetValue("/Main/RoutePlan/Import/CreatDate", 10);
			mFilter.ReceiptDate = AGS.Config.GetValue("/Main/RoutePlan/Import/ReceiptDate", 11);
			mFilter.OperatorRole = AGS.Config.GetValue("/Main/RoutePlan/Import/OperatorRole", 12);
			mFilter.OrderAnnotation = AGS.Config.GetValue("/Main/RoutePlan/Import/OrderAnnotation", 13);
		}

		/// <summary>
		/// заменить пустые значения в первой строке на идентификаторы.
		/// Обрезать лишние символы.
		/// </summary>
		private void ClearValue()
		{
			List<string> id = mValues[0];
			// An empty last caption, for example from a trailing separator, makes every row drop
			// its last entry. Each row must then be non-empty, or RemoveAt(-1) throws.
			bool replace = String.IsNullOrEmpty(id[id.Count - 1]);
			foreach (List<string> value in mValues)
			{
				if (replace)
				{
					value.RemoveAt(value.Count - 1);
				}
				for (int j = 0; j < value.Count; j++)
				{
					// Trim strips any run of these characters from both ends, so "\" Main St\t\""
					// becomes "Main St"; a null entry would throw here.
					value[j] = value[j].Trim(new char[] { '"', ' ', '\t', '\'' });
				}
			}
		}

		/// <summary>
		/// Формирование списков комбо боксов.
		/// Выделение выбранных значений
		/// </summary>
		private void SetupCombos()
		{
			// Every combo receives the same caption array, so a combo's SelectedIndex equals the
			// column index in every row.
			string[] src = mValues[0].ToArray();
			CBoxBuildingNumber.Items.Clear();
			// Номер дома
			CBoxBuildingNumber.Items.AddRange(src);
			CBoxPhone.Items.Clear();
			// Номер телефона
			CBoxPhone.Items.AddRange(src);
			CBoxOrderAnnotation.Items.Clear();
			// Примечание к заявке
			CBoxOrderAnnotation.Items.AddRange(src);
			CBoxNumberZIO.Items.Clear();
			// Номер заявки
			CBoxNumberZIO.Items.AddRange(src);
			CBoxCity.Items.Clear();
			// Название населенного пункта
			CBoxCity.Items.AddRange(src);
			CBoxCreatDate.Items.Clear();
			// Дата 
			CBoxCreatDate.Items.AddRange(src);
			CBoxStreet.Items.Clear();
			// Название улицы
			CBoxStreet.Items.AddRange(src);
			CBoxPlaceZSEE.Items.Clear();
			// Название пункта ЗСЭЭ/Выездной наряд
			CBoxPlaceZSEE.Items.AddRange(src);
			CBoxPostCode.Items.Clear();
			// Почтовый индекс
			CBoxPostCode.Items.AddRange(src);
			CBoxOperatorRole.Items.Clear();
			// Статус
			CBoxOperatorRole.Items.AddRange(src);
			CBoxFlatNumber.Items.Clear();
			// Номер квартиры
			CBoxFlatNumber.Items.AddRange(src);
			CBoxAddrAnnotation.Items.Clear();
			// Примечание к адресу/Тип заказа (ЗИО)
			CBoxAddrAnnotation.Items.AddRange(src);
			CBoxReceiptDate.Items.Clear();
			// Дата получения
			CBoxReceiptDate.Items.AddRange(src);

			// выбрать заданное в фильтре
			SelectFilter(CBoxBuildingNumber, mFilter.BuildingNumber);
			SelectFilter(CBoxPhone, mFilter.Phone);
			SelectFilter(CBoxOrderAnnotation, mFilter.OrderAnnotation);
			SelectFilter(CBoxNumberZIO, mFilter.NumberZIO);
			SelectFilter(CBoxCity, mFilter.City);
			SelectFilter(CBoxCreatDate, mFilter.CreatDate);
			SelectFilter(CBoxStreet, mFilter.Street);
			SelectFilter(CBoxPlaceZSEE, mFilter.PlaceZSEE);
			SelectFilter(CBoxPostCode, mFilter.PostCode);
			SelectFilter(CBoxOperatorRole, mFilter.OperatorRole);
			SelectFilter(CBoxFlatNumber, mFilter.FlatNumber);
			SelectFilter(CBoxAddrAnnotation, mFilter.AddrAnnotation);
			SelectFilter(CBoxReceiptDate, mFilter.ReceiptDate);
		}

		/// <summary>
		/// выбранный элемент в комбо боксе
		/// </summary>
		private void SelectFilter(ComboBox cBox, int index)
		{
			// Items.Clear has already dropped the old selection, so an out-of-range saved index
			// leaves the box unselected. For example, a saved 13 with only ten columns leaves it
			// blank, and CheckFilter then asks for a choice.
			if (index >= 0 && index < cBox.Items.Count)
			{
				cBox.SelectedIndex = index;
			}
		}

		/// <summary>
		/// При изменении фильтра - включить флаг установки
		/// </summary>
		private void OnFilterSettingsChange(object sender, EventArgs e)
		{
			mChanged = true;
		}

		/// <summary>
		/// Delete clears the selection, so CheckFilter rejects this field until a column is chosen
		/// again; the change also sets mChanged through SelectedIndexChanged.
		/// </summary>
		private void OnCBoxKeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				((ComboBox) sender).SelectedIndex = -1;
			}
		}

		#region Props

		/// <summary>
		/// Массив строк заказов с разделением
		/// </summary>
		public List<List<string>> ImportValues
		{
			get { return mValues; }
			set { mValues = value; }
		}

		/// <summary>
		/// флаг установки настроек фильтра
		/// </summary>
		public bool FilterChanged
		{
			get { return mChanged; }
			set { mChanged = value; }
		}

		#endregion

		#region Filter check set

		/// <summary>
		/// собрать данные фильтра
		/// </summary>
		internal bool CheckFilter(ImportFilter filter)
		{
			// Columns claimed so far, in check order. The first field that is empty or reuses an
			// earlier column shows a warning with its label text and stops. Fields already checked
			// keep their new values in mFilter, but the caller's filter is left untouched.
			List<int> selected = new List<int>();
			if (!CheckBox(CBoxNumberZIO, ref mFilter.NumberZIO, selected, LabNumberZIO.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxPlaceZSEE, ref mFilter.PlaceZSEE, selected, LabPlaceZSEE.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxPhone, ref mFilter.Phone, selected, LabPhone.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxPostCode, ref mFilter.PostCode, selected, LabPostCode.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxCity, ref mFilter.City, selected, LabCity.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxStreet, ref mFilter.Street, selected, LabStreet.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxBuildingNumber, ref mFilter.BuildingNumber, selected, LabBuildingNumber.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxFlatNumber, ref mFilter.FlatNumber, selected, LabFlatNumber.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxAddrAnnotation, ref mFilter.AddrAnnotation, selected, LabAddrAnnotation.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxCreatDate, ref mFilter.CreatDate, selected, LabCreatDate.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxReceiptDate, ref mFilter.ReceiptDate, selected, LabReceiptDate.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxOperatorRole, ref mFilter.OperatorRole, selected, LabOperatorRole.Text))
			{
				return false;
			}
			if (!CheckBox(CBoxOrderAnnotation, ref mFilter.OrderAnnotation, selected, LabOrderAnnotation.Text))
			{
				return false;
			}

			// The caller's filter is only updated once all thirteen fields pass.
			filter.Copy(mFilter);
			return true;
		}

		/// <summary>
		/// проверить выбор в этом комбобоксе и занесение в список выбранных полей
		/// </summary>
		private bool CheckBox(ComboBox cBox, ref int index, List<int> selected, string name)
		{
			// A field with no column selected is rejected; the warning names the field by its
			// label text.
			if (cBox.SelectedIndex == -1)
			{
				TorlafenMessageBox.Show(
					String.Format(LC.Localizer["RoutePlan.SelectImportFilter"], name),
					LC.Localizer["RoutePlan.Privibex_FImportTitle"], MessageBoxButtons.OK,
					MessageBoxIconA.Warning
					);
				return false;
			}
			// A column already taken by a field checked earlier is rejected, so two fields cannot
			// read the same column.
			if (selected.Contains(cBox.SelectedIndex))
			{
				TorlafenMessageBox.Show(
					String.Format(LC.Localizer["RoutePlan.ImportFilterSelected"], name),
					LC.Localizer["RoutePlan.Privibex_FImportTitle"], MessageBoxButtons.OK,
					MessageBoxIconA.Warning
					);
				return false;
			}
			// The ref parameter writes straight into the matching mFilter field.
			index = cBox.SelectedIndex;
			selected.Add(index);
			return true;
		}

		#endregion
	}
}

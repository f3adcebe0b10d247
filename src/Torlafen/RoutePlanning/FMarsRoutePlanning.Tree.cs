/*
 * Shows the selected planned route as a tree of areas with their delivery documents, and handles
 * the form's toolbar, menus, keys and document table. RefreshContent loads mRoutePoints from the
 * database and FillTree builds the tree from it. RefreshTree rebuilds the tree while keeping
 * expansion and selection. Both first recompute the area totals and the mDictDocsIds dictionary,
 * because area nodes display those totals. The document-table handlers edit documents through
 * dialogs and then update rows in place or reload the table. The navigation handlers check access,
 * then raise FormMessage so another form can open the chosen car, area or map layers.
 */
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using System.Collections.Generic;
using XPTable.Models;
using Torlafen.Plugins;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using Torlafen.Devices;
using System;
using XPTable.Renderers;
using Torlafen.BaseForms;
using Torlafen.Maps;
using Torlafen.MapControl;
using System.Text;
using Torlafen.Reports;
using System.Data;
using DevComponents.Editors;
using System.Data.SqlClient;
using Cell = DevComponents.AdvTree.Cell;


namespace Torlafen.RoutePlanning
{
	public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		#region Вспомогательные методы

		/// <summary>
		/// Пересчитывает всю суммарную информацию областей
		/// </summary>
		private void CalculateAreaFields()
		{
			//Вычисляем суммарную информацию для каждой области
			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				// DocsCount counts every document, including those with a null id, while the sums
				// below skip null fields.
				pt.Area.DocsCount = pt.DocsList.Count;	//Колво документов

				// The totals are reset on every call so that repeated refreshes recompute them
				// rather than add to them.
				pt.Area.Value = 0;	//Стоимость
				pt.Area.BoxesCount = 0;	//Коли-во коробок

				foreach (BaseDelivDoc doc in pt.DocsList)
				{
					// Null values count as zero: documents worth 100, null and 50 give Area.Value
					// 150 while DocsCount is 3.
					if (!doc.Value.IsNull) { pt.Area.Value += doc.Value.ToDouble(); }
					if (!doc.BoxesCnt.IsNull) { pt.Area.BoxesCount += doc.BoxesCnt.Value; }
				}
			}
		}

		/// <summary>
		/// Возвращает список id документов, добавленных в маршрут.
		/// </summary>
		/// <returns>Список id</returns>
		private List<int> GetRouteDocsIds()
		{
			// Collects ids across all points in route order, keeping duplicates and skipping
			// documents whose id is null.
			List<int> lst = new List<int>();

			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				foreach (BaseDelivDoc doc in pt.DocsList)
				{
					if (!doc.IdDeliveryDocument.IsNull) { lst.Add(doc.IdDeliveryDocument.Value); }
				}
			}
			return lst;
		}

		/// <summary>
		/// Заполняет словарь mDictDocsIds.
		/// Ключи - Id документов, добавленных в маршрут.
		/// </summary>
		private void FillDictDocsIds()
		{
			// Cleared first so the dictionary reflects only the current mRoutePoints.
			mDictDocsIds.Clear();
			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				foreach (BaseDelivDoc doc in pt.DocsList)
				{
					// The id is both key and value. Dictionary.Add throws ArgumentException if the
					// same document id appears twice anywhere in the route.
					if (!doc.IdDeliveryDocument.IsNull) { mDictDocsIds.Add(doc.IdDeliveryDocument.Value, doc.IdDeliveryDocument.Value); }
				}
			}
		}

		/// <summary>
		/// Перестраивает дерево маршрута. sel - id выделенной области дерева
		/// </summary>
		/// <param name="sel"></param>
		private void RefreshTree(int sel)
		{
			// Batches the clear and rebuild so the tree redraws once, at EndUpdate.
			this.TreeRoutePoints.BeginUpdate();
			this.TreeRoutePoints.Nodes.Clear();

			Node nFocus = null;	//Фокус
			Node nArea = null;	//Последняя область из маршрута

			// Both must run before AddTreeItemArea, which reads the area totals into its cells.
			FillDictDocsIds();	//Заполняем коллекцию id-шников документов, добавленных в маршрут
			CalculateAreaFields();	//Пересчитываем суммарную информацию областей

			//Перегоняем информацию из mRoutePoints в дерево
			foreach(BaseRoutePlanPoint pt in mRoutePoints)
			{
				// nArea keeps the last area after the loop; it becomes the selection when no point
				// matches sel.
				nArea = AddTreeItemArea(pt);	//Добавляем область

				foreach(BaseDelivDoc doc in pt.DocsList)
				{
					nArea.Nodes.Add(AddTreeItemDoc(doc));	//Добавляем документ к террии
				}

				//Разворачиваем/сворачиваем область
				if (pt.Expanded) { nArea.Expand(); }
				else { nArea.Collapse(); }

				this.TreeRoutePoints.Nodes.Add(nArea);	//Добавляем область в дерево

				//Если это фокусная область, запоминаем её
				if (pt.IdRoutePlannerPoint.Value == sel) { nFocus = nArea; }
			}

			//Восстанавливаем выделение
			if (nFocus != null) { this.TreeRoutePoints.SelectedNode = nFocus; }
			else if (nArea != null) { this.TreeRoutePoints.SelectedNode = nArea; }

			// Items are refreshed before EndUpdate so the rebuilt nodes are laid out before
			// redrawing resumes.
			this.TreeRoutePoints.RefreshItems();
			this.TreeRoutePoints.EndUpdate();
		}

		/// <summary>
		/// Конвертирует список id-шников документов в sql in
		/// </summary>
		private string ConvertList2SqlIn(List<int> lst)
		{
			// An empty list returns "(-1)" so that an IN clause built from it stays syntactically
			// valid.
			int cnt = lst.Count;
			if (cnt == 0) { return "(-1)"; }

			StringBuilder sb = new StringBuilder("(");
			// Commas go between ids and the closing parenthesis after the last one: [5, 7, 9]
			// gives "(5,7,9)" and [5] gives "(5)".
			for (int i = 0; i < cnt; i++)
			{
				if (i == (cnt - 1)) 
				{ 
					sb.Append(lst[i]); 
					sb.Append(")");
				}
				else 
				{ 
					sb.Append(lst[i]);
					sb.Append(",");
				}
			}
			return sb.ToString();
		}

		#endregion


		#region Процедуры создания и наполнения дерева маршрутных точек

		/// <summary>
		/// Создает и наполняет дерево маршрутных точек из списка.
		/// </summary>
		private void FillTree()
		{
			// Unlike RefreshTree, this expands every area and sets no selection; it is used right
			// after the points are loaded.
			CalculateAreaFields();	//Пересчитываем суммарную информацию областей
			FillDictDocsIds();

			//Перегоняем информацию из mRoutePoints в дерево
			this.TreeRoutePoints.BeginUpdate();
			this.TreeRoutePoints.Nodes.Clear();

			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				Node nArea = AddTreeItemArea(pt);	//Добавляем область
				
				foreach(BaseDelivDoc doc in pt.DocsList)
				{
					nArea.Nodes.Add(AddTreeItemDoc(doc));	//Добавляем документ к террии
				}

				nArea.Expand();	//Разворачиваем область
				this.TreeRoutePoints.Nodes.Add(nArea);	//Добавляем область в дерево
			}
			this.TreeRoutePoints.EndUpdate();
		}

		private Node AddTreeItemDoc(BaseDelivDoc dd)
		{
			// Tag keeps the document so handlers can recover it from the node. Document nodes use
			// image index 2, while area nodes use 0 or 3.
			Node nd = new Node() { Text = dd.Number, ImageIndex = 2, Tag = dd };

			// Cells are positional, each Add filling the next column, so adding or removing one
			// shifts every later column. This cell always shows "1".
			Cell cell = new Cell("1"); cell.StyleNormal = mRightAlign;
			nd.Cells.Add(cell);	//№ п/п

			// A null value or box count is shown as 0, matching how CalculateAreaFields treats
			// nulls.
			decimal dValue = dd.Value.IsNull ? 0 : dd.Value.Value;
			cell = new Cell(dValue.ToString()); cell.StyleNormal = mRightAlign;
			nd.Cells.Add(cell);	//Стоимость

			int iBoxes = dd.BoxesCnt.IsNull ? 0 : dd.BoxesCnt.Value;
			cell = new Cell(iBoxes.ToString()); cell.StyleNormal = mRightAlign;
			nd.Cells.Add(cell);	//Коли-во коробок

			// The date is converted to local time and shown as a date only; a null date leaves the
			// cell empty.
			cell = new Cell(dd.Date.IsNull ? "" : dd.Date.Value.ToLocalTime().ToString("yyyy-MM-dd"));
			nd.Cells.Add(cell);	//Дата поставки

			// Contractor.Info is parsed as XML with root Info. OpenTime and Other are read here
			// but placed in later columns.
			Xml xml = new Xml(dd.Contractor.Info.Trim(), "Info");
			string openTime = xml == null ? "" : xml.GetValue("Info/OpenTime", "");
			string other = xml == null ? "" : xml.GetValue("Info/Other", "");
			cell = new Cell(xml == null ? "" : xml.GetValue("Info/Patron", ""));
			nd.Cells.Add(cell);	//Патрон

			cell = new Cell(openTime);
			nd.Cells.Add(cell);	//Режим работв

			// The delivery type, STM flag and nomenclature columns are always left empty here.
			cell = new Cell("");
			nd.Cells.Add(cell);	//Тип доставки

			cell = new Cell("");
			nd.Cells.Add(cell);	//Признак СТМ

			cell = new Cell("");
			nd.Cells.Add(cell);	//Вид номенклатуры

			cell = new Cell(other);
			nd.Cells.Add(cell);	//Замечания к доставке

			return nd;
		}

		private Node AddTreeItemArea(BaseRoutePlanPoint pt)
		{
			// Numbering is PointOrder plus one, so PointOrder 0 shows as "1.  Name; Info".
			// Anchored points get image 3 and any other value gets 0.
			Node nd = new Node() { Text =  string.Format("{0}.  {1}; {2}", pt.PointOrder.Value + 1, pt.Area.Name.Trim(),  pt.Area.Info.Trim()) };
			nd.ImageIndex = (pt.Anchor == true) ? 3 : 0;
			nd.Tag = pt;

			// These three cells show the totals computed in CalculateAreaFields, which must have
			// run first.
			Cell cell = new Cell(pt.Area.DocsCount.ToString()); cell.StyleNormal = mRightAlign;
			nd.Cells.Add(cell);	//Колво документов области

			cell = new Cell(pt.Area.Value.ToString("")); cell.StyleNormal = mRightAlign;
			nd.Cells.Add(cell);	//Стоимость

			cell = new Cell(pt.Area.BoxesCount.ToString()); cell.StyleNormal = mRightAlign;
			nd.Cells.Add(cell);	//Коли-во коробок

			cell = new Cell("");
			nd.Cells.Add(cell);	//Дата поставки

			cell = new Cell("");
			nd.Cells.Add(cell);	//Режим работв

			cell = new Cell("");
			nd.Cells.Add(cell);	//Замечания к доставке

			string sumTime = "";
			// SumaryTime is nullable. It is cleared in SetEditMode, which leaves this cell empty
			// until it is computed again.
			if (pt.SumaryTime.HasValue) { sumTime = pt.SumaryTime.Value.ToLocalTime().ToString("yyyy-MM-dd  HH:mm:ss"); }
			cell = new Cell(sumTime);
			nd.Cells.Add(cell);	//Время прибытия

			//Для некоторых точек маршрута длина и время сегмента не вычисляются (начальные и конечные точки доставки)
			cell = new Cell(pt.SegmentLen.IsNull ? "" : string.Format("{0:F1} km", pt.SegmentLen.Value/1000));
			// SegmentLen is an SqlInt32 divided by the integer 1000, so the division drops the
			// remainder: 12345 becomes 12 and shows as "12.0 km".
			nd.Cells.Add(cell);	//Длина сегмента

			string segTime = "";
			// SegmentTime is in seconds: 3725 shows as "01:02:05".
			if (!pt.SegmentTime.IsNull) { segTime = TimeSpan.FromSeconds(pt.SegmentTime.Value).ToString(); }
			cell = new Cell(segTime);
			nd.Cells.Add(cell);	//Время сегмента

			cell = new Cell("");
			nd.Cells.Add(cell);	//Время стоянки

			return nd;
		}

		#endregion

		#region Формы, компоненты

		private void FMarsRoutePlanning_Load(object sender, EventArgs e)
		{
            // The map data source and print columns are set up before the refresh timer is
            // started.
            mMapSource = new RPlanDataSource(Maps.MInf.ModInfo.GetMapDataSource());
			CreatePrintTableColumns();
            RefreshTimer.Enabled = true;
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
            // Stops the refresh timer that Load started, as the form closes.
            RefreshTimer.Enabled = false;
		}




		#region Действия Toolbar мастера создания

		private void BItemAddWiz_Click(object sender, EventArgs e)
		{
			// On OK the list is reloaded before the new route is selected by id, so its row
			// exists; focus then moves to column 1 of that row.
			FWizRoutePlan wiz = new FWizRoutePlan();
			if (wiz.ShowDialog() == DialogResult.OK)
			{
				this.TreeRoutePoints.Nodes.Clear();
				RefreshPlanRouteList();
				this.PlanRouteList.SelectedRoute = wiz.PlanRoute.IdRoutePlanner.Value;
				this.PlanRouteList.FocusedCell = new CellPos(this.PlanRouteList.SelectedRow, 1);
			}
		}
		#endregion

		private void PlanRouteList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			// Only a new selection reloads content; clearing the selection alone leaves the
			// current tree.
			if (e.NewSelectedIndicies.Length > 0) { RefreshContent(); }
		}

		private void RefreshContent()
		{
			// No selection, or several rows selected, clears the content panels.
			if (this.PlanRouteList.SelectedItems.Length != 1) { ClearContent(); return; }

            BasePlanRoute prl = this.PlanRouteList.SelectedItems[0].Tag as BasePlanRoute;
			if (prl != null)
			{
				SetContent(prl);
				// The order matters: points are loaded first, then the id lists are taken from
				// them, then FillTree recomputes totals and builds nodes.
				mRoutePoints = BaseRoutePlanPoint.GetPointsFromDB(prl);
				mRouteDocsIds = GetRouteDocsIds(); //Заполняем список id-шников документов, входящих в маршрут
				mRoutePtsIds = GetRoutePtsIds(); //Заполняем список id-шников маршрутных точек, влхоядщих в маршрут
				FillTree();
				// Export state null or 1 enables only Allow; 2 or 3 enables only Disallow; any
				// other value disables both.
				MItemAllowToExport.Enabled = prl.ExportState.IsNull || prl.ExportState.Value == 1;
				MItemDisallowToExport.Enabled = !prl.ExportState.IsNull && (prl.ExportState.Value == 2 || prl.ExportState.Value == 3);

			}
			else { ClearContent(); }
		}


		private void FMarsRoutePlanning_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void FMarsRoutePlanning_KeyUp(object sender, KeyEventArgs e)
		{
			// Ctrl+N, checked on key release, creates a fast route plan, the same as BItemAddFast.
			if (e.Control && e.KeyValue == (int)Keys.N)
			{
				AddFastRoutePlanner();
			}
		}

		#region Действия левой панели дерева маршрутных точек

		#region Действия панели документов

		private void BtnRefresh_Click(object sender, EventArgs e)
		{
			// Each of these handlers reloads the whole document table from GetDocList with the
			// current filters.
			FillTableDocuments(GetDocList());
		}

		private void ComboDocSendState_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillTableDocuments(GetDocList());
		}

		private void ComboPeriod_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillTableDocuments(GetDocList());
			BtnRefresh.Focus();
		}

		private void MIDocDetails_Click(object sender, EventArgs e)
		{
			// Details need exactly one selected row; none or several shows a warning.
			if (this.TableDocuments.SelectedItems.Length == 0 || this.TableDocuments.SelectedItems.Length > 1)
			{
				TorlafenMessageBox.Show(
					LC.Localizer["RoutePlan.DocChoice"],
					LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK,
					MessageBoxIconA.Warning
					);
				return;
			}
			Row r = this.TableDocuments.SelectedItems[0];
			if (r == null) { return; }

			BaseDelivDoc dd = r.Tag as BaseDelivDoc;
			if (dd == null) { return; }

			FDocDetails fr = new FDocDetails(dd);
			fr.ShowDialog();
		}

		private void MISetArea_Click(object sender, EventArgs e)
		{
			if (this.TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(
					LC.Localizer["RoutePlan.DocChoice"],
					LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK,
					MessageBoxIconA.Warning
					);
				return;
			}

			//Берем выделенные документы и проверяем кол-во контрагентов.
			List<BaseDelivDoc> lstDocs = new List<BaseDelivDoc>();
			// Any selected row without a BaseDelivDoc tag ends the whole operation without a
			// message.
			foreach (Row r in this.TableDocuments.SelectedItems)
			{
				BaseDelivDoc dd = r.Tag as BaseDelivDoc;
				if (dd == null) { return; }

				lstDocs.Add(dd);
			}

			// Distinct non-null contractor ids: documents of contractors 4, 4 and 9 give [4, 9],
			// so the user must confirm.
			List<int> lstContractors = new List<int>();
			foreach (BaseDelivDoc doc in lstDocs)
			{
				if (!doc.Contractor.IdContractor.IsNull && !lstContractors.Contains(doc.Contractor.IdContractor.Value))
				{ lstContractors.Add(doc.Contractor.IdContractor.Value); }
			}
			if (lstContractors.Count > 1)
			{
				if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ToManyContr"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
				{ return; }
			}

			if (lstDocs.Count == 0) { return; }

			// The same id list fills the choice dialog and is passed to UpdadeDestAreas.
			List<int> lstIds = BaseDelivDoc.ContrAreasFromDB(lstDocs);	//Заполняем прокся-список id-шников областей контрагента

			FChoiceArea fc = new FChoiceArea(lstIds);
            if (fc.ShowDialog() == DialogResult.OK)
            {
                //Перезаписываем область у документов
                if (!BaseDelivDoc.UpdadeDestAreas(lstDocs, lstIds, fc.Area.IdArea.Value))
				{ return; }

				//Изменение области документов вместе с деревом террийдл документов
				foreach (Row r in this.TableDocuments.SelectedItems)
				{
					BaseDelivDoc dd = r.Tag as BaseDelivDoc;
					if (dd != null)
					{
						// A null old area becomes -1, so assigning any real area counts as a
						// change below.
						int idAreaOld = dd.IdArea.IsNull ? -1 : dd.IdArea.Value;	//Сохраняем старый id области
						dd.IdArea = new SqlInt32(fc.Area.IdArea.Value);	//Сохраняем новый id области
						// Columns 5, 4 and 2 of TableDocuments receive the area name, an image
						// from mAreaImgList and the contractor's area count.
						r.Cells[5].Text = string.Format("{0}; {1}", fc.Area.Name.Trim(), fc.Area.Info.Trim());	//Отображаем название территории
						
						//Отображаем картинку с серой область. Она появится только у тех байтов, которые имели красные области.
						r.Cells[4].Image = mAreaImgList.Images[0];

						//Проверяем, изменилось ли общее колво районов доставки
						if (idAreaOld != fc.Area.IdArea.Value)
						{
							// The area count is read again from the database only when the area
							// actually changed. It is written to both Data and Text so the cell's
							// value and display agree.
							int cnt = BaseDelivDoc.ContractorAreasCnt(dd.Contractor.IdContractor.Value);
							dd.Contractor.AreasCnt = new SqlInt32(cnt);
							r.Cells[2].Data = cnt;
							r.Cells[2].Text = cnt.ToString();
						}
					}
				}
			}
			fc = null;
			GC.Collect();
		}

		private void MIChangeState_Click(object sender, EventArgs e)
		{
			if (this.TableDocuments.SelectedItems.Length == 0)
			{
				TorlafenMessageBox.Show(
					LC.Localizer["RoutePlan.DocChoice"],
					LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK,
					MessageBoxIconA.Warning
					);
				return;
			}

			//Берем выделенные документы и проверяем кол-во контрагентов.
			List<BaseDelivDoc> lstDocs = new List<BaseDelivDoc>();
			// This follows the same selection and contractor checks as MISetArea_Click, with its
			// own question text.
			foreach (Row r in this.TableDocuments.SelectedItems)
			{
				BaseDelivDoc dd = r.Tag as BaseDelivDoc;
				if (dd == null) { return; }

				lstDocs.Add(dd);
			}

			List<int> lstContractors = new List<int>();
			foreach (BaseDelivDoc doc in lstDocs)
			{
				if (!doc.Contractor.IdContractor.IsNull && !lstContractors.Contains(doc.Contractor.IdContractor.Value))
				{ lstContractors.Add(doc.Contractor.IdContractor.Value); }
			}
			if (lstContractors.Count > 1)
			{
				if (TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ToManyContr2"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
				{ return; }
			}

			if (lstDocs.Count > 0)
			{
				List<DDSendStatesItem> lstStates = new List<DDSendStatesItem>();
				// The dialog is offered the send states listed in ComboDocSendState.
				foreach (DDSendStatesItem item in this.ComboDocSendState.Items)
				{ lstStates.Add(item); }

				FChangeDocState fc = new FChangeDocState(lstDocs, lstStates);
				if (fc.ShowDialog() == DialogResult.OK)
				{
					// After a change, the table is reloaded from the database rather than updated
					// row by row.
					FillTableDocuments(GetDocList());
				}
			}
		}



		#endregion

		#region Toolbar

		private void BItemDel_Click(object sender, EventArgs e)
		{
			BasePlanRoute bpr = this.PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}

			bool bCanDelete = false;
			// Deletion is allowed only when the route has a schedule id and CheckNoEditable
			// returns false for it; a null schedule id always blocks it.
			if (!bpr.IdRoutePlannersSchedule.IsNull) { bCanDelete = !BasePlanRoute.CheckNoEditable(bpr.IdRoutePlannersSchedule.Value);  }

			if (!bCanDelete)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoDeleteStartedRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}

			if (TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.ConfirmDelRoutePlan"], this.PlanRouteList.SelectedRouteName),
				LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Exclamation) != DialogResult.OK) { return; }

			// After the route is deleted by id, the content and tree are cleared and the list is
			// reloaded.
			BasePlanRoute.DelPlanRoute(this.PlanRouteList.SelectedRoute);
			ClearContent();
			this.TreeRoutePoints.Nodes.Clear();

			RefreshPlanRouteList();
		}

        private void BItemAddFast_Click(object sender, EventArgs e)
        {
            AddFastRoutePlanner();
        }

		private void BItemMod_Click(object sender, EventArgs e)
		{
			ShowModForm(0);
		}

		private void BtnEditCar_Click(object sender, EventArgs e)
		{
			ShowModForm(1);
		}
		#endregion

		#endregion

		#region Действия правой панели дерева маршрутных точек

		private void TreeRoutePoints_AfterExpand(object sender, AdvTreeNodeEventArgs e)
		{
			// Only area nodes carry a BaseRoutePlanPoint, so document nodes are ignored. The
			// stored flag is what RefreshTree restores.
			BaseRoutePlanPoint pt = e.Node.Tag as BaseRoutePlanPoint;
			if (pt != null) { pt.Expanded = true; }
		}

		private void TreeRoutePoints_AfterCollapse(object sender, AdvTreeNodeEventArgs e)
		{
			BaseRoutePlanPoint pt = e.Node.Tag as BaseRoutePlanPoint;
			if (pt != null) { pt.Expanded = false; }
		}


		#endregion

		#region Компоненты карты

		private List<int> GetDocListFromOnePoint(BaseRoutePlanPoint p)
		{
			// Ids of a single point's documents, with null ids skipped.
			List<int> lst = new List<int>();

			foreach(BaseDelivDoc doc in p.DocsList) 
			{ 
				if(!doc.IdDeliveryDocument.IsNull) { lst.Add(doc.IdDeliveryDocument.Value); } 
			}
			return lst;
		}

		/// <summary>
		/// Возвращает список id областей, добавленных в маршрут.
		/// </summary>
		/// <returns>Список id</returns>
		private List<int> GetRoutePtsIds()
		{
			// Points with a null id are skipped, so the list can be shorter than mRoutePoints.
			List<int> lst = new List<int>();

			foreach (BaseRoutePlanPoint pt in mRoutePoints)
			{
				if (!pt.IdRoutePlannerPoint.IsNull) { lst.Add(pt.IdRoutePlannerPoint.Value); }
			}
			return lst;
		}

		/// <summary>
		/// Вызывается при включении/выключении режима редактирования
		/// </summary>
		/// <param name="editMode"></param>
		private void SetEditMode(bool editMode)
		{
			// Passing true enables the route list and the add, edit and delete buttons. Passing
			// false disables them, enables Cancel and shows the edit-mode label.
			this.PlanRouteList.Enabled = editMode;
			this.BItemAdd.Enabled = editMode;
			this.BItemMod.Enabled = editMode;
			this.BItemDel.Enabled = editMode;
			this.BtnEditCar.Enabled = editMode;

			this.BItemCancel.Enabled = !editMode;
			this.LabelEditMode.Visible = !editMode;
			ToolBar.Refresh();

			/*Если мы отменяем редактирование, следует также уничтожить информацию о вычислениях времен и длин сегментов маршрута. 
			 * При последующем перерисовывании с БД начнутся вычисления. Но когда мы завершаем запись в БД маршрута, 
			 * мрашрутные точки удаляются, а вместе с ними и их чайлд одно к одному - дадные о вычисленях*/

			#region ClearSegments

			if (mClearSegments)
			{
				// This block runs only while mClearSegments is true. A call with it false skips
				// the block and sets the flag back to true, so the skip applies to that one call.
				if (this.PlanRouteList.SelectedBasePlanRoute != null && this.PlanRouteList.SelectedBasePlanRoute.LayersLst != null)
				{
					// Without layers, BItemMap_Click falls back to ShowAllTreePts.
					this.PlanRouteList.SelectedBasePlanRoute.LayersLst.Clear();
					this.PlanRouteList.SelectedBasePlanRoute.LayersLst = null;
				}

				if (!editMode)
				{
					// Only when passed false are the computed segment lengths, times and arrival
					// times wiped, so the tree then shows those columns empty.
					foreach (BaseRoutePlanPoint pt in mRoutePoints)
					{
						pt.SegmentTime = SqlInt32.Null;
						pt.SegmentLen = SqlInt32.Null;
						pt.SumaryTime = null;
					}
				}

				// The tree is rebuilt around the selected area. If the selected node is a
				// document, its tag is not a point and no rebuild happens.
				if (this.TreeRoutePoints.SelectedNodes.Count > 0)
				{
					BaseRoutePlanPoint pt = this.TreeRoutePoints.SelectedNode.Tag as BaseRoutePlanPoint;
					if (pt != null) { RefreshTree(pt.IdRoutePlannerPoint.Value); }
				}
				else { RefreshTree(-1); }
			}
			else { mClearSegments = true; }
			#endregion
		}

		#endregion

		#region Менюшки маршрутных точек и документов

		private void BItemGoToCar_Click(object sender, EventArgs e)
		{
			MsgSelectCar mc = new MsgSelectCar();
			// With no selected route, the message carries car id -1 and owner -1.
			int ownCar = -1;
			mc.Owner = -1;

			BasePlanRoute pr = PlanRouteList.SelectedBasePlanRoute;
			if (pr != null)
			{
				ownCar = pr.IdMO.Value;
				// The owner is taken from the measure-object cache by the route's car id; if it is
				// not found, Owner stays -1.
				MeasureObjectObj mo = (AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache).GetItem(ownCar);
				if (mo != null)
				{
					mc.Owner = mo.IdOwner;
				}
			}			

			FormInfo fi1 = AGS.GetFormByName("FCardCars");
			if (fi1 == null) { return; }
			// The target form must exist and the user must have access to it before the message is
			// raised.
			if (!AGS.Glob.User.HasAccessToForm(fi1)) { TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning); return; }
			if (FormMessage != null)
			{
				FormMessage(this, new FormMessageArgs(ownCar, EFormMessageType.TransferId, Info.IdForm, FormMessageArgs.GetId((ushort)Ids.FPlanerGroup, (ushort)fi1.IdForm), mc));
			}
		}

		private void BItemGoToAreas_Click(object sender, EventArgs e)
		{
			BaseArea ba = null;

			// The first selected tree node that holds a point with an area wins.
			foreach (Node n in this.TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint pt = n.Tag as BaseRoutePlanPoint;
				if (pt != null && pt.Area != null) { ba = pt.Area; break; }
			}

			//Если в дренве не было выаделенных нодов. Пробуем из таблицы.
			if (ba == null)
			{
				foreach (Row r in this.TableDocuments.SelectedItems)
				{
					BaseDelivDoc dd = r.Tag as BaseDelivDoc;
					if (dd != null)
					{
						// A document without an area uses its contractor's only area. Documents
						// with an area id get a BaseArea carrying just that id. Any other row is
						// skipped and the next one is tried, so ba may stay null and still be
						// sent.
						if (dd.IdArea.IsNull && dd.Contractor.AreasCnt == 1)
						{
							GetContractorArea(dd, out ba);
							break;
						}
						else if (!dd.IdArea.IsNull)
						{
							ba = new BaseArea();
							ba.IdArea = new SqlInt32(dd.IdArea.Value);
							break;
						}
					}
				}
			}

			FormInfo fi = AGS.GetFormByName("FormClientAreasMap");
			if (fi == null) { return; }
			if (!AGS.Glob.User.HasAccessToForm(fi)) { TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning); return; }
			if (FormMessage != null)
			{
				FormMessage(this, new FormMessageArgs(-1, EFormMessageType.TransferId, Info.IdForm, FormMessageArgs.GetId((ushort)Ids.ClientAreasMap, (ushort)fi.IdForm), ba));
			}
		}

		private void BItemMap_Click(object sender, EventArgs e)
		{
			BasePlanRoute bpr = this.PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return;
			}

			// Computed layers are sent to the map form after an access check. Without them, the
			// route points are shown through ShowAllTreePts, with no access check.
			if (bpr.LayersLst != null && bpr.LayersLst.Count > 0)
			{
				if (FormMessage != null)
				{
					if (!AGS.Glob.User.AccessToForm("FormRoutePlannerMap")) { TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Warning); return; }
					FormMessage(this, new FormMessageArgs(2, EFormMessageType.TransferId, Info.IdForm, FormMessageArgs.GetId(8500, 8502), bpr.LayersLst));
				}
			}
			else
			{
				ShowAllTreePts();
			}
		}

		#endregion

		#endregion
	}
}

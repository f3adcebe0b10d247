/*
 * Moves delivery documents between a table of unplaced documents and the points of the selected
 * route plan, and sends those points or their areas to other forms. FillTableDocuments and
 * ThrowToDocList build table rows whose Tag holds the document. BtnUp_Click reads those tags,
 * resolves each document's area and groups documents into mRoutePoints through FindAndAddToTree.
 * SelectetDown does the reverse: it pulls whole points or single documents out of mRoutePoints and
 * reinserts them as rows at the top of the table. After mRoutePoints changes, PointOrder is
 * renumbered where needed and RefreshTree redraws the tree. ShowAllTreePts and TStripShowMap_Click
 * turn points into a map layer sent through FormMessage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Torlafen.BaseForms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FentaTo.Log;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;
using Cell = XPTable.Models.Cell;

namespace Torlafen.RoutePlanning
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public partial class FMarsRoutePlanning : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Rebuilds the documents table from scratch, with one non-editable row per document that
		/// passes the filter below; a null list leaves the table untouched.
		/// </summary>
		private void FillTableDocuments(List<BaseDelivDoc> list)
		{
			if (list == null)
			{
				return;
			}

			// BeginUpdate/EndUpdate bracket the clear and all row inserts so the table repaints
			// once at the end.
			TableDocuments.BeginUpdate();

			TabModel1.Clear();

			CellStyle cellstyle = GetCellStyle(Color.White);
			DateTime dtNow = DateTime.Now;
			// dtMid is today's midnight. It is the reference for the age colouring applied further
			// down.
			DateTime dtMid = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
			dtMid.AddDays(1.0);

			// Age colouring applies only while the send-state combo shows Waiting documents.
			bool showColor = false;
			DDSendStatesItem ds = ComboDocSendState.SelectedItem as DDSendStatesItem;
			if (ds != null)
			{
				if (ds.State == DeliveryDocSendStates.Waiting)
				{
					showColor = true;
				}
			}

			foreach (BaseDelivDoc doc in list)
			{
				// While Save is enabled, documents whose id is already in mDictDocsIds are left
				// out of the table. When Save is disabled, or the document has no id, the row is
				// always added.
				if  ((!BItemSave.Enabled) || doc.IdDeliveryDocument.IsNull || (!mDictDocsIds.ContainsKey(doc.IdDeliveryDocument.Value)))
				{
					Row row = new Row();
					row.Editable = false;
					if (!doc.Date.IsNull)
					{
						// Example with today 10 June: a date before 8 June 00:00 gets the pink
						// row, a date on 8 June gets the text-box background colour, and 9 June or
						// later gets white.
						if (showColor)
						{
							if (doc.Date.Value < dtMid.AddDays(-2.0))
							{
								row.BackColor = Color.FromArgb(255, 213, 213);
								cellstyle = GetCellStyle(Color.FromArgb(255, 213, 213));
							}
							else if (doc.Date.Value < dtMid.AddDays(-1.0))
							{
								row.BackColor = Kernel.AGS.Const.TextBoxBgColor;
								cellstyle = GetCellStyle(Kernel.AGS.Const.TextBoxBgColor);
							}
							else
							{
								row.BackColor = Color.White;
								cellstyle = GetCellStyle(Color.White);
							}
						}
					}

					// The client number is zero-padded to six digits, so 42 is shown as "000042".
					// The numeric value stays in the cell's data for sorting.
					Cell cellCIC = new Cell(doc.Contractor.IdClientForeignDB.Value, cellstyle);
					cellCIC.Text = doc.Contractor.IdClientForeignDB.Value.ToString("D6");

					Cell cellRejons = new Cell(doc.Contractor.AreasCnt.Value, cellstyle);
					cellRejons.Text = doc.Contractor.AreasCnt.Value.ToString();

					Cell cellContractor = new Cell(new StringBuilder(doc.Contractor.NameP1), cellstyle);
					// Shows the destination area's name when it is non-empty and falls back to the
					// free-text destination otherwise.
					Cell cellDest = new Cell(new StringBuilder((doc.DestinationArea.Length > 0) ? doc.DestinationArea : doc.Destination), cellstyle);
					Cell cellNumber = new Cell(new StringBuilder(doc.Number), cellstyle);

					// A null value is stored as 0 and shown as "0" rather than left blank.
					Cell cellValue = new Cell(doc.Value.IsNull ? 0m : doc.Value.Value, cellstyle);
					cellValue.Text = doc.Value.IsNull ? "0" : doc.Value.Value.ToString();

					Cell cellDate = new Cell(doc.Date.IsNull ? (object)null : doc.Date.Value, cellstyle);
					// The date is converted to local time before formatting, so the shown day can
					// differ from the stored one near midnight.
					cellDate.Text = doc.Date.IsNull ? "" : doc.Date.Value.ToLocalTime().ToString("yyyy-MM-dd");

					// The patron text is read from the Info/Patron node of the contractor's Info
					// XML, with "" as the default.
					Xml xml = new Xml(doc.Contractor.Info.Trim(), "Info");
					StringBuilder patron = new StringBuilder((xml != null) ? xml.GetValue("Info/Patron", "") : "");
					Cell cellPatron = new Cell(patron, cellstyle);
					cellPatron.Text = patron.ToString();

					Cell cellInfo = new Cell(new StringBuilder(doc.Annotation), cellstyle);

					// Both picture columns use image 1 of mAreaImgList as a warning marker: for a
					// contractor with zero or fewer areas, and for a document with no area.
					// Otherwise they use image 0.
					int idxnorejon = (doc.Contractor.AreasCnt.Value <= 0) ? 1 : 0;
					int idxnoarea = (doc.IdArea.IsNull) ? 1 : 0;

					// Column order here must match the table's column model: number, area-count
					// icon, area count, contractor, area icon, destination, number, value, boxes,
					// date, patron, annotation.
					row.Cells.AddRange(new Cell[] { cellCIC, new Cell("", mAreaImgList.Images[idxnorejon]), 
															 cellRejons, cellContractor, 
															 new Cell("", mAreaImgList.Images[idxnoarea]), cellDest, 
															 cellNumber, cellValue, 
															 new Cell(doc.BoxesCnt.IsNull ? 0 : doc.BoxesCnt.Value, cellstyle),
															 cellDate, cellPatron, cellInfo });
					// BtnUp_Click reads the document back from this Tag, so each row must carry
					// its BaseDelivDoc.
					row.Tag = doc;
					TabModel1.Rows.Add(row);
				}
			}

			TableDocuments.EndUpdate();
		}

		/// <summary>
		/// Puts the document into the route point for area ba, matched by IdArea value. It creates
		/// and appends a new point when no point has that area yet, and returns the id of the point
		/// used.
		/// </summary>
		private int FindAndAddToTree(BaseDelivDoc doc, BaseArea ba)
		{
			foreach (BaseRoutePlanPoint rpp in mRoutePoints)
			{
				if (rpp.Area.IdArea.Value == ba.IdArea.Value)
				{
					rpp.DocsList.Add(doc);
					return rpp.IdRoutePlannerPoint.Value;
				}
			}

			BaseRoutePlanPoint basepp = new BaseRoutePlanPoint();
			// Pre-decrementing mNoIdRPP gives each new point an id one below the last one issued
			// here. This keeps the ids of unsaved points distinct from each other.
			basepp.IdRoutePlannerPoint = new SqlInt32(--this.mNoIdRPP);
			basepp.IdRoutePlanner = new SqlInt32(ActIndex);
			// The new point goes at the end, so its order equals the current count. For example,
			// with three points (orders 0–2) it gets order 3.
			basepp.PointOrder = new SqlInt32(mRoutePoints.Count);
			basepp.Area.IdArea = ba.IdArea;
			basepp.StartTime = SqlInt32.Null;
			basepp.StopTime = SqlInt32.Null;
			basepp.BreakTime = SqlInt32.Null;
			basepp.IdVisitCondition = new SqlInt32(1);
			basepp.SegmentLen = SqlSingle.Null;
			basepp.SegmentTime = SqlInt32.Null;
			basepp.SumaryTime = null;
			basepp.Area.Name = ba.Name;
			basepp.Area.Info = ba.Info;
			basepp.Area.AreaType = ba.AreaType;
			basepp.DocsList.Add(doc);
			mRoutePoints.Add(basepp);
			return this.mNoIdRPP;
		}

		/// <summary>
		/// Inserts a new empty point for area ba at the head of the route. All later points shift
		/// down one place.
		/// </summary>
		private void AddFirst(BaseArea ba)
		{
			BaseRoutePlanPoint baseRPP = new BaseRoutePlanPoint();
			baseRPP.IdRoutePlannerPoint = new SqlInt32(--this.mNoIdRPP);
			baseRPP.IdRoutePlanner = new SqlInt32(ActIndex);
			baseRPP.PointOrder = new SqlInt32(0);
			baseRPP.Area.IdArea = ba.IdArea;
			baseRPP.Area.Name = ba.Name;
			baseRPP.Area.Info = ba.Info;
			baseRPP.Area.AreaType = ba.AreaType;
			baseRPP.StartTime = SqlInt32.Null;
			baseRPP.StopTime = SqlInt32.Null;
			baseRPP.BreakTime = SqlInt32.Null;
			baseRPP.IdVisitCondition = new SqlInt32(1);
			baseRPP.SegmentLen = SqlSingle.Null;
			baseRPP.SegmentTime = SqlInt32.Null;
			baseRPP.SumaryTime = null;
			mRoutePoints.Insert(0, baseRPP);
			// Renumbering is needed because the insert at index 0 leaves the old orders in place.
			// For example, 0,1,2 become 1,2,3 and the new point gets 0.
			NewOrder();
		}

		/// <summary>
		/// Sets PointOrder of every point to its list index, starting at 0, so the orders always
		/// match the current list positions.
		/// </summary>
		private void NewOrder()
		{
			int idx = 0;

			foreach (BaseRoutePlanPoint rp in mRoutePoints)
			{
				rp.PointOrder = idx;
				idx++;
			}
		}

		/// <summary>
		/// Appends a new empty point for area ba. No renumbering is needed because the count is
		/// already the next free order.
		/// </summary>
		private void AddLast(BaseArea ba)
		{
			BaseRoutePlanPoint baseRPP = new BaseRoutePlanPoint();
			baseRPP.IdRoutePlannerPoint = new SqlInt32(--this.mNoIdRPP);
			baseRPP.IdRoutePlanner = new SqlInt32(ActIndex);
			baseRPP.PointOrder = new SqlInt32(mRoutePoints.Count);
			baseRPP.Area.IdArea = ba.IdArea;
			baseRPP.Area.Name = ba.Name;
			baseRPP.Area.Info = ba.Info;
			baseRPP.Area.AreaType = ba.AreaType;
			baseRPP.StartTime = SqlInt32.Null;
			baseRPP.StopTime = SqlInt32.Null;
			baseRPP.BreakTime = SqlInt32.Null;
			baseRPP.IdVisitCondition = new SqlInt32(1);
			baseRPP.SegmentLen = SqlSingle.Null;
			baseRPP.SegmentTime = SqlInt32.Null;
			baseRPP.SumaryTime = null;
			mRoutePoints.Add(baseRPP);
		}

		/// <summary>
		/// Looks up the area linked to the document's contractor in RelContractors joined with
		/// Areas, and returns it through ba. Only the first row read is used. If no row comes back,
		/// the method still returns true and ba stays a new, empty BaseArea.
		/// </summary>
		private bool GetContractorArea(BaseDelivDoc doc, out BaseArea ba)
		{
			ba = new BaseArea();

			SqlStmt stmt = null;

			try
			{
				stmt = new SqlStmt(Kernel.AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(@"SELECT rc.idArea, a.name, a.info, a.idAreaType from RelContractors rc, Areas a
                      where rc.idContractor = @id and rc.idArea = a.idArea ");
				stmt.AddParameter("@id", SqlDbType.Int, doc.Contractor.IdContractor);
				stmt.PrepareQuery();
				stmt.Execute();
				if (stmt.Read())
				{
					ba.IdArea = stmt.GetInt32(0);
					ba.Name = stmt.GetString(1).Trim();
					ba.Info = stmt.GetString(2).Trim();
					ba.AreaType = (AreaTypes)stmt.GetSqlInt16(3).Value;
				}

				stmt.Close();
			}
			catch (SqlException x)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, x);
				Kernel.TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + x.Message,
				                           LC.Localizer["Messages.SqlError"],
				                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
				{
					stmt.Close();
				}
			}

			return true;
		}

		/// <summary>
		/// Moves the selected table documents into route points of the selected plan. It needs at
		/// least one selected row and a selected route, and shows an error otherwise.
		/// </summary>
		private void BtnUp_Click(object sender, EventArgs e)
		{
			if (TableDocuments.SelectedItems.Length == 0)
			{
				Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.DocChoice"],
				                           LC.Localizer["Messages.Error"],
				                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			if (this.PlanRouteList.SelectedRoute < 0)
			{
				Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceRoutePlan"],
				                           LC.Localizer["Messages.Error"],
				                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			if (BItemSave.Enabled)
			{
				SetEditMode(false);
			}

			// Save stays enabled after the move so the changed route can be stored.
			BItemSave.Enabled = true;
			int cntAreaOk = 0;
			BaseArea ba = null;

			foreach (Row row in TableDocuments.SelectedItems)
			{
				BaseDelivDoc doc = row.Tag as BaseDelivDoc;
				if (doc == null)
				{
					Logs.Log(Logs.LogLevel.Error, "Błąd. TableDocuments.Tag powinien być as BaseDelivDoc; a jest null. ");
					continue;
				}

				// A document already listed in mDictDocsIds is not added a second time; the user
				// is warned and it is skipped.
				if (mDictDocsIds.ContainsKey(doc.IdDeliveryDocument.Value))
				{
					Kernel.TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.ExistInTree"], doc.Number.Trim()),
					                           LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
					continue;
				}

				// The checks below run in order for documents without an area. A free-text
				// destination with no area is rejected first. After that the outcome depends on
				// the contractor's area count: 0 or less is rejected, exactly 1 uses the
				// contractor's own area, and more than 1 is rejected as ambiguous.
				if ((doc.IdArea.IsNull) && (doc.Destination.Length > 0))
				{
					Kernel.TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError1"],
					                                         doc.Number.Trim(), doc.Destination.Trim()),
					                           LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
					continue;
				}

				if ((doc.IdArea.IsNull) && (doc.Contractor.AreasCnt <= 0))
				{
					Kernel.TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError2"],
					                                         doc.Number.Trim(), doc.Destination.Trim()),
					                           LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
					continue;
				}
				
				if ((doc.IdArea.IsNull) && (doc.Contractor.AreasCnt == 1))
				{
					if (GetContractorArea(doc, out ba))
					{
						cntAreaOk++;
						FindAndAddToTree(doc, ba);
						// The row leaves the table only when the area was resolved. Rejected
						// documents stay in the table.
						TabModel1.Rows.Remove(row);
					}
					continue;
				}

				if ((doc.IdArea.IsNull) && (doc.Contractor.AreasCnt > 1))
				{
					Kernel.TorlafenMessageBox.Show(string.Format(LC.Localizer["RoutePlan.DestinationError3"],
					                                         doc.Number.Trim(), doc.Destination.Trim()),
					                           LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
					continue;
				}
				
				if (doc.IdArea.IsNull)
				{
					continue;
				}
				
				// A document that has its own area is placed by that area's name and info.
				if (BaseDocsArea.GetAreaNameInfo(out ba, doc.IdArea))
				{
					cntAreaOk++;
					FindAndAddToTree(doc, ba);
					TabModel1.Rows.Remove(row);
				}
			}

			// The tree is redrawn only if at least one document was placed.
			if (cntAreaOk > 0)
			{
				RefreshTree(-1);
			}
		}

		private void BtnDown_Click(object sender, EventArgs e)
		{
			if (TreeRoutePoints.SelectedNodes.Count < 1)
			{
				Kernel.TorlafenMessageBox.Show(LC.Localizer["RoutePlan.ChoiceItemOnTree"],
				                           LC.Localizer["Messages.Error"],
				                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			SelectetDown();
		}

		/// <summary>
		/// Returns the documents of the selected tree nodes to the table. A selected point node
		/// takes all its documents with it, while a selected document node is taken out of its
		/// point.
		/// </summary>
		private void SelectetDown()
		{
			if (TreeRoutePoints.SelectedNodes.Count < 1)
			{
				return;
			}

			List<BaseDelivDoc> selDocs = new List<BaseDelivDoc>();

			// First pass: whole points are removed, and their documents are collected.
			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint rpp = node.Tag as BaseRoutePlanPoint;
				if (rpp != null)
				{
					selDocs.AddRange(rpp.DocsList);
					if (!this.mRoutePoints.Remove(rpp))
					{
						Logs.Log(Logs.LogLevel.Error, "Powinno usunąć. mRoutePoints.Remove(rpp) == false");
					}
				}
			}

			// Second pass: single document nodes. Contains avoids a duplicate when the document's
			// point was also selected and already supplied it.
			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				BaseDelivDoc doc = node.Tag as BaseDelivDoc;
				if (doc != null)
				{
					if (!selDocs.Contains(doc))
					{
						selDocs.Add(doc);
					}

					foreach (BaseRoutePlanPoint rpp in mRoutePoints)
					{
						// A point left with no documents is dropped. The break straight after the
						// removal is required, because continuing to enumerate mRoutePoints after
						// changing it would throw.
						if (rpp.DocsList.Remove(doc))
						{
							if (rpp.DocsList.Count == 0)
							{
								mRoutePoints.Remove(rpp);
							}
							break;
						}
					}
				}
			}

			if (BItemSave.Enabled)
			{
				SetEditMode(false);
			}

			BItemSave.Enabled = true;
			// Removing points leaves gaps in PointOrder, so the list is renumbered before the tree
			// is redrawn.
			NewOrder();
			RefreshTree(-1);
			ThrowToDocList(selDocs);
		}

		/// <summary>
		/// Adds the given documents back to the table as rows, using the same filter, colouring and
		/// cell layout as FillTableDocuments minus the annotation column. A null or empty list does
		/// nothing.
		/// </summary>
		private void ThrowToDocList(List<BaseDelivDoc> selDocs)
		{
			if (selDocs == null)
			{
				return;
			}

			if (selDocs.Count == 0)
			{
				return;
			}

			TableDocuments.BeginUpdate();

			CellStyle cellstyle = GetCellStyle(Color.White);
			DateTime dtNow = DateTime.Now;
			DateTime dtMid = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day);
			dtMid.AddDays(1.0);

			bool showColor = false;
			DDSendStatesItem ds = ComboDocSendState.SelectedItem as DDSendStatesItem;
			if (ds != null)
			{
				if (ds.State == DeliveryDocSendStates.Waiting)
				{
					showColor = true;
				}
			}

			foreach (BaseDelivDoc doc in selDocs)
			{
				if ((!BItemSave.Enabled) || doc.IdDeliveryDocument.IsNull || (!mDictDocsIds.ContainsKey(doc.IdDeliveryDocument.Value)))
				{
					Row row = new Row();
					row.Editable = false;
					if (!doc.Date.IsNull)
					{
						if (showColor)
						{
							if (doc.Date.Value < dtMid.AddDays(-2.0))
							{
								row.BackColor = Color.FromArgb(255, 213, 213);
								cellstyle = GetCellStyle(Color.FromArgb(255, 213, 213));
							}
							else if (doc.Date.Value < dtMid.AddDays(-1.0))
							{
								row.BackColor = Kernel.AGS.Const.TextBoxBgColor;
								cellstyle = GetCellStyle(Kernel.AGS.Const.TextBoxBgColor);
							}
							else
							{
								row.BackColor = Color.White;
								cellstyle = GetCellStyle(Color.White);
							}
						}
					}

					Cell cellCIC = new Cell(doc.Contractor.IdClientForeignDB.Value, cellstyle);
					cellCIC.Text = doc.Contractor.IdClientForeignDB.Value.ToString("D6");

					Cell cellRejons = new Cell(doc.Contractor.AreasCnt.Value, cellstyle);
					cellRejons.Text = doc.Contractor.AreasCnt.Value.ToString();

					Cell cellContractor = new Cell(new StringBuilder(doc.Contractor.NameP1), cellstyle);
					Cell cellDest = new Cell(new StringBuilder((doc.DestinationArea.Length > 0) ? doc.DestinationArea : doc.Destination), cellstyle);
					Cell cellNumber = new Cell(new StringBuilder(doc.Number), cellstyle);

					Cell cellValue = new Cell(doc.Value.IsNull ? 0m : doc.Value.Value, cellstyle);
					cellValue.Text = doc.Value.IsNull ? "0" : doc.Value.Value.ToString();

					Cell cellDate = new Cell(doc.Date.IsNull ? (object)null : doc.Date.Value, cellstyle);
					cellDate.Text = doc.Date.IsNull ? "" : doc.Date.Value.ToLocalTime().ToString("yyyy-MM-dd");

					Xml xml = new Xml(doc.Contractor.Info.Trim(), "Info");
					StringBuilder patron = new StringBuilder((xml != null) ? xml.GetValue("Info/Patron", "") : "");
					Cell cellPatron = new Cell(patron, cellstyle);
					cellPatron.Text = patron.ToString();

					int idxnorejon = (doc.Contractor.AreasCnt.Value <= 0) ? 1 : 0;
					int idxnoarea = (doc.IdArea.IsNull) ? 1 : 0;

					row.Cells.AddRange(new Cell[] { cellCIC, new Cell("", mAreaImgList.Images[idxnorejon]), 
															 cellRejons, cellContractor, 
															 new Cell("", mAreaImgList.Images[idxnoarea]), cellDest, 
															 cellNumber, cellValue, 
															 new Cell(doc.BoxesCnt.IsNull ? 0 : doc.BoxesCnt.Value, cellstyle),
															 cellDate, cellPatron });
					row.Tag = doc;
					// Each row is inserted at the top, so returned documents show first, and the
					// last one in the list ends up at index 0.
					TabModel1.Rows.Insert(0, row);
				}
			}

			TableDocuments.EndUpdate();
		}

		/// <summary>
		/// Builds one map layer containing every route point, numbered from 1 in list order. It
		/// then sends the layer to the route map form if the user may open it, and shows a
		/// no-privileges error otherwise.
		/// </summary>
		private void ShowAllTreePts()
		{
			LayersList ll = new LayersList();
			Layer layer = new Layer();

			if (ContentNotify != null)
			{
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Begin));
			}

			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				return;
			}

			String name = "";
			// The layer description starts with the measure object's reference name and name, or
			// is empty when it is not found in the cache.
			MeasureObjectObj mo = ((MeasureObjectsCache)Kernel.AGS.CacheMgr.GetCache(CardFiles.MeasureObjects)).GetItem(bpr.IdMO.Value);
			if (mo != null)
			{
				name = String.Format("{0}; {1}", mo.RefName, mo.Name);
			}

			layer.LayerName = String.Format("Punkty {0}", bpr.Name);
			layer.LayerDesc = String.Format("{0}, {1}", name, bpr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
			int num = 1;

			// Fetches the Areas cache with automatic refresh once here, before the loop. The
			// per-point calls below then ask only for cached data.
			Kernel.AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Auto);

			foreach (BaseRoutePlanPoint rp in mRoutePoints)
			{
				// Points are drawn with red, light green at alpha 160, and a running number.
				MapObject mobj = CreateMapObj(rp, Color.Red, 
				                              Color.FromArgb(160, Color.LightGreen), 
				                              num++, CacheRefreshType.Cache);
				layer.Add(mobj);
			}
			ll.Add(layer);

			if (ContentNotify != null)
			{
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.End));
			}

			if (FormMessage != null)
			{
				if (Kernel.AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
				{
					FormMessage(this, new FormMessageArgs(1, EFormMessageType.Send,
					                                                          Info.IdForm,
					                                                          FormMessageArgs.GetId((UInt16)FormId.ReportRoutePlanner,
					                                                                                (UInt16)FormId.FormRoutePlannerMap),
					                                                          ll));
				}
				else
				{
					Kernel.TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
					                           LC.Localizer["Messages.Error"],
					                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
			}
		}

		/// <summary>
		/// Same as ShowAllTreePts, but only the selected point nodes are drawn, in blue. Numbering
		/// counts the selected points only, so selecting the 2nd and 5th points labels them 1 and
		/// 2.
		/// </summary>
		private void TStripShowMap_Click(object sender, EventArgs e)
		{
			LayersList ll = new LayersList();
			Layer layer = new Layer();

			if (ContentNotify != null)
			{
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.Begin));
			}

			BasePlanRoute bpr = PlanRouteList.SelectedBasePlanRoute;
			if (bpr == null)
			{
				return;
			}

			String name = "";
			MeasureObjectObj mo = ((MeasureObjectsCache)Kernel.AGS.CacheMgr.GetCache(CardFiles.MeasureObjects)).GetItem(bpr.IdMO.Value);
			if (mo != null)
			{
				name = String.Format("{0}; {1}", mo.RefName, mo.Name);
			}

			layer.LayerName = String.Format("Punkty {0}", bpr.Name);
			layer.LayerDesc = String.Format("{0}, {1}", name, bpr.StartTime.Value.ToString("yyyy-MM-dd hh:mm"));
			int num = 1;

			Kernel.AGS.CacheMgr.GetCache(CardFiles.Areas, CacheRefreshType.Auto);

			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint rp = node.Tag as BaseRoutePlanPoint;
				if (rp != null)
				{
					MapObject mobj = CreateMapObj(rp, Color.Blue, 
					                              Color.FromArgb(160, Color.LightGreen), 
					                              num++, CacheRefreshType.Cache);
					layer.Add(mobj);
				}
			}

			ll.Add(layer);

			if (ContentNotify != null)
			{
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.End));
			}

			if (FormMessage != null)
			{
				if (Kernel.AGS.Glob.User.AccessToForm("FormRoutePlannerMap"))
				{
					FormMessage(this, new FormMessageArgs(1, EFormMessageType.Send,
					                                                          Info.IdForm,
					                                                          FormMessageArgs.GetId((UInt16)FormId.ReportRoutePlanner,
					                                                                                (UInt16)FormId.FormRoutePlannerMap),
					                                                          ll));
				}
				else
				{
					Kernel.TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
					                           LC.Localizer["Messages.Error"],
					                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
			}
		}

		/// <summary>
		/// Opens the client areas map form on the area of the first selected point node. If no
		/// point node is selected, ba stays null and is sent as it is.
		/// </summary>
		private void MIGoToAreaFromTree_Click(object sender, EventArgs e)
		{
			BaseArea ba = null;
			foreach (Node node in TreeRoutePoints.SelectedNodes)
			{
				BaseRoutePlanPoint rpp = node.Tag as BaseRoutePlanPoint;
				if ((rpp != null) && (rpp.Area != null))
				{
					ba = rpp.Area;
					break;
				}
			}

			// The target form is looked up by name, and nothing happens if it is not registered.
			FormInfo fi = Kernel.AGS.GetFormByName("FormClientAreasMap");
			if (fi == null)
			{
				return;
			}

			if (FormMessage != null)
			{
				if (Kernel.AGS.Glob.User.HasAccessToForm(fi))
				{
					FormMessage(this, new FormMessageArgs(-1, EFormMessageType.Send,
					                                                          Info.IdForm,
					                                                          FormMessageArgs.GetId((UInt16)FormId.RoutePlanner,
					                                                                                (UInt16)fi.IdForm),
					                                                          ba));
				}
				else
				{
					Kernel.TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
					                           LC.Localizer["Messages.Error"],
					                           MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
			}
		}
	}
}

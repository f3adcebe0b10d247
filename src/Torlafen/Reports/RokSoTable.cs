/*
 * Shows the per-area table of the report for one vehicle. InitContent defines the columns and the
 * context menu, SetContent fills the header from a RokSoParamsObj and appends rows from
 * ReportData, and ClearContent empties both. The ROK_SP menu item leads to GetParameters, which
 * turns the clicked row's area id into a RokSpParamsObj narrowed to that area by OnlyOneArea.
 * ReportData must be set before SetContent, which must run before GetParameters because both read
 * mParams.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Torlafen.Kernel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
		/// <summary>
		/// Tabelka raportu "Czas roku spędzony w poszczególnych strefach"
		/// </summary>
		public class RokSoTable : ReportContent, ILocalizable, IFormInitialize
		{
				#region Zmienne i sta³e
				private IContainer components;
				private RokSoParamsObj mParams;
				private RepHeader RokSoHead;
				private BrwsTableDs TableView;

				private RokSoDataSet mReportData;
				#endregion

				public RokSoTable()
				{
						// This call is required by the Windows.Forms Designer.
						InitializeComponent();
						// RokSoHead exists only after InitializeComponent, so Header is assigned
						// here. Localize then replaces the designer's default label, but only when
						// a localizer is available.
						Header = RokSoHead;
						Localize();
				}

				public RokSoTable(FBaseDockReport parent)
						: base(parent, ContentType.Table)
				{
						// This call is required by the Windows.Forms Designer.
						InitializeComponent();
						Header = RokSoHead;
						Localize();
				}

				/// <summary> 
				/// Clean up any resources being used.
				/// </summary>
				protected override void Dispose(bool disposing)
				{
						if (disposing && (components != null))
						{
								components.Dispose();
						}
						base.Dispose(disposing);
				}

				#region Zak³adka
				public RokSoDataSet ReportData
				{
						get { return mReportData; }
						set { mReportData = value; }
				}

				public RokSoParamsObj Params
				{
						get
						{
								return mParams;
						}
						set
						{
								mParams = value;
						}
				}
				#endregion

				#region Windows Form Designer generated code
				/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
						this.components = new Container();
						this.RokSoHead = new Torlafen.Reports.RepHeader();
						this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);

						((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
						this.SuspendLayout();
						//
						// RokSoHead
						//
						this.RokSoHead.BackColor = System.Drawing.Color.White;
						this.RokSoHead.Dock = System.Windows.Forms.DockStyle.Top;
						this.RokSoHead.Location = new System.Drawing.Point(0, 0);
						this.RokSoHead.MainDescName = "Jednostka";
						this.RokSoHead.Name = "RokSoHead";
						this.RokSoHead.Size = new System.Drawing.Size(575, 79);
						this.RokSoHead.TabIndex = 5;
						//
						// TableView
						//
						this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
						this.TableView.BackSummary = System.Drawing.Color.Beige;
						this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
						this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
						this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
						this.TableView.FullRowSelect = true;
						this.TableView.GridLines = XPTable.Models.GridLines.Both;
						this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
						this.TableView.IndexCol = -1;
						this.TableView.IndexNameCol = null;
						this.TableView.Location = new System.Drawing.Point(0, 79);
						this.TableView.Name = "TableView";
						this.TableView.NoItemsText = "";
						this.TableView.ShowSummary = true;
						this.TableView.Size = new System.Drawing.Size(575, 519);
						this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
						this.TableView.TabIndex = 6;
						this.TableView.Text = "brwsTableDs1";
						//
						// RokSoTable
						//
						this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
						this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
						this.ClientSize = new System.Drawing.Size(575, 598);
						this.Controls.Add(this.TableView);
						this.Controls.Add(this.RokSoHead);
                        this.DoubleBuffered = true;
						this.Name = "RokSoTable";
						this.Text = "RokSoTable";
						((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
						this.ResumeLayout(false);

				}
				#endregion

				public override bool InitContent()
				{

            BrwsTable = TableView;
            Header = RokSoHead;
            XPTable.Models.Column c = AddColumn(new XPTable.Models.TextColumn(LC.Localizer["StdReports.ColAreaName"], 120), "AreaName");
            c = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColAllEntranceCnt"], 80), "AllEntranceCnt", true);
            c.Alignment = XPTable.Models.ColumnAlignment.Right;
            c = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColStopEntranceCnt"], 80), "StopEntranceCnt", true);
            c.Alignment = XPTable.Models.ColumnAlignment.Right;
            c = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColStayCnt"], 80), "StayCnt", true);
            c.Alignment = XPTable.Models.ColumnAlignment.Right;

            c = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColAvgStayTime"], 100), "AvgStayTime", true);
            c.Alignment = XPTable.Models.ColumnAlignment.Right;
            // The postfix expression SumStayTime StayCnt / derives the average from the sum and
            // count columns, e.g. 3 h of total stay over 4 stays gives 45 min.
            TableView.ColumnAlgorithm(c, "SumStayTime StayCnt /");

            c = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColSumStayTime"], 100), "SumStayTime", true);
            c.Alignment = XPTable.Models.ColumnAlignment.Right;

            c = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["GpsReports.ColDistance"], 75), "Distance", true, "F1");
            c.Alignment = XPTable.Models.ColumnAlignment.Right;

						// dodatkowe elementy w menu wyskakuj¹cym
						AddItemMenu("ROK_SP", true);
						TableView.ContextMenuStrip = ContextPopMenu;
						// idArea is the only index name registered, and GetParameters reads the
						// clicked row's area id from the first element of the index list.
						TableView.IndexNames.Add("idArea");

						ReportElements.SetTableStyle(BrwsTable);
						// Params is usually still null here, so the title gets an empty vehicle
						// name until SetContent calls SetReportTitle again.
						SetReportTitle();
						ClearContent();
						InitBrwsTableColumnsHints();
						return true;
				}

				public override void Localize()
				{
						if (LC.Localizer != null)
						{
								RokSoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
						}
				}

				// procedura czyszczenia raportu
				public override void ClearContent()
				{
						RokSoHead.ClearContent();
						TableView.BeginUpdate();
						TableView.ClearRows();
						TableView.EndUpdate();
				}

				public override void SetContent(IReportParameters param)
				{
						// The cast throws InvalidCastException for any other parameter type.
						// ToLocalTime treats Utc and Unspecified dates as UTC and leaves Local
						// ones unchanged, such as the defaults set by the parameterless
						// RokSoParamsObj constructor.
						mParams = (RokSoParamsObj)param;
						RokSoHead.DateFrom = mParams.DateStart.ToLocalTime();
						RokSoHead.DateTo = mParams.DateStop.ToLocalTime();
						RokSoHead.MainName = mParams.VehicleName;
						TableView.BeginUpdate();
						// Rows are appended to whatever the table already holds; only ClearContent
						// removes earlier rows.
						TableView.AddRows(mReportData.ResultTable);
						TableView.EndUpdate();
						SetReportTitle();
				}

        public override IReportParameters GetParameters(string symbol, object index)
				{
						if (symbol == "ROK_SP")
						{
								// The index must be a list whose first element is a boxed int; an
								// empty list or another element type throws from the cast below.
								if (!(index is IList)) throw new ArgumentException("Parameter \"index\" is not a IList type.");
								RokSpParamsObj rokSpParams = new RokSpParamsObj();
								rokSpParams.DateStart = mParams.DateStart;
								rokSpParams.DateStop = mParams.DateStop;
								rokSpParams.MOID = mParams.MOID;
								MeasureObjectsCache mCache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MO) as MeasureObjectsCache;
								// Without the measured object cache the vehicle name cannot be
								// looked up, so no parameters are returned.
								if (mCache == null)
								{
										return null;
								}
								rokSpParams.VehicleName = mCache.GetItem(mParams.MOID).ToString();
								int idArea = (int)((IList)index)[0];
								rokSpParams.Areas = new List<int>();
								rokSpParams.Areas.Add(idArea);
								// The drill-down covers only the chosen area and shows both
								// visited and not-visited entries.
								rokSpParams.TagsDict = OnlyOneArea(idArea);
								rokSpParams.ShowVisited = true;
								rokSpParams.ShowNotVisited = true;
								return rokSpParams;
						}
						return base.GetParameters(symbol, index);
				}

				/// <summary>
				/// Builds a tag-to-areas map holding only the tags whose area list contains idArea.
				/// Each kept tag maps to idArea plus any -1 or -2 entry from its original list. For
				/// example, TagsDict {5: [3, 7, -1], 6: [4]} with idArea 7 gives {5: [7, -1]}.
				/// Params.TagsDict must not be null.
				/// </summary>
				private Dictionary<int, List<int>> OnlyOneArea(int idArea)
				{
						Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
						List<int> areas = null;
						foreach (int tagId in mParams.TagsDict.Keys)
						{
								if (mParams.TagsDict.TryGetValue(tagId, out areas))
								{
										foreach (int id in areas)
										{
												if (id == idArea)
												{
														List<int> newAreas = new List<int>();
														newAreas.Add(id);
														if (areas.Contains(-1)) newAreas.Add(-1);
														if (areas.Contains(-2)) newAreas.Add(-2);
														dict.Add(tagId, newAreas);
														// Stopping after the first match keeps dict.Add from
														// throwing when idArea appears twice in one tag's
														// list.
														break;
												}
										}
								}
						}
						return dict;
				}

				private void SetReportTitle()
				{
						ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.ROK_SO_Label"], mParams!=null? mParams.VehicleName:"");
				}
		}
}

/*
 * Shows a read-only list of the objects chosen as a report's main parameter. The constructor
 * stores the parameters. Load then puts the report name in the title and picks the column header
 * and the one cache that matches the parameter type: measure objects, organizational units or
 * workers. FillList adds one row for each id, showing its description and keeping the id in the
 * row's Tag. A failed cache lookup is logged and shows as empty text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using DevComponents.DotNetBar.Controls;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.CommonComp;
using FentaTo.Log;


namespace Torlafen.CardFiles
{
    public class FReportParams : Form
    {
        private AutoRepParams mRepParam;

        private ReportMainParameter mMainParam;

        private MeasureObjectsCache CarCache;

        private OrgUnitCache OrgUnitCache;

        private WorkersCache WorkersCache;

        private IContainer components;

        private DataGridViewX dataGridViewX1;

        private OkCancelLogo okCancelLogo1;

        private DataGridViewTextBoxColumn Col_ObjectName;

        public FReportParams(AutoRepParams p)
        {
            InitializeComponent();
            mRepParam = p;
            // The main parameter is read once here, and its Type decides which cache Load fetches
            // and how GetObjectDescription formats each row.
            mMainParam = p.GetMainParameter();
        }

        private void dataGridViewX1_Resize(object sender, EventArgs e)
        {
            // The single column is kept 3 pixels narrower than the grid, so it fills the width.
            // The grid only scrolls vertically.
            Col_ObjectName.Width = dataGridViewX1.Width - 3;
        }

        private void FReportParams_Load(object sender, EventArgs e)
        {
            Text = string.Format("{0}", mRepParam.RepName.Trim());
            
            // This replaces the designer's default header with the label for the parameter type.
            Col_ObjectName.HeaderText = MainParamTypeDict.Dict[mMainParam.Type];
			
			// Only the cache for the current type is fetched, and the other two stay null.
			// GetObjectDescription tests the same type, so it only reads the cache that was set.
			if (mMainParam.Type == ERepMainParamType.MeasObjs)
			{
				CarCache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
			}			
			
			if (mMainParam.Type == ERepMainParamType.OrgUnits)
			{
				OrgUnitCache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrganizationalUnits) as OrgUnitCache;
			}
			
			if (mMainParam.Type == ERepMainParamType.Workers)
			{
				WorkersCache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
			}
            // This runs after the cache is chosen, because each row's description is read from it.
            FillList();
        }

        private void FillList()
        {
            dataGridViewX1.PerformLayout();
            // Clearing first means a second call does not add duplicate rows.
            dataGridViewX1.Rows.Clear();
            foreach (var rid in mMainParam.ParamsList)
            {
                int n = dataGridViewX1.Rows.Add();
                var r = dataGridViewX1.Rows[n];
                r.Cells[0].Value = GetObjectDescription(rid);
                // The Tag keeps the raw id next to the displayed name.
                r.Tag = rid;
            }
            dataGridViewX1.ResumeLayout();
        }

        private string GetObjectDescription(int id)
        {
			if (mMainParam.Type == ERepMainParamType.MeasObjs)
			{
				MeasureObjectObj obj = null;
				try
				{
					obj = CarCache.GetItem(id);
				} catch (Exception ex)
				{
					// The row still gets added, but its text is empty.
					Logs.Log(Logs.LogLevel.Error, ex);
					return "";
				}
				return obj.Name;
			}			
			
			if (mMainParam.Type == ERepMainParamType.OrgUnits)
			{
				OrgUnitObj obj = null;
				try
				{
					obj = OrgUnitCache.GetItem(id);
				} catch (Exception ex)
				{
					Logs.Log(Logs.LogLevel.Error, ex);
					return "";
				}
				return obj.Name;
			}			
			
			if (mMainParam.Type == ERepMainParamType.Workers)
			{
				WorkerCacheObj obj = null;
				try
				{
					obj = WorkersCache.GetItem(id);
				} catch (Exception ex)
				{
					Logs.Log(Logs.LogLevel.Error, ex);
					return "";
				}
				// A worker is shown as the name, a space, then the last name.
				return string.Format("{0} {1}", obj.Name, obj.LastName);
			}
			
			// Any other parameter type leaves every row blank.
			return "";
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            dataGridViewX1 = new DataGridViewX();
            Col_ObjectName = new DataGridViewTextBoxColumn();
            okCancelLogo1 = new OkCancelLogo();
            ((ISupportInitialize)dataGridViewX1).BeginInit();
            SuspendLayout();
            // 
            // dataGridViewX1
            // 
            dataGridViewX1.AllowUserToAddRows = false;
            dataGridViewX1.AllowUserToDeleteRows = false;
            dataGridViewX1.AllowUserToResizeColumns = false;
            dataGridViewX1.AllowUserToResizeRows = false;
            dataGridViewX1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewX1.BackgroundColor = Color.White;
            dataGridViewX1.ColumnHeadersHeight = 30;
            dataGridViewX1.Columns.AddRange(new DataGridViewColumn[] { Col_ObjectName });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.ControlText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            dataGridViewX1.DefaultCellStyle = cellStyle;
            dataGridViewX1.GridColor = Color.FromArgb(208, 215, 229);
            dataGridViewX1.HighlightSelectedColumnHeaders = false;
            dataGridViewX1.Location = new Point(21, 12);
            dataGridViewX1.MultiSelect = false;
            dataGridViewX1.Name = "dataGridViewX1";
            dataGridViewX1.ReadOnly = true;
            dataGridViewX1.RowHeadersVisible = false;
            dataGridViewX1.ScrollBars = ScrollBars.Vertical;
            dataGridViewX1.SelectAllSignVisible = false;
            dataGridViewX1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewX1.ShowCellErrors = false;
            dataGridViewX1.Size = new Size(353, 532);
            dataGridViewX1.TabIndex = 0;
            dataGridViewX1.Resize += new EventHandler(dataGridViewX1_Resize);
            // 
            // Col_ObjectName
            // 
            Col_ObjectName.HeaderText = "Pojazd";
            Col_ObjectName.Name = "Col_ObjectName";
            Col_ObjectName.ReadOnly = true;
            Col_ObjectName.Width = 350;
            // 
            // okCancelLogo1
            // 
            okCancelLogo1.Dock = DockStyle.Bottom;
            okCancelLogo1.Location = new Point(0, 550);
            okCancelLogo1.LogoVisible = true;
            okCancelLogo1.MinimumSize = new Size(0, 48);
            okCancelLogo1.Name = "okCancelLogo1";
            okCancelLogo1.Size = new Size(394, 48);
            okCancelLogo1.TabIndex = 2;
            // 
            // FReportParams
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(394, 598);
            Controls.Add(okCancelLogo1);
            Controls.Add(dataGridViewX1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FReportParams";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "FReportParams";
            Load += new EventHandler(FReportParams_Load);
            ((ISupportInitialize)dataGridViewX1).EndInit();
            ResumeLayout(false);
        }
    }
}

/*
 * Shows a grid with read-only damage types on the left and editable descriptions on the right. The
 * constructor stores the type list and the newline-joined description text. FillTable then adds
 * one row per type and takes description n from line n through GetStr. On OK,
 * okCancelLogo1_ClickOk walks the rows in order and appends each description cell's text to
 * mDescList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Dialog that pairs each damage type with a free-text description. Descriptions come in as one
    /// newline-separated string and go out as an array.
    /// </summary>
    public class FDamageList : Form, ILocalizable
    {
        private string mDescStr = "";

        /// <summary>
        /// Replaced by the caller's list in the constructor, and grid rows follow its order.
        /// </summary>
        private List<string> mDamageList = new List<string>();

        private List<string> mDescList = new List<string>();

        private IContainer components;

        private DataGridViewX Grid;

        private DataGridViewTextBoxColumn ColType;

        private DataGridViewTextBoxColumn ColDesc;

        private OkCancelLogo okCancelLogo1;

        /// <summary>
        /// Empty until OK is clicked. After that it holds one entry per damage row, in row order.
        /// </summary>
        public string[] DescList
        {
            get
            {
                return mDescList.ToArray();
            }
        }

        /// <summary>
        /// Line n of descList is the description of damageList[n]. Missing lines give empty
        /// descriptions and extra lines are ignored. A description containing '\n' would shift
        /// every later row.
        /// </summary>
        public FDamageList(List<string> damageList, string descList)
        {
            InitializeComponent();
            mDescStr = descList;
            mDamageList = damageList;
            // Needs both fields assigned first and the columns created by InitializeComponent.
            FillTable();
        }

        public void Localize()
        {
        }

        private void FillTable()
        {
            // Only '\n' separates lines, so text split from "\r\n" keeps a trailing '\r'.
            string[] tab = mDescStr.Split('\n');
            int num = 0;
            foreach (string mDamage in mDamageList)
            {
                // Rows.Add() returns the new row's index, which is used to fill cell 0 with the
                // type and cell 1 with the description.
                int index = Grid.Rows.Add();
                Grid.Rows[index].Cells[0].Value = mDamage;
                Grid.Rows[index].Cells[1].Value = GetStr(tab, num);
                num++;
            }
        }

        /// <summary>
        /// A bounds-checked lookup. With two lines, idx 0 and 1 return those lines and idx 2
        /// returns "". An empty descList still splits into one "" line.
        /// </summary>
        private string GetStr(string[] tab, int idx)
        {
            string result = "";
            if (tab.Length > idx)
            {
                result = tab[idx];
            }
            return result;
        }

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            mDescStr = "";
            foreach (DataGridViewRow item in Grid.Rows)
            {
                // The grid keeps its default trailing placeholder row for new entries, and
                // skipping it keeps one entry per damage type.
                if (item.IsNewRow)
                {
                    continue;
                }
                string text = "";
                // An untouched cell holds null and is stored as "".
                if (item.Cells[1].Value != null)
                {
                    text = item.Cells[1].Value.ToString();
                }
                mDescList.Add(text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Neither column sorts, so row order on OK still matches mDamageList.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();

            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColType,
            this.ColDesc});
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.Location = new System.Drawing.Point(0, 0);
            this.Grid.Name = "Grid";
            this.Grid.RowHeadersVisible = false;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid.Size = new System.Drawing.Size(805, 277);
            this.Grid.TabIndex = 3;

            this.ColType.HeaderText = "Rodzaj uszkodzeń";
            this.ColType.Name = "ColType";
            this.ColType.ReadOnly = true;
            this.ColType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColType.Width = 400;

            this.ColDesc.HeaderText = "Opis";
            this.ColDesc.Name = "ColDesc";
            this.ColDesc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColDesc.Width = 400;
 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 277);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(805, 48);
            this.okCancelLogo1.TabIndex = 4;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(805, 325);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FDamageList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wypełnij listę uszkodzeń";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }

    }
}

/*
 * Builds a shift picker from the shared schedule task cache. The list is framed by an all-shifts
 * entry numbered 0 and a free-time entry numbered 4. RefreshCombo adds one ShiftItem for each
 * shift task whose OrderNumber is 1, 2 or 3, and uses that OrderNumber as the item's Nr.
 * SelectedShift reads or sets the choice by Nr.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;


namespace Torlafen.CommonComp
{
    public class ComboShifts : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        public ComboShifts()
        {
            InitializeComponent();
        }
        public void RefreshCombo()
        {
            // Added before the cache lookup, so this entry is present even when the cache is
            // missing.
            Items.Add(new ShiftItem(LC.Localizer["Common.AllShifts"], 0));
            ScheduleTaskCache tasks = AGS.CacheMgr.GetCache(DataTypes.CardFiles.pl_Tasks, CacheRefreshType.Forced) as ScheduleTaskCache;
            // When no ScheduleTaskCache comes back, the method returns here, leaving only the
            // all-shifts entry and no free-time entry.
            if (tasks == null)
            {
                return;
            }
            foreach (ScheduleTaskObj task in tasks.Items)
            {
                // Only Shift tasks count, and among them only OrderNumber 1 to 3. For example, a
                // shift task with OrderNumber 2 becomes an item with Nr 2 labelled with the task's
                // name.
                if (task.TaskType == (int)UserTasksTypes.Shift)
                {
                    if (task.OrderNumber == 1)
                    {
                        ShiftItem item1 = new ShiftItem(task.Name, 1);
                        if (!Items.Contains(item1))
                        {
                            Items.Add(item1);
                        }
                    }
                    if (task.OrderNumber == 2)
                    {
                        ShiftItem item2 = new ShiftItem(task.Name, 2);
                        if (!Items.Contains(item2))
                        {
                            Items.Add(item2);
                        }
                    }
                    if (task.OrderNumber == 3)
                    {
                        ShiftItem item3 = new ShiftItem(task.Name, 3);
                        if (!Items.Contains(item3))
                        {
                            Items.Add(item3);
                        }
                    }                   
                }
            }
            // Added last, after all shift entries; Sorted is not set, so items appear in the order
            // they were added.
            Items.Add(new ShiftItem(LC.Localizer["Common.FreeTime"], 4));
        }
        /// <summary>
        /// Appends the given items after any already present, without clearing the list.
        /// </summary>
        public void FillCombo(List<ShiftItem> tab)
        {
            foreach (ShiftItem item in tab)
            {
                Items.Add(item);
            }
        }
        public int? SelectedShift
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                ShiftItem shift = SelectedItem as ShiftItem;
                if (shift != null)
                {
                    return shift.Nr;
                }
                return null;
            }
            // Selects the first item whose Nr equals the value. A null value, or a number no item
            // has, leaves the selection unchanged.
            set
            {
                if (DesignMode)
                {
                    return;
                }
                if (Items.Count > 0)
                {
                    foreach (object o in Items)
                    {
                        ShiftItem shift = o as ShiftItem;
                        if (shift != null)
                        {
                            if (shift.Nr == value)
                            {
                                SelectedItem = o;
                                break;
                            }
                        }
                    }
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.MaxDropDownItems = 25;
            this.Size = new System.Drawing.Size(194, 22);
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Nr is the number SelectedShift reports: 0 for all, 1 to 3 for shifts and 4 for free time
    /// when built by RefreshCombo. Name is the displayed label.
    /// </summary>
    public class ShiftItem
    {
        public int Nr;
        public string Name = "";
        public ShiftItem(string name, int nr)
        {
            this.Name = name;
            this.Nr = nr;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}

/*
 * Edits the per-kilometre rates for engine-capacity bands that take effect from the date in
 * DTDate. mRates holds one KmRateChang per band, pairing the stored rate (Old) with the edited one
 * (New), and Edit or AddNewDateNode must fill it before the buttons are used, because BtnAdd_Click
 * adds to it without a null check. Each tree node and its hosted editors carry the same pair in
 * Tag, so editor events update the pair directly. When the user saves, CheckRates rejects
 * duplicate capacities, and callers then use GetSortedRates to split the result into added,
 * deleted and modified rates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.AdvTree;
using DevComponents.Editors;

namespace Torlafen.CardFiles.Cars
{
    public partial class FKmRateEdit : Form, ILocalizable
    {
        /// <summary>
        /// Orders tree nodes by the New rate of their tagged pair. Nodes with no pair in Tag sort
        /// before all others, and two such nodes compare equal.
        /// </summary>
        private class NodeComparer : Comparer<Node>
        {
            public override int Compare(Node x, Node y)
            {
                var ckx = x.Tag as KmRateChang;
                var cky = y.Tag as KmRateChang;
                if (ckx == null) {
                    if (cky == null) {
                        return 0;
                    }
                    return -1;
                }
                if (cky == null) {
                    return 1;
                }
                return new CapacityComparer().Compare(ckx.New, cky.New);
            }
        }

        /// <summary>
        /// Every band shown in the tree has an entry here, and so do existing bands deleted by the
        /// user; those keep New set to null so they can be reported as deletions.
        /// </summary>
        private List<KmRateChang> mRates;
        /// <summary>
        /// Set by capacity edits and cleared in CapacityLeave, so the re-sort waits until the
        /// editor loses focus instead of moving rows while the user is typing.
        /// </summary>
        private bool         mSort;
        readonly NodeComparer mComparer = new NodeComparer();
        public FKmRateEdit()
        {
            InitializeComponent();
            Localize();
            // Column widths are measured after Localize, so each header fits its localized text.
            var g = CreateGraphics();
            colRate.Width.Absolute     = (int)g.MeasureString(colRate.Text, Tree.Font).Width;
            colCapacity.Width.Absolute = (int)g.MeasureString(colCapacity.Text, Tree.Font).Width;
        }

        /// <summary>
        /// Pairs whose New differs from Old by != are kept, except when both are non-null and
        /// Equals reports them equal. A pair with both sides null is never included.
        /// </summary>
        private List<KmRateChang> GetChengedRates()
        {
            var chenged = new List<KmRateChang>();
            foreach (var e in mRates.Where(e=> e.Old != e.New)) {
                if ((e.Old != null) && (e.New != null) && (e.Old.Equals(e.New))) {
                    continue;
                }
                chenged.Add(e);
            }
            return chenged;
        }

        /// <summary>
        /// Sorts each pair into a list: Old null and New set gives Add, Old set and New null gives
        /// Del, and both set but not Equals gives Mod with the New value. Pairs that are unchanged,
        /// or added and then removed, appear in no list.
        /// </summary>
        public SortedChengedKmRates GetSortedRates()
        {
            var srates = new SortedChengedKmRates();
            foreach (KmRateChang e in mRates) {
                if (e.Old == null) {
                    if (e.New != null) {
                        srates.Add.Add(e.New);
                    }
                    continue;
                }
                if (e.New == null) {
                    srates.Del.Add(e.Old);
                    continue;
                }
                if (!e.Old.Equals(e.New)) {
                    srates.Mod.Add(e.New);
                }
            }
            return srates;
        }

        /// <summary>
        /// Compares every pair of live New rates, skipping deleted entries whose New is null. For
        /// example, two bands both at capacity 1000 return false, while 1000 and 1500 pass. A null
        /// list also passes.
        /// </summary>
        private bool CheckRates()
        {
            if (mRates != null)
            {
                for (int i = 0; i < mRates.Count; i++)
                {
                    KmRate r1 = mRates[i].New;
                    if (r1 != null)
                    {
                        for (int j = i + 1; j < mRates.Count; j++)
                        {
                            KmRate r2 = mRates[j].New;
                            if ((r2 != null) && (r1.Capacity == r2.Capacity))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Starts a fresh list with only the open-ended band, which has capacity -1 and is dated by
        /// DTDate.
        /// </summary>
        public void AddNewDateNode()
        {
            mRates = new List<KmRateChang>();
            var c = new KmRateChang(null, new KmRate(0, DTDate.Value, -1, 0));
            mRates.Add(c);
            AddNode(c.New, c);
        }

        /// <summary>
        /// Rows are built from Old, so the editors open on the stored values, and the list passed
        /// in becomes the form's working list.
        /// </summary>
        public void Edit(List<KmRateChang> rates)
        {
            mRates = rates;
            foreach (var c in rates) {
                AddNode(c.Old, c);
            }
            Tree.Nodes.Sort(mComparer);
        }

        /// <summary>
        /// The caller passes Old when loading saved rates and New when adding a row. In both cases
        /// tag is the shared pair, so the hosted editors can reach it through their own Tag.
        /// </summary>
        private Node AddNode(KmRate r, KmRateChang tag)
        {
            Node n = new Node();
            n.Editable = true;
            n.FullRowBackground = true;
            n.Selectable = true;
            var ct1 = new Cell();
            // A negative capacity marks the open-ended band. It shows a fixed label and cannot be
            // edited, so its capacity never changes.
            if (r.Capacity < 0)
            {
                ct1.Text = LC.Localizer["Common.Over"];
                ct1.Editable = false;
                ct1.Selectable = false;
            }
            else
            {
                var eci = new IntegerInput();
                eci.BackgroundStyle.Class = "DateTimeInputBackground";
                eci.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                eci.ShowUpDown = true;
                eci.MinValue = 0;
                eci.AllowEmptyState = false;
                // Capacity steps by 100 and cannot go below 0, so an ordinary band cannot take on
                // the negative value that marks the open-ended band.
                eci.Increment = 100;
                eci.Value = r.Capacity;
                eci.Tag = tag;
                eci.ValueChanged += CapacityChanged;
                eci.Leave += CapacityLeave;
                n.Cells[0].Text = LC.Localizer["Common.To"].ToLower();
                ct1.HostedControl = eci;
                ct1.Editable = true;
            }
            n.Cells.Add(ct1);
            var ct2 = new Cell();
            var ecr = new DoubleInput();
            ecr.BackgroundStyle.Class = "DateTimeInputBackground";
            ecr.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // Rates are shown with four decimals, step by 0.0001 and are limited to the range 0 to
            // 10.
            ecr.DisplayFormat = "F4";
            ecr.Increment = 0.0001f;
            ecr.MaxValue = 10;
            ecr.MinValue = 0;
            ecr.ShowUpDown = true;
            ecr.AllowEmptyState = false;
            ecr.Value = r.Rate;
            ecr.Tag = tag;
            ecr.ValueChanged += RateChanged;
            ct2.HostedControl = ecr;
            ct2.Editable = true;
            n.Cells.Add(ct2);
            n.Tag = tag;
            Tree.Nodes.Add(n);
            return n;
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // A new band starts at capacity 0 with a rate of 0. Re-sorting afterwards moves the
            // new row to its place by capacity.
            KmRate r = new KmRate(0, DTDate.Value, 0, 0);
            KmRateChang c = new KmRateChang(null, r);
            mRates.Add(c);
            AddNode(c.New, c);
            Tree.Nodes.Sort(mComparer);
        }

        private void BtnDelet_Click(object sender, EventArgs e)
        {
            var n = Tree.SelectedNode;
            if (n == null)
            {
                return;
            }
            var c = n.Tag as KmRateChang;
            if (c != null)
            {
                // The open-ended band cannot be removed. This repeats the check in
                // Tree_AfterNodeSelect in case the button is still enabled.
                if (((c.Old != null) && (c.Old.Capacity < 0)) || ((c.New != null) && (c.New.Capacity < 0)))
                {
                    return;
                }
                // A band that was never saved is dropped from the list entirely. A saved band
                // keeps its pair with New set to null, which GetSortedRates reports under Del.
                if (c.Old == null)
                {
                    mRates.Remove(c);
                }
                else
                {
                    c.New = null;
                }
            }
            Tree.SelectedNode = null;
            Tree.Nodes.Remove(n);
        }

        private void Tree_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            if (e.Node != null)
            {
                var c = e.Node.Tag as KmRateChang;
                if (c != null)
                {
                    // Disables Delete for the open-ended band and enables it for every other row.
                    // When nothing is selected, the button state is left unchanged.
                    if (((c.Old != null) && (c.Old.Capacity < 0)) || ((c.New != null) && (c.New.Capacity < 0)))
                    {
                        BtnDelet.Enabled = false;
                        return;
                    }
                }
                BtnDelet.Enabled = true;
            }
        }

        private void DTDate_ValueChanged(object sender, EventArgs e)
        {
            if (mRates != null)
            {
                foreach (var c in mRates)
                {
                    if (c.New != null)
                    {
                        // A band the user has not touched gets a copy of Old with the new date, so
                        // Old keeps its original date and the band is reported as modified. A band
                        // already edited is changed in place.
                        if (c.Old == c.New)
                        {
                            c.New = new KmRate(c.Old.Id, DTDate.Value, c.Old.Capacity, c.Old.Rate);
                        }
                        else
                        {
                            c.New.Date = DTDate.Value;
                        }
                    }
                }
            }
        }

        private void CapacityChanged(object sender, EventArgs e)
        {
            var eci = sender as IntegerInput;
            if (eci != null)
            {
                var c = eci.Tag as KmRateChang;
                if (c != null)
                {
                    // The first edit to a band copies Old into a new KmRate, so Old stays
                    // unchanged for later comparison. Later edits, and edits to new bands whose
                    // Old is null, change New directly.
                    if (Object.Equals(c.Old, c.New))
                    {
                        c.New = new KmRate(c.Old.Id, c.Old.Date, eci.Value, c.Old.Rate);
                    }
                    else
                    {
                        c.New.Capacity = eci.Value;
                    }
                    mSort = true;
                }
            }
        }

        private void RateChanged(object sender, EventArgs e)
        {
            var ecr = sender as DoubleInput;
            if (ecr != null)
            {
                var c = ecr.Tag as KmRateChang;
                if (c != null)
                {
                    if (Object.Equals(c.Old, c.New))
                    {
                        // Same copy-on-first-edit rule as for capacity. No re-sort flag is set
                        // here, so rate edits never reorder the rows.
                        c.New = new KmRate(c.Old.Id, c.Old.Date, c.Old.Capacity, ecr.Value);
                    }
                    else
                    {
                        c.New.Rate = ecr.Value;
                    }
                }
            }
        }

        private void CapacityLeave(object sender, EventArgs e)
        {
            if (mSort)
            {
                mSort = false;
                Tree.Nodes.Sort(mComparer);
            }
        }

        private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
        {
            // The dialog closes with OK only when all capacities are unique. Otherwise an error is
            // shown and the form stays open so the user can fix the duplicate.
            if (CheckRates())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.DuplicateCapacity"],
                                    LC.Localizer["Messages.Error"],
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
            }
        }

        public void Localize()
        {
            // With no localizer, the texts set in the designer remain. The capacity header gets
            // its unit appended to the localized label.
            if (LC.Localizer != null)
            {
                this.Text                = LC.Localizer["CardFiles.FKmRateEditTitle"];
                this.LabDate.Text        = LC.Localizer["CardFiles.BegingDate"];
                this.BtnAdd.Text         = LC.Localizer["Common.Button_Add"];
                this.BtnDelet.Text       = LC.Localizer["Common.Button_Del"];
                this.colCapacity.Text    = LC.Localizer["CardFiles.LabelEngineCapacity"] + " [cm^3]";
                this.colRate.Text        = LC.Localizer["CardFiles.LabelKmRate"];
            }
        }
    }
}

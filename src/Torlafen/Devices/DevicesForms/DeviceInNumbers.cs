using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using FontStyle = System.Drawing.FontStyle;

namespace Torlafen.Devices.DevicesForms
{
    /// <summary>
    ///     Pole listy przycisków radiowych. Stosowane do wybierania wejść
    ///     Nazwy i wyliczanie miejsca wyświetlania odbywa się dynamicznie.
    /// </summary>
    public class DeviceInNumbers : UserControl
    {
        /// <summary>
        /// Last position (1..Count) of each group, in ascending order. Null means all radios form
        /// one group.
        /// </summary>
        private int[] mGroups;

        private int mInNr;
        private string[] mNames;


        private int mCount = 8;
        private IContainer components;
        /// <summary>
        /// Number shown on the first radio. Each radio's Tag and text are StartIndex + position -
        /// 1.
        /// </summary>
        private int mStartIndex = 1;
        private ToolTip ToolTips;

        /// <summary>
        ///     Inicjalizuje komponent.
        /// </summary>
        public DeviceInNumbers()
        {
            InitializeComponent();
            // Builds the default set of 8 radios numbered from 1, with no groups.
            CreateRadioBtns();
        }

        /// <summary>
        ///     Wybrany numer wejścia.
        /// </summary>
        [Description("Selected item number.")]
        [DefaultValue(0)]
        public int InNr
        {
            get
            {
                // Returns 0 when no radio is checked. Otherwise it returns the checked radio's
                // Tag, which includes the StartIndex offset.
                mInNr = 0;
                foreach (Control tmp in Controls)
                {
                    // Matching on the type name skips the group labels, which are also children of
                    // this control.
                    if (tmp.GetType().Name.ToLower() == "radiobutton")
                    {
                        RadioButton rbtn = tmp as RadioButton;
                        if (rbtn.Checked)
                        {
                            mInNr = (int) rbtn.Tag;
                        }
                    }
                }

                return mInNr;
            }
        }


        /// <summary>
        ///     Enables all radio buttons. Works as a double click
        /// </summary>        
        public void EnableItems()
        {
            foreach (Control tmp in Controls)
            {
                if (tmp.GetType().Name.ToLower() == "radiobutton")
                {
                    (tmp as RadioButton).Enabled = true;
                }
            }
        }

        /// <summary>
        ///     Disables wejść
        /// </summary>
        /// <param name="tab">NR disable wejść</param>
        public void DisableItems(int[] tab)
        {
            foreach (Control tmp in Controls)
            {
                if (tmp.GetType().Name.ToLower() == "radiobutton")
                {
                    RadioButton rbtn = tmp as RadioButton;
                    // Every radio is re-enabled first, so only the numbers in this call stay
                    // disabled. Numbers are compared against Tag, not position.
                    rbtn.Enabled = true;
                }
            }

            foreach (int i in tab)
            {
                foreach (Control tmp in Controls)
                {
                    if (tmp.GetType().Name.ToLower() == "radiobutton")
                    {
                        RadioButton rbtn = tmp as RadioButton;
                        if ((int) rbtn.Tag == i)
                        {
                            rbtn.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Radio buttons count
        /// </summary>
        [Description("Radio buttons count")]
        [DefaultValue(8)]
        public int Count
        {
            get { return mCount; }
            set
            {
                mCount = value;
                // Rebuilding clears all children. The selection, custom names and tooltips are
                // lost and must be set again afterwards.
                CreateRadioBtns();
            }
        }

        /// <summary>
        ///     Pierwszy numer indeksu. Domyślnie zaczynamy numerować wejścia od 1.
        /// </summary>
        [Description("Pierwszy numer indeksu. Domyślnie zaczynamy numerować wejścia od 1.")]
        [DefaultValue(1)]
        public int StartIndex
        {
            get { return mStartIndex; }
            set
            {
                mStartIndex = value;
                CreateRadioBtns();
            }
        }

        public void SetCustomNames(List<string> cnList)
        {
            foreach (Control tmp in Controls)
            {
                if (tmp.GetType().Name.ToLower() == "radiobutton")
                {
                    RadioButton rbtn = tmp as RadioButton;
                    // Converts Tag to a 1-based position. With StartIndex 0, Tag 0 maps to
                    // cnList[0]. Radios beyond the list length keep their number as text.
                    int i = (int) rbtn.Tag - mStartIndex + 1;
                    if (cnList.Count >= i)
                        rbtn.Text = cnList[i - 1];
                }
            }
        }

        /// <summary>
        ///     Sets the radios with groups. If undefined groups are max possible, do not use this method.
        /// </summary>
        /// <param name="groups">The numbers of last element in group. Counting from 1 to Count.</param>
        public void SetGroups(int[] groups)
        {
            // Example: {4, 8} with Count 8 puts positions 1-4 in group 0 and 5-8 in group 1.
            mGroups = groups;
            CreateRadioBtns();
        }

        /// <summary>
        ///     Ustawia grupy i nazwy.
        /// </summary>
        /// <param name="groups">Lista ostatnich elementów każdej z grup.</param>
        /// <param name="names">Lista nazw dla danej grupy.</param>
        public void SetGroups(int[] groups, string[] names)
        {
            mGroups = groups;
            mNames = names;
            CreateRadioBtns();
        }

        public void SetToolTips(List<string> tlList)
        {
            foreach (Control tmp in Controls)
            {
                if (tmp.GetType().Name.ToLower() == "radiobutton")
                {
                    RadioButton rbtn = tmp as RadioButton;
                    // Entry n-1 of the list belongs to the radio at position n. Null or empty
                    // entries set no tooltip.
                    var i = (int) rbtn.Tag - mStartIndex + 1;
                    if (tlList.Count >= i)
                    {
                        var tip = tlList[i - 1];
                        if (!string.IsNullOrEmpty(tip))
                            ToolTips.SetToolTip(rbtn, tip);
                    }
                }
            }
        }

        private void CreateRadioBtns()
        {
            // Starting at -1 makes the first radio always open a new group, because GetGroup never
            // returns a negative number.
            int radiosInGroup, group = -1;
            radiosInGroup = -1;

            // Delta przesunięcia dla etykiet na górze
            int delta = 0;

            // Clear radios
            Controls.Clear();
            // Incremented before use, so the first radio gets exactly StartIndex.
            int counter = mStartIndex - 1;

            for (int nr = 1; nr <= mCount; nr++)
            {
                counter++;
                int idr = GetGroup(nr);
                // Each group occupies its own row, 36 px apart. A named group also adds a 25 px
                // label that pushes down every later row. Example: groups {4, 8}, both named:
                // label 0 at y=1 and radios at y=25, then label 1 at y=62 and radios at y=86.
                if (idr != group)
                {
                    // Zmieniamy grupę - dodajemy etykietę
                    radiosInGroup = 0;
                    group = idr;
                    string tmp = GetName(idr);
                    // A group with no name gets no label and no extra offset.
                    if (!string.IsNullOrEmpty(tmp))
                    {
                        var lbl = new BevelLine
                        {
                            Text = tmp,
                            Name = "Label" + idr,
                            Location = new Point(1, (delta) + (idr * 36) + 1),
                            Size = new Size(Size.Width - 2, 23),
                            Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)
                        };

                        Controls.Add(lbl);
                        delta += 25;
                    }
                }
                else
                {
                    // Zmiana  radiosInGroup
                    radiosInGroup++;
                }

                // Dodajemy nowy radio
                var rb = new RadioButton();
                Controls.Add(rb);

                // radioBtn
                rb.AutoSize = false;
                // Radios are 37 px wide and placed side by side with no wrapping, so a long group
                // runs past the control's width.
                rb.Location = new Point(37*radiosInGroup, (delta) + (idr*36));
                rb.Name = "radioButton" + counter;
                rb.Size = new Size(37, 32);
                rb.TabIndex = counter;
                rb.Tag = counter;
                rb.Text = counter.ToString();
                rb.UseVisualStyleBackColor = true;
                rb.Margin = new Padding(0);
                rb.CheckAlign = ContentAlignment.TopCenter;
                rb.TextAlign = ContentAlignment.MiddleCenter;
            }

            Refresh();

            // Spróbuj odświeżyć kontrolkę
            Width ++;
            Width --;
        }

        /// <summary>
        ///     Znajduje nazwę grupy.
        /// </summary>
        /// <param name="gr">Numer grupy (od 0).</param>
        /// <returns>Nazwa grupy lub null, jeśli nie udało się przypisać.</returns>
        private string GetName(int gr)
        {
            //  Brak definicji
            if (mNames == null) return null;

            //  Jeśli jest za mało elementów zwracamy null
            if (mNames.Length <= gr) return null;

            return mNames[gr];
        }

        /// <summary>
        ///     Znajduje grupę dla zadanego elementu.
        /// </summary>
        /// <param name="nr">Numer indeksu z tabelki.</param>
        /// <returns>Numer grupy (od 0).</returns>
        private int GetGroup(int nr)
        {
            // Jeśli nie zdefiniowano grup to mamy max możliwe - czyli tyle ile indeksów.
            if (mGroups == null) return 0;

            // Returns the first group whose last position is at least nr. Positions past the last
            // entry form one extra group: {3} with Count 5 puts 4 and 5 in group 1.
            for (int i = 0; i < mGroups.Length; i++)
            {
                if (nr <= mGroups[i]) return i;
            }

            // Jeśli nie znaleźliśmy to mamy najwyższy numer
            return mGroups.Length;
        }

        /// <summary>
        /// Double-clicking the control's background undoes any DisableItems call.
        /// </summary>
        private void DeviceInNumbers_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EnableItems();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            ToolTips = new ToolTip(components);
            SuspendLayout();
            // DeviceInNumbers
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "DeviceInNumbers";
            Size = new Size(278, 84);
            MouseDoubleClick += new MouseEventHandler(DeviceInNumbers_MouseDoubleClick);
            ResumeLayout(false);
        }

        #endregion
    }
}

/*
 * Lets the user mark a run of neighbouring slots, numbered 0 to 11, in a telemetric data buffer by
 * toggling a row of check buttons, and reports where the run starts and how many slots it covers.
 * Every button click goes to one shared handler, which finds the clicked slot through the index in
 * its Tag and the Btns list. When DefLength is above zero, the handler places a block of exactly
 * that many slots; otherwise it keeps a free selection in one run. After each click it recomputes
 * mPos and mLen from the buttons and shows them in the Pos and Len labels, and the Position and
 * Length getters recompute them on every read. DisableBtns turns off slots that fixed-length
 * placement treats as walls, and the Load handler registers the colour scheme the buttons refer to
 * by name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Torlafen.LangTools;

namespace Torlafen.Devices.DevicesForms
{
    public partial class TelemetricData : UserControl, ILocalizable
    {
        /// <summary>
        /// Block size for one click; zero or less switches the click handler to free selection
        /// instead of a fixed-length block.
        /// </summary>
        private int mDefLen = 0;
        /// <summary>
        /// Count of checked buttons and index of the first checked one, refreshed by GetLen and
        /// GetPos; GetPos leaves mPos at -1 when nothing is checked.
        /// </summary>
        private int mLen = 0;
        private int mPos = 0;

        /// <summary>
        /// Built in the Load handler; its Name equals the CustomColorName the designer gives every
        /// button, so the buttons draw with it once it is registered.
        /// </summary>
        private Office2007ButtonItemColorTable MyColors = new Office2007ButtonItemColorTable();
        /// <summary>
        /// Buttons in slot order, so a button's list index equals its Tag; the placement code
        /// reaches neighbours by index plus or minus one.
        /// </summary>
        private List<ButtonX> Btns = new List<ButtonX>();


        public TelemetricData()
        {
            InitializeComponent();

            // The click handler casts Tag to int, so every button needs its index here, after
            // InitializeComponent has created them.
            W0.Tag = 0; Btns.Add(W0);
            W1.Tag = 1; Btns.Add(W1);
            W2.Tag = 2; Btns.Add(W2);
            W3.Tag = 3; Btns.Add(W3);
            W4.Tag = 4; Btns.Add(W4);
            W5.Tag = 5; Btns.Add(W5);
            W6.Tag = 6; Btns.Add(W6);
            W7.Tag = 7; Btns.Add(W7);
            W8.Tag = 8; Btns.Add(W8);
            W9.Tag = 9; Btns.Add(W9);
            W10.Tag = 10; Btns.Add(W10);
            W11.Tag = 11; Btns.Add(W11);

            Localize();
        }

        public void Localize()
        {
            // Without a localizer the label captions keep their designer texts.
            if (LC.Localizer != null)
            {
                LabelPos.Text = LC.Localizer["Devices.ColText_Pos"];
                LabelLen.Text = LC.Localizer["Devices.ColText_Len"];
            }
        }

        [Description("Domyślna ilość bajtów w buforze danych telemetrycznych")]
        [DefaultValue(0)]
        public int DefLength
        {
            get { return mDefLen; }
            set { mDefLen = value; }
        }

        [Description("Pozycja w buforze danych telemetrycznych")]
        [DefaultValue(-1)]
        public int Position
        {
            // Recomputed from the buttons on each read, so it is current even after ClearChecks;
            // -1 when no button is checked.
            get 
            {
                GetPos();
                return mPos;
            }
        }

        [Description("Długość - Rozmiar. Ilość bajtów w buforze danych telemetrycznych")]
        [DefaultValue(-1)]
        public int Length
        {
            // Counts checked buttons on each read; 0 when none are checked.
            get 
            {
                GetLen();
                return mLen;
            }
        }

        /// <summary>
        /// Indices outside 0 to Btns.Count - 1 are skipped. Buttons are only ever turned off here,
        /// never back on.
        /// </summary>
        public void DisableBtns(int[] tab)
        {
            foreach (int l in tab)
            {
                if ((l < Btns.Count) && (l >= 0))
                {
                    Btns[l].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Unchecks all buttons and blanks both labels without resetting mPos or mLen; the public
        /// getters recompute those anyway.
        /// </summary>
        public void ClearChecks()
        {
            for (int t = 0; t < Btns.Count; t++)
            {
                Btns[t].Checked = false;
            }
            Pos.Text = "";
            Len.Text = "";
        }

        private void TelemetricData_Load(object sender, EventArgs e)
        {
            // In the designer nothing is built or registered with the global renderer.
            if (this.DesignMode)
            {
                return;
            }

            MyColors.Name = "MyColors";

            // Each button state gets its own state table; a chained assignment gives one colour to
            // every gradient end it lists.
            MyColors.Default = new Office2007ButtonItemStateColorTable();

            MyColors.Default.OuterBorder.Start =
            MyColors.Default.OuterBorder.End = Color.Black;

            MyColors.Default.TopBackground.Start =
            MyColors.Default.TopBackground.End =
            MyColors.Default.BottomBackground.Start =
            MyColors.Default.BottomBackground.End = Color.DarkSalmon;

            MyColors.Default.Text = Color.Maroon;

            MyColors.Checked = new Office2007ButtonItemStateColorTable();

            MyColors.Checked.OuterBorder.Start =
            MyColors.Checked.OuterBorder.End =
            MyColors.Checked.TopBackground.Start =
            MyColors.Checked.TopBackground.End =
            MyColors.Checked.BottomBackground.Start = Color.Black;

            MyColors.Checked.BottomBackground.End = Color.DarkOrange;

            MyColors.Checked.BottomBackgroundHighlight.Start = Color.Yellow;
            MyColors.Checked.BottomBackgroundHighlight.End = Color.Transparent;
            MyColors.Checked.Text = Color.White;


            MyColors.Disabled = new Office2007ButtonItemStateColorTable();

            MyColors.Disabled.OuterBorder.Start =
            MyColors.Disabled.OuterBorder.End = Color.Gray;

            MyColors.Disabled.TopBackground.Start =
            MyColors.Disabled.TopBackground.End =
            MyColors.Disabled.BottomBackground.Start =
            MyColors.Disabled.BottomBackground.End = Color.Silver;

            MyColors.Disabled.BottomBackgroundHighlight.Start = Color.Gray;
            MyColors.Disabled.BottomBackgroundHighlight.End = Color.Transparent;
            MyColors.Disabled.Text = Color.DarkGray;


            MyColors.MouseOver = new Office2007ButtonItemStateColorTable();

            MyColors.MouseOver.OuterBorder.Start = Color.Maroon;
            MyColors.MouseOver.OuterBorder.End = Color.Black;

            MyColors.MouseOver.TopBackground.Start = Color.LightYellow;
            MyColors.MouseOver.TopBackground.End = Color.Orange;

            MyColors.MouseOver.BottomBackground.Start = Color.Orange;
            MyColors.MouseOver.BottomBackground.End = Color.OrangeRed;

            MyColors.MouseOver.BottomBackgroundHighlight.Start = Color.LightYellow;
            MyColors.MouseOver.BottomBackgroundHighlight.End = Color.Transparent;
            MyColors.MouseOver.Text = Color.Maroon;


            MyColors.Pressed = new Office2007ButtonItemStateColorTable();

            MyColors.Pressed.OuterBorder.Start =
            MyColors.Pressed.OuterBorder.End =
            MyColors.Pressed.TopBackground.Start =
            MyColors.Pressed.TopBackground.End =
            MyColors.Pressed.BottomBackground.Start = Color.Black;

            MyColors.Pressed.BottomBackground.End = Color.DarkOrange;

            MyColors.Pressed.BottomBackgroundHighlight.Start = Color.Yellow;
            MyColors.Pressed.BottomBackgroundHighlight.End = Color.Transparent;
            MyColors.Pressed.Text = Color.Maroon;

            // Registration only happens under an Office2007Renderer. The name check keeps a second
            // instance of this control from adding another table with the same name, so the first
            // registered table stays in use.
            if (GlobalManager.Renderer is Office2007Renderer)
            {
                Office2007Renderer renderer = GlobalManager.Renderer as Office2007Renderer;
                if (!renderer.ColorTable.ButtonItemColors.Contains(MyColors.Name))
                {
                    renderer.ColorTable.ButtonItemColors.Add(MyColors);
                }
            }

        }

        /// <summary>
        /// Checks whether a block of mDefLen enabled buttons containing idx fits. It grows right
        /// first, then left for what remains, and stops at either end of the list or at a disabled
        /// button. Example with 12 buttons, mDefLen 4, idx 10: needed starts at 3, the right walk
        /// takes 11 (needed 2), the left walk takes 9 and 8 (needed 0), so the result is true. With
        /// mDefLen 1, needed is 0 and the answer is true at once.
        /// </summary>
        private bool PlaceOk(int idx)
        {
            int needed = mDefLen - 1;
            int maxX = needed + idx;

            // prawo
            for (int k = idx; k < maxX; k++)
            {
                if ((k + 1 >= Btns.Count) || (!Btns[k + 1].Enabled))
                {
                    break;
                }
                needed--;
            }

            if (needed == 0)
            {
                return true;
            }

            // Limits the left walk to exactly the count still missing.
            maxX = idx - needed;

            // lewo
            for (int k = idx; k > maxX; k--)
            {
                if ((k - 1 < 0) || (!Btns[k - 1].Enabled))
                {
                    break;
                }
                needed--;
            }

            if (needed == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Repeats PlaceOk's walk step for step but checks each button it passes, so a block
        /// PlaceOk accepts is exactly what gets checked. The handler calls it only after PlaceOk
        /// returns true and the other buttons are cleared.
        /// </summary>
        private void ChecksBtns(int idx)
        {
            int needed = mDefLen - 1;
            int maxX = needed + idx;

            // prawo
            for (int k = idx; k < maxX; k++)
            {
                if ((k + 1 >= Btns.Count) || (!Btns[k + 1].Enabled))
                {
                    break;
                }
                Btns[k + 1].Checked = true;
                needed--;
            }

            if (needed == 0)
            {
                return;
            }

            maxX = idx - needed;

            // lewo
            for (int k = idx; k > maxX; k--)
            {
                if ((k - 1 < 0) || (!Btns[k - 1].Enabled))
                {
                    break;
                }
                Btns[k - 1].Checked = true;
                needed--;
            }
        }

        /// <summary>
        /// Unchecks every button except idx, so the clicked button keeps whatever state the click
        /// gave it.
        /// </summary>
        private void ClearChecks(int idx)
        {
            for (int l = 0; l < Btns.Count; l++)
            {
                if (l != idx)
                {
                    Btns[l].Checked = false;
                }
            }
        }


        /// <summary>
        /// Wired to all twelve buttons; it treats btn.Checked as the state after the click.
        /// </summary>
        private void W1_Click(object sender, EventArgs e)
        {
            ButtonX btn = sender as ButtonX;
            if (btn == null)
            {
                return;
            }

            if (mDefLen > 0)
            {
                int i = (int)btn.Tag;
                if (btn.Checked)
                {
                    // Clearing first means only one fixed block exists at a time.
                    ClearChecks(i);
                    if (PlaceOk(i))
                    {
                        ChecksBtns(i);
                    }
                    else
                    {
                        // When the block does not fit, the click is undone and the message shows
                        // mDefLen.
                        btn.Checked = false;
                        TorlafenMessageBox.Show(String.Format(LC.Localizer["Messages.NoPlaceTelemetric"], mDefLen), LC.Localizer["Messages.Error"],
                            MessageBoxButtons.OK, MessageBoxIconA.Error);
                    }
                }
                else
                {
                    // idx is already unchecked, so this clears the whole block.
                    ClearChecks(i);
                }
            }
            else
            {
                // In free mode, correct becomes true once the outward walk meets an unchecked
                // button, and every button after that gap is unchecked, so only the run touching
                // the click survives. Example: with 2, 3 and 7 checked, clicking 5 clears 7 and
                // then 3 and 2, leaving 5 alone. With 2 and 3 checked, clicking 4 leaves 2 to 4.
                bool correct = false;

                if (btn.Checked)
                {
                    // w prawo
                    for (int l = (int)btn.Tag + 1; l < Btns.Count; l++)
                    {
                        if (correct)
                        {
                            Btns[l].Checked = false;
                        }

                        if (!Btns[l].Checked)
                        {
                            correct = true;
                        }
                        else
                        {
                            correct = false;
                        }
                    }

                    // w lewo
                    correct = false;

                    for (int l = (int)btn.Tag - 1; l >= 0; l--)
                    {
                        if (correct)
                        {
                            Btns[l].Checked = false;
                        }

                        if (!Btns[l].Checked)
                        {
                            correct = true;
                        }
                        else
                        {
                            correct = false;
                        }
                    }
                }
                else
                {
                    int i = (int)btn.Tag;

                    // Unchecking a button with checked neighbours on both sides would split the
                    // run, so the left part is kept and everything to the right is cleared.
                    // Example: with 3 to 6 checked, unchecking 4 leaves only 3. Unchecking an end
                    // of the run just shortens it.
                    if ((i != 0) && (i != (Btns.Count - 1)) && Btns[i - 1].Checked && Btns[i + 1].Checked)
                    {
                        // Starting with true makes the loop clear every button right of the click.
                        correct = true;

                        for (int l = (int)btn.Tag + 1; l < Btns.Count; l++)
                        {
                            if (correct)
                            {
                                Btns[l].Checked = false;
                            }

                            if (!Btns[l].Checked)
                            {
                                correct = true;
                            }
                            else
                            {
                                correct = false;
                            }
                        }
                    }
                }
            }
            // SetLabels reads mPos and mLen, so both must be refreshed before it runs.
            GetPos();
            GetLen();
            SetLabels();
        }

        /// <summary>
        /// Finds the first checked index, or -1 if none is checked; when the checks form one run,
        /// this is its start.
        /// </summary>
        private void GetPos()
        {
            mPos = -1;
            for (int l = 0; l < Btns.Count; l++)
            {
                if (Btns[l].Checked)
                {
                    mPos = l;
                    break;
                }
            }
        }

        /// <summary>
        /// Counts every checked button, whether or not they are neighbours.
        /// </summary>
        private void GetLen()
        {
            mLen = 0;
            for (int l = 0; l < Btns.Count; l++)
            {
                if (Btns[l].Checked)
                {
                    mLen++;
                }
            }
        }

        private void SetLabels()
        {
            // Shows empty labels rather than -1 or 0 when nothing is checked.
            if (mPos >= 0)
            {
                Pos.Text = mPos.ToString();
            }
            else
            {
                Pos.Text = "";
            }

            if (mLen>0 )
            {
                Len.Text = mLen.ToString();
            }
            else
            {
                Len.Text = "";
            }
        }

    }
}

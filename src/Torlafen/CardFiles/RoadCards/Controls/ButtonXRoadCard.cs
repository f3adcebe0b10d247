/*
 * Rounded push button whose look comes from an Office 2007 color table that it builds and
 * registers itself. Nothing is styled until InitControl runs. InitControl fills a table for the
 * default, mouse-over, pressed, checked, disabled and expanded states, adds it to the global
 * renderer's button colors under a name derived from the control's Name, and points
 * CustomColorName at that same name. Because the key depends on Name, InitControl should run after
 * Name is set, and buttons that share a Name use whichever table was registered first.
 */
using Torlafen.ResData.Properties;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using System.Drawing;
using System.Windows.Forms;
namespace Torlafen.CardFiles.RoadCards.Controls
{
    public class ButtonXRoadCard : ButtonX
    {
        /// <summary>
        /// Prefix of the registered table name. The control's Name is appended to it, so each
        /// differently named button gets its own entry.
        /// </summary>
        private const string ColorTableName = "ColorTableForButtonBillingCycle";
        const string ArrowDownUTF8 = "   ▼ ";

        public ButtonXRoadCard()
        {
        }

        /// <summary>
        /// Calling this again builds a fresh table, but the Contains check below keeps any table
        /// already registered under the same name. Color changes made here therefore do not reach a
        /// button whose name is already registered.
        /// </summary>
        public virtual void InitControl()
        {
            Office2007ButtonItemColorTable officeColors = new Office2007ButtonItemColorTable();
            officeColors.Name = ColorTableName + this.Name;
            // The default, mouse-over, pressed, checked and expanded states all use a flat
            // WhiteSmoke face with black text. Only the border differs: dark gray at rest and
            // black in the other states.
            officeColors.Default = new Office2007ButtonItemStateColorTable();
            officeColors.Default.OuterBorder.Start = Color.DarkGray;
            officeColors.Default.OuterBorder.End = Color.DarkGray;
            officeColors.Default.TopBackground.Start = Color.WhiteSmoke;
            officeColors.Default.TopBackground.End = Color.WhiteSmoke;
            officeColors.Default.BottomBackground.Start = Color.WhiteSmoke;
            officeColors.Default.BottomBackground.End = Color.WhiteSmoke;
            officeColors.Default.BottomBackgroundHighlight.Start = Color.WhiteSmoke;
            officeColors.Default.BottomBackgroundHighlight.End = Color.WhiteSmoke;
            officeColors.Default.Text = Color.Black;

            officeColors.MouseOver = new Office2007ButtonItemStateColorTable();
            officeColors.MouseOver.OuterBorder.Start = Color.Black;
            officeColors.MouseOver.OuterBorder.End = Color.Black;
            officeColors.MouseOver.TopBackground.Start = Color.WhiteSmoke;
            officeColors.MouseOver.TopBackground.End = Color.WhiteSmoke;
            officeColors.MouseOver.BottomBackground.Start = Color.WhiteSmoke;
            officeColors.MouseOver.BottomBackground.End = Color.WhiteSmoke;
            officeColors.MouseOver.BottomBackgroundHighlight.Start = Color.WhiteSmoke;
            officeColors.MouseOver.BottomBackgroundHighlight.End = Color.WhiteSmoke;
            officeColors.MouseOver.Text = Color.Black;

            officeColors.Pressed = new Office2007ButtonItemStateColorTable();
            officeColors.Pressed.OuterBorder.Start = Color.Black;
            officeColors.Pressed.OuterBorder.End = Color.Black;
            officeColors.Pressed.TopBackground.Start = Color.WhiteSmoke;
            officeColors.Pressed.TopBackground.End = Color.WhiteSmoke;
            officeColors.Pressed.BottomBackground.Start = Color.WhiteSmoke;
            officeColors.Pressed.BottomBackground.End = Color.WhiteSmoke;
            officeColors.Pressed.BottomBackgroundHighlight.Start = Color.WhiteSmoke;
            officeColors.Pressed.BottomBackgroundHighlight.End = Color.WhiteSmoke;
            officeColors.Pressed.Text = Color.Black;

            officeColors.Checked = new Office2007ButtonItemStateColorTable();
            officeColors.Checked.OuterBorder.Start = Color.Black;
            officeColors.Checked.OuterBorder.End = Color.Black;
            officeColors.Checked.TopBackground.Start = Color.WhiteSmoke;
            officeColors.Checked.TopBackground.End = Color.WhiteSmoke;
            officeColors.Checked.BottomBackground.Start = Color.WhiteSmoke;
            officeColors.Checked.BottomBackground.End = Color.WhiteSmoke;
            officeColors.Checked.BottomBackgroundHighlight.Start = Color.WhiteSmoke;
            officeColors.Checked.BottomBackgroundHighlight.End = Color.WhiteSmoke;
            officeColors.Checked.Text = Color.Black;

            // Disabled is the only state with a silver face, gray border and dark gray text, and
            // its highlight fades from gray to transparent.
            officeColors.Disabled = new Office2007ButtonItemStateColorTable();
            officeColors.Disabled.OuterBorder.Start = Color.Gray;
            officeColors.Disabled.OuterBorder.End = Color.Gray;
            officeColors.Disabled.TopBackground.Start = Color.Silver;
            officeColors.Disabled.TopBackground.End = Color.Silver;
            officeColors.Disabled.BottomBackground.Start = Color.Silver;
            officeColors.Disabled.BottomBackground.End = Color.Silver;
            officeColors.Disabled.BottomBackgroundHighlight.Start = Color.Gray;
            officeColors.Disabled.BottomBackgroundHighlight.End = Color.Transparent;
            officeColors.Disabled.Text = Color.DarkGray;

            officeColors.Expanded = new Office2007ButtonItemStateColorTable();
            officeColors.Expanded.OuterBorder.Start = Color.Black;
            officeColors.Expanded.OuterBorder.End = Color.Black;
            officeColors.Expanded.TopBackground.Start = Color.WhiteSmoke;
            officeColors.Expanded.TopBackground.End = Color.WhiteSmoke;
            officeColors.Expanded.BottomBackground.Start = Color.WhiteSmoke;
            officeColors.Expanded.BottomBackground.End = Color.WhiteSmoke;
            officeColors.Expanded.BottomBackgroundHighlight.Start = Color.WhiteSmoke;
            officeColors.Expanded.BottomBackgroundHighlight.End = Color.WhiteSmoke;
            officeColors.Expanded.Text = Color.Black;

            // The table is registered only when the global renderer is an Office2007Renderer. With
            // any other renderer, the table built above goes unused.
            if ((DevComponents.DotNetBar.Rendering.GlobalManager.Renderer) is Office2007Renderer)
            {
                Office2007Renderer office2007 = (DevComponents.DotNetBar.Rendering.GlobalManager.Renderer) as Office2007Renderer;
                if (!office2007.ColorTable.ButtonItemColors.Contains(officeColors.Name))
                {
                    office2007.ColorTable.ButtonItemColors.Add(officeColors);
                }
            }

            this.AccessibleRole = AccessibleRole.PushButton;
            this.BackColor = SystemColors.Control;
            // Links this button to the table registered above through the same composed name.
            this.CustomColorName = ColorTableName + this.Name;
            // Arial 10 pt bold; the last argument is the GDI character set passed to the font.
            this.Font = new System.Drawing.Font("Arial", 10F, FontStyle.Bold, GraphicsUnit.Point, 238);
            // Corner radius of 4 for the rounded button outline.
            this.Shape = new RoundRectangleShapeDescriptor(4);
            this.TextAlignment = eButtonTextAlignment.Center;
            this.AutoExpandOnClick = true;
            // Transparent image from the resources, with 1 pixel between the image and the text.
            this.Image = Resources.empty_transparent;
            this.ImageTextSpacing = 1;
        }
    }
}

/*
 * Extends the DotNetBar combo box so the mouse wheel can be kept from changing the selection while
 * the list is closed.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Torlafen.CommonComp
{
    public class ComboBoxExtra : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        [Description("True to scroll przewija elementy na zamkniętym comboboxie. Domyslnie wyłączone.")]
        [DisplayName("ScrollWorksOnClosedCombo")]
        public bool ScrollWorksOnClosedCombo { get; set; }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // When the option is off (its default) and the list is closed, marking the event
            // handled stops the default wheel scrolling; the base call still raises MouseWheel for
            // subscribers.
            if (!ScrollWorksOnClosedCombo && !DroppedDown)
            {
                ((HandledMouseEventArgs)e).Handled = true;
            }
            base.OnMouseWheel(e);
        }
    }
}

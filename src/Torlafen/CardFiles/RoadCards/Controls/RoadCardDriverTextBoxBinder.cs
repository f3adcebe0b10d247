/*
 * Connects a read-only masked text box to a driver finder through BaseBinder, which handles the
 * drop-down list. Initialize sets up the box's look and subscribes three events, and Dispose
 * removes those same three handlers after the base cleanup.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    public class RoadCardDriverTextBoxBinder : BaseBinder
    {
        readonly DevComponents.DotNetBar.Controls.MaskedTextBoxAdv textBox;

        /// <summary>
        /// Casts the text box's drop-down control, so that control must be a FinderItemsPanel or
        /// this property throws.
        /// </summary>
        protected override FinderItemsPanel FinderItemsControl => (FinderItemsPanel)textBox.DropDownControl;

        protected override DevComponents.DotNetBar.Controls.MaskedTextBoxAdv DropDownControl => textBox;

        public RoadCardDriverTextBoxBinder(DevComponents.DotNetBar.Controls.MaskedTextBoxAdv textBox, IRoadCardDriverFinder finder) : base(finder)
        {
            this.textBox = textBox ?? throw new ArgumentNullException("textBox");        
        }

        public override void Initialize()
        {
            base.Initialize();

            // The box is read-only with an arrow cursor, so the user picks a driver from the list
            // instead of typing one.
            textBox.ReadOnly = true;
            textBox.WatermarkText = "Wybierz kierowcę";
            textBox.MaskedTextBox.Cursor = Cursors.Arrow;
            textBox.ButtonDropDownClick += TextBox_ButtonDropDownClick;
            textBox.Enter += DropDownControl_Enter;
            textBox.PopupClose += DropDownControl_PopupClose;

            IsInitialized = true;
        }

        public int ListWidth
        {
            get =>  FinderItemsControl.Width;
            set => FinderItemsControl.Width = value;
        }

        /// <summary>
        /// Clears the containing control's ActiveControl, which takes focus away from the text box.
        /// Nothing happens when the box has no container.
        /// </summary>
        protected  override void ChangeActiveControl()
        {
            var parenContainer = textBox.GetContainerControl();
            if (parenContainer != null)
                parenContainer.ActiveControl = null;
        }

        void TextBox_ButtonDropDownClick(object sender, CancelEventArgs e)
        {
            OnButtonDropDownClick();
        }

        public override void Dispose()
        {
            base.Dispose();

            textBox.ButtonDropDownClick -= TextBox_ButtonDropDownClick;
            textBox.Enter -= DropDownControl_Enter;
            textBox.PopupClose -= DropDownControl_PopupClose;

        }
    }
}

using DevComponents.DotNetBar;
using System;
using System.Windows.Forms;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Proxy klasa do DotNetBar.ButtonX obsługująca przycisk użytkownika
    /// </summary>
    class DynamicButton : IDynamicButton
    {
        /// <summary>
        /// Obiekt przycisku
        /// </summary>
        internal ButtonX Button
        {
            // The setter is private, so the wrapped button stays the same for the wrapper's
            // lifetime.
            get;
            private set;
        }

        /// <summary>
        /// Akcja po kliknięciu
        /// </summary>
        private Action ActionOnClick
        { get; set; }

        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="button"></param>
        /// <param name="clickAction"></param>
        public DynamicButton(ButtonX button, Action clickAction)
        {
            this.Button = button;
            ActionOnClick = clickAction;

            // Each wrapper adds its own handler. Wrapping the same ButtonX twice runs both actions
            // on every click.
            Button.Click += Button_Click;
        }

        /// <summary>
        /// Wywołaj akcję po kliknięciu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, EventArgs e)
        {
            // Exceptions from the action are logged at ERROR level and not rethrown, so they never
            // leave the Click handler. A null action ends up here too, as a
            // NullReferenceException.
            try
            {
                ActionOnClick();
            }
            catch (Exception excp)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, excp);
            }
        }

        /// <summary>
        /// Aktywność
        /// </summary>
        public bool Enabled
        {
            get
            {
                return Button.Enabled;
            }
            set
            {
                Button.Enabled = value;
            }
        }

        /// <summary>
        /// Czy wciśnięty
        /// </summary>
        public bool Checked
        {
            get
            {
                return Button.Checked;
            }
            set
            {
                this.Button.Checked = value;
            }
        }

        /// <summary>
        /// Tooltip na najechanie na przycisk
        /// </summary>
        public string Tooltip
        {
            get
            {
                return Button.Tooltip;
            }
            set
            {
                Button.Tooltip = value;
            }
        }
    }
}

/*
 * Dialog for editing a swimmer filter: the constructor loads the sensor's params into the embedded
 * CanvSwimmerFilter control, and OK closes the dialog only when that control's CheckData passes.
 * GetXmlParams returns the control's content as XML; the dialog itself never writes back into
 * mBaseSensor.
 */
using System;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
    public partial class FEditSwimmerFilter : Torlafen.BaseForms.CFBaseForm, ILocalizable
    {
        private BaseSensor mBaseSensor;

        public FEditSwimmerFilter(BaseSensor s) {
            InitializeComponent();
            this.mBaseSensor = s;
            this.CanvSwimmerFilter1.SetContent(this.mBaseSensor.Params);
            this.Localize();
        }

        #region ILocalizable Members

        public void Localize() {
            if (LC.Localizer != null) {
                // The title is a fixed string, set only when a localizer exists.
                this.Text = "Edycja pływaka";
            }
        }

        #endregion

        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            if (CheckData())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // Setting None after a failed check keeps the dialog open so the user can correct
                // the values.
                this.DialogResult = DialogResult.None;
            }
        }

        public String GetXmlParams() {
            return this.CanvSwimmerFilter1.MembersToXml();
        }

        private bool CheckData() {
            return this.CanvSwimmerFilter1.CheckData();
        }
    }
}

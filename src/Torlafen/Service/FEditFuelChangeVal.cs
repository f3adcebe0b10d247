/*
 * Edits one fuel-change amount in a dialog. The caller sets FuelChangeValue and IsTank, then calls
 * InitContent to show the value. After OK, the caller reads FuelChangeValue back. On OK the text
 * is parsed and its sign checked against IsTank, and any failure shows an error and keeps the
 * dialog open. Localized captions replace the designer texts only when a localizer exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Service
{
  public partial class FEditFuelChangeVal : Form, ILocalizable, IFormPlugin
  {
    private float mValue = 0;
    private bool mIsTank;

    public FEditFuelChangeVal()
    {
      InitializeComponent();
      Localize();
    }

    public void InitContent()
    {
      // Shows one decimal, so 12.345 appears as "12.3".
      TBoxNewChangeValue.Text = mValue.ToString("F1");
    }

    public void Localize()
    {
      // Without a localizer the designer texts stay in place.
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["Service.FEditFuelChangeValTitle"];
        LabelNewChengeValue.Text = LC.Localizer["Service.LabelNewChengeValue"];
        LabelNewChangeValueUnit.Text = LC.Localizer["Service.LabelFuelUnit"];
      }
    }

    #region IFormPlugin Members

    //дополнительная информация по открытию формы плагина
    public FormInfo Info
    {
      get
      {
        return null;
      }
      set
      {
      }
    }
    //Иконка формы на вкладке
    public Icon FormIcon
    {
      get
      {
        return null;
      }
    }
    //Изображения для формы
    public System.Collections.Generic.Dictionary<EFormImage, Image> FormImages
    {
      get
      {
        return null;
      }
    }

    #endregion

    #region Visual comps events
    private void OnBtnOkClick(object sender, EventArgs e)
    {
      float val;
      // TryParse uses the current culture's number format, so the decimal separator follows the
      // user's settings.
      if (!float.TryParse(TBoxNewChangeValue.Text, out val))
      {
        TorlafenMessageBox.Show(LC.Localizer["Service.MsgNewFuelChangeValFail"],
            LC.Localizer["Service.FuelAlgAnalizeTitle"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        // A None result keeps a modal dialog open after the failed click.
        this.DialogResult = DialogResult.None;
        return;
      }
      // With IsTank true, -5 is rejected while 0 and 5 pass; with IsTank false, 5 is rejected
      // while 0 and -5 pass.
      if (val < 0 && mIsTank || val > 0 && !mIsTank)
      {
        TorlafenMessageBox.Show(LC.Localizer["Service.MsgNewFuelChangeValFail"],
            LC.Localizer["Service.FuelAlgAnalizeTitle"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        this.DialogResult = DialogResult.None;
        return;
      }
      // mValue changes only after both checks pass, so a failed or cancelled edit leaves
      // FuelChangeValue as it was.
      mValue = val;
      DialogResult = DialogResult.OK;
    }
    #endregion
    public float FuelChangeValue
    {
      get { return mValue; }
      set { mValue = value; }
    }

    public bool IsTank
    {
      get { return mIsTank; }
      set { mIsTank = value; }
    }
  }
}

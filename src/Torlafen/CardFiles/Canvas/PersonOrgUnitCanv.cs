/*
 * Lets the user pick an organizational unit, a work appointment and an MPK cost center, and set a
 * private-routes checkbox. Call Init after construction: it fills the appointment combo from the
 * appointments cache and refreshes the unit tree and MPK combo. Each "..." button opens a FormDict
 * dictionary dialog set up by a helper. On OK, the matching combo is reloaded and then given the
 * dialog's last value.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Utils;


namespace Torlafen.CardFiles.Canvas
{
	/// <summary>
	/// Kanwa informacji o jednostce organizacyjnej oraz stanowisku pracy.
	/// </summary>
  public partial class PersonOrgUnitCanv : UserControl, ILocalizable, ICanvas
  {
    /// <summary>
    /// Konstruktor domyślny.
    /// </summary>
    public PersonOrgUnitCanv()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Inicjuje kontrolki.
    /// </summary>
    public void Init()
    {
      FillComboBoxAppoint();
      ComboBoxUnit.RefreshTree();
      comboMPK1.RefreshCombo();
    }

    /// <summary>
    /// Hasła interfejsu lokalizacji.
    /// </summary>
    public void Localize()
    {
      // With no localizer, the Polish texts set in the designer stay in place.
      if (LC.Localizer == null)
      {
        return;
      }
      LabelAppoint.Text = LC.Localizer[@"Common.LabAppointment"];
      LabelUnit.Text = LC.Localizer[@"Common.LabJednOrg"];
      CHB_PrivRoutesPermission.Text = LC.Localizer["Common.CHBPrivRoutesPermission"];
      LabelMPK.Text = LC.Localizer["CardFiles.LabelMPK"];
    }

    private void OnBtnAppointmentsClick(object sender, EventArgs e)
    {
      AppointmentsHelper helper = new AppointmentsHelper();
      helper.DictionaryTitle = LC.Localizer[@"CardFiles.DictTitle"];
      helper.ListTitle = LC.Localizer[@"CardFiles.DictionaryTitle"];
      helper.Column1Value = LC.Localizer[@"Common.Value"];
      helper.CharacterCasing = CharacterCasing.Lower;
      FormDict formDict = new FormDict();
      formDict.InitializeHelper(helper);
      // The combo is reloaded before Text is assigned so that a value just added in the dictionary
      // is already among the items.
      if (formDict.ShowDialog() == DialogResult.OK)
      {
        FillComboBoxAppoint();
        ComboBoxAppoint.Text = formDict.LastValue;
      }
    }

    private void FillComboBoxAppoint()
    {
      ComboBoxAppoint.Items.Clear();
      // If the cache is missing or is not an AppointmentsCache, the combo is left empty after
      // Clear.
      AppointmentsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Appointments) as AppointmentsCache;
      if (cache == null)
      {
        return;
      }

      foreach (AppointmentObj appoint in cache.Items)
      {
        ComboBoxAppoint.Items.Add(appoint);
      }

      // No appointment is selected after a refill until Text or SelectedIndex is set.
      ComboBoxAppoint.SelectedIndex = -1;
    }

    private void BtnMPK_Click(object sender, EventArgs e)
    {
      MPKHelper helper = new MPKHelper();
      helper.DictionaryTitle = LC.Localizer[@"CardFiles.BMnuMPK"];
      helper.ListTitle = LC.Localizer[@"CardFiles.MPKList"];
      helper.Column1Value = LC.Localizer[@"Common.Value"];
      helper.CharacterCasing = CharacterCasing.Normal;
      FormDict formDict = new FormDict();
      formDict.InitializeHelper(helper);
      if (formDict.ShowDialog() == DialogResult.OK)
      {
        comboMPK1.RefreshCombo();
        comboMPK1.Text = formDict.LastValue;
      }
    }

    /// <summary>
    /// Explicit ICanvas member that forwards to the control's own Name.
    /// </summary>
    string ICanvas.Name
    {
      get
      {
        return this.Name;
      }
      set
      {
        this.Name = value;
      }
    }
  }
}

/*
 * Edits a vehicle's identity: a unique name, a record number and an owning organisational unit
 * picked from a unit tree combo, plus a device-configuration checkbox that stays hidden until
 * IsDeviceEnabled is set. Callers run Init to load the unit tree, then VerifyVehicleIdentity, then
 * read values through the Get methods. Each failed check shows a localized warning and returns
 * false instead of throwing.
 */
using System.Text;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CardFiles.FormsAndTools;
using Torlafen.CommonComp;
using Torlafen.CardFiles.Services.Message;

namespace Torlafen.CardFiles
{
	public partial class VehicleNameCanv : UserControl, Torlafen.LangTools.ILocalizable, ICanvas
	{
        IMessageService messageService = new MessageService();

		public VehicleNameCanv()
		{
			InitializeComponent();

			// Must follow InitializeComponent, because it rewrites label texts on controls created
			// there.
			Localize();
		}

		/// <summary>
		/// With no localizer set, the labels keep the Polish texts set by the designer.
		/// </summary>
		public void Localize()
		{
			// zlokalizuj
			if (Torlafen.LangTools.LC.Localizer != null)
			{
				LabelUniqName.Text = Torlafen.LangTools.LC.Localizer["CardFiles.LabelUniqName"];
				LabelNrEw.Text = Torlafen.LangTools.LC.Localizer["CardFiles.LabelNrEw"];
				LabelUnit.Text = Torlafen.LangTools.LC.Localizer["Common.LabJednOrg"];

				CheckCfgDev.Text = Torlafen.LangTools.LC.Localizer["CardFiles.CheckCfgDev"];
			}
		}

        public void Init()
        {
            ComboBoxUnit.RefreshTree();
        }

		/// <summary>
		/// The checkbox's visibility is the only store for this flag.
		/// </summary>
		public bool IsDeviceEnabled
		{
			get
			{
				return CheckCfgDev.Visible;
			}
			set
			{
				CheckCfgDev.Visible = value;
			}
		}
		public bool HaveToConfigureDevice
		{
			get
			{
				return CheckCfgDev.Checked;
			}
		}

        public int SelectedOrgUnitId
        {
            get
            {
                return ComboBoxUnit.SelectedUnitId;
            }
            set
            {
                ComboBoxUnit.SelectedUnitId = value;
            }
        }
        public void RefreshOrgUnitCollection()
        {
            ComboBoxUnit.RefreshTree();
        }

		/// <summary>
		/// Weryfikuje poprawność wprowadzonych danych
		/// </summary>
		public bool VerifyVehicleIdentity()
		{
            // kontrola unikalnej nazwy
            if (UniqueName.IsEmpty)
            {
                // The name is checked first, so when both fields are empty only this warning
                // appears.
                messageService.GenerateWarning(Torlafen.LangTools.LC.Localizer["Messages.msgErrVehName"]);
                return false;
            }

            // kontrola nrew
            if (GlobalId.IsEmpty)
            {
                messageService.GenerateWarning(Torlafen.LangTools.LC.Localizer["Messages.msgErrNrEw"]);
                return false;
            }

            return true;
		}

		public string GetVehicleUniqueName()
		{
			return UniqueName.GetString();
		}
		public string GetVehicleGlobalId()
		{

			return GlobalId.GetString();
		}
		/// <summary>
		/// The designer sets SelectedUnitId to -1, so any negative value means no unit is picked.
		/// On that failure, orgUnitId keeps the value the caller passed in.
		/// </summary>
		public bool GetVehicleOrgUnitId(ref int orgUnitId)
		{
            // kontrola jednostki właściciela
            if (SelectedOrgUnitId < 0)
            {
                messageService.GenerateWarning(Torlafen.LangTools.LC.Localizer["Messages.msgErrNullOwner"]);
                return false;
            }

			orgUnitId = SelectedOrgUnitId;
			return true;
		}

		private Token UniqueName
		{
			get
			{
				// A new Token is built from the current text on each read, so nothing is cached.
				return new Token(this.TextBoxName.Text);
			}
		}
        private Token GlobalId
		{
			get
			{
				return new Token(this.TextBoxNrEw.Text);
			}
		}

		#region ICanvas Members

		string ICanvas.Name
		{
			get
			{
                // Both names are the same value.
                return base.Name;
			}
			set
			{
                base.Name = value;
			}
		}

		#endregion
	}
}

using System;
using System.Windows.Forms;
using Torlafen.Analisys;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Formatka z notatką do tankowania.
    /// </summary>
    public partial class FormFuelNote : Form, ILocalizable
    {
        #region pola
        /// <summary>
        /// Id informacji o zużyciu.
        /// </summary>
        private int? IdFuelChange;
        /// <summary>
        /// Id informacji o wydatku.
        /// </summary>
        private int? IdExpense;

        /// <summary>
        /// Holds the note passed to the constructor until OK is clicked, then the edited text.
        /// </summary>
        private string mNote = "";
        #endregion
        #region konstruktor
        
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="note">Notka - opis zużycia.</param>
        /// <param name="idFuelChange">Id informacji o zużyciu.</param>
        /// <param name="idExpense">Id informacji o wydatku.</param>
        public FormFuelNote(string note, int? idFuelChange, int? idExpense)
        {
            InitializeComponent();
            Localize();
            mNote = note;
            IdFuelChange = idFuelChange;
            IdExpense = idExpense;

            RichTBoxDesc.Text = this.mNote;
        }
        #endregion
        #region lokalizacja
        /// <summary>
        /// Lokalizacja
        /// </summary>
        public void Localize()
        {
            TorlafenLocalizer Localizer = LC.Localizer;
            if (Localizer == null) return;
        }
        #endregion
        
        /// <summary>
        /// Notka - opis zużycia.
        /// </summary>
        public string Note 
        { 
            get { return this.mNote; } 
        }

        private void OkCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // DialogResult.None keeps the dialog open.
            if (CheckData())
            {
                SaveNote();
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Sprawdza dodatkowe pola czy okay.
        /// </summary>
        private bool CheckData()
        {
            // Copies the edited text so that Note returns it after OK.
            this.mNote = this.RichTBoxDesc.Text;
            return true;
        }
        /// <summary>
        /// Zapisuje dodatkowe dane po zatankowaniu.
        /// </summary>
        /// <returns>true gdy się udało.</returns>
        private bool SaveNote()
        {
            // A fuel change id takes precedence over an expense id. With neither, nothing is saved
            // and false is returned.
            if (IdFuelChange.HasValue)
                return BaseFuelDesc.ModDescription(IdFuelChange.Value, this.mNote);
            if (IdExpense.HasValue)
                return BaseExpenses.ModExpense(IdExpense.Value, this.mNote);
            return false;
        }
    }
}

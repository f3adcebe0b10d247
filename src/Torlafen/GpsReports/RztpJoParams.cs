/*
 * Parameter panel for the RZTP_JO report. The user picks a date range in the base panel and checks
 * organizational units in a tree. Reading Parameters calls CheckData, which copies the UTC dates
 * and the checked unit IDs into one RztpJoParamsObj kept by the panel, or returns null when
 * nothing valid is chosen. Writing Parameters stores the object and checks its units back in the
 * tree through SetContent. RztpJoParamsObj is the plain holder passed between this panel and the
 * report views.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.CommonComp.TreeControls;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;


namespace Torlafen.GpsReports
{
    /// <summary>
    /// Класс панели параметров для отчета о движении транспортных средств
    /// </summary>
    public class RztpJoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;
        private BevelLine BevelLUnit;
        /// <summary>
        /// Tree whose checked groups become RztpJoParamsObj.OrgUnits in CheckData.
        /// </summary>
        private FilteredOrganizationUnitsTreeView TreeUnits;

        #region Variables
        /// <summary>
        /// Класс параметров для вызова запроса
        /// </summary>
        private RztpJoParamsObj mReportParams = new RztpJoParamsObj();
        #endregion

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public RztpJoParams()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Must follow InitializeComponent, because Localize writes to BevelLUnit, which is
            // created there.
            Localize();
        }

        #region Overrided methods
        /// <summary>
        /// Локализация элементов
        /// </summary>
        public void Localize()
        {
            // Панель параметров 
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
        }

        /// <summary>
        /// Инициализация элементов
        /// </summary>
        /// <returns></returns>
        public override bool InitContent()
        {
            // Создание панели параметров отчета
            TreeUnits.Initialize(FilteredOrganizationUnitsTreeView.InitializeOption.CheckBoxesAutoCheckOff);
            // Uses the same symbol that RztpJoForm passes to its base constructor.
            SetDefaultDates("RZTP_JO");

            // Always reports success.
            return true;
        }

        /// <summary>
        /// Проверка вводимых параметров
        /// </summary>
        /// <returns>Результат проверки вводимых параметров</returns>
        private bool CheckData()
        {
            // The Parameters setter can store null, because casting a null value gives null, so a
            // fresh holder is created here before it is filled.
            if (mReportParams == null)
            {
                mReportParams = new RztpJoParamsObj();
            }

            // Dates are stored in UTC; the table converts them back with ToLocalTime for its
            // header.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            // Overwrites any earlier selection on every read, so the same instance always reflects
            // the tree's current state.
            mReportParams.OrgUnits = TreeUnits.GetCheckedGroupsIDs().ToArray();

            // An empty selection is rejected.
            if ((mReportParams.OrgUnits == null) ||
                (mReportParams.OrgUnits.Length == 0))
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"], 
                                    LC.Localizer["Messages.Warning"], 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIconA.Warning);
                // False makes the Parameters getter return null, so a caller must handle null as
                // the user cancelling.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Установка значений в панель параметров
        /// </summary>
        /// <param name="par">Класс параметров</param>
       public override void SetContent(IReportParameters par)
        {
            if (par == null)
            {
                // Null leaves the dates and the tree as they are.
                return;
            }

            base.SetContent(par);
            // The cast throws InvalidCastException for any other parameter type.
            TreeUnits.CheckGroups(((RztpJoParamsObj) par).OrgUnits);
        }

        /// <summary>
        /// Свойства класса параметров
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Проверка на режим конструктора
                if (!DesignMode)
                {
                    // Если проверка на корректность вводимых данных прошла успешно
                    if (CheckData())
                    {
                        // Returns the panel's own instance, not a copy, so a later read changes
                        // the object an earlier caller holds.
                        return mReportParams;
                    }
                    return null;
                }
                // In design mode no validation runs, which keeps the warning box from appearing in
                // the designer.
                return null;
            }
            set 
            { 
                // Stored before SetContent runs, so a later CheckData fills this same object.
                mReportParams = (RztpJoParamsObj)value;
                SetContent(value);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BevelLUnit = new BevelLine();
            this.TreeUnits = new FilteredOrganizationUnitsTreeView();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.TreeUnits);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // 
            // TreeUnits
            // 
            this.TreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TreeUnits.Location = new System.Drawing.Point(3, 24);
            this.TreeUnits.Name = "TreeUnits";
            this.TreeUnits.Size = new System.Drawing.Size(339, 499);
            this.TreeUnits.TabIndex = 52;
            // 
            // RztpJoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RztpJoParams";
            this.Text = "RztpJoParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Класс параметров для запроса отчета о прохождении маршрута
    /// </summary>
    public class RztpJoParamsObj : IReportParameters
    {
        #region Variables
        /// <summary>
        /// Дата-время начала выборки
        /// </summary>
        private DateTime mDateStart;
        /// <summary>
        /// Дата-время конца выборки
        /// </summary>
        private DateTime mDateStop;
        /// <summary>
        /// Имя фильтра
        /// </summary>
        private String mRapName = null;

        /// <summary>
        /// Список организационных (или административных) подразделений
        /// </summary>
        private int[] mOrgUnits = null;

        /// <summary>
        /// Тип подсчета для вышестоящих организационный единиц
        /// </summary>
        private EOrgUnitCalculationType mCalculationType;
        #endregion

        #region Constructors
        /// <summary>
        /// Конструктор без параметров
        /// </summary>
        public RztpJoParamsObj()
        {
            // Both defaults use local time, while CheckData assigns UTC values.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mCalculationType = EOrgUnitCalculationType.Summary;
            // Null means that no unit has been chosen yet.
            mOrgUnits = null;
        }

        /// <summary>
        /// Конструктор копирования
        /// </summary>
        /// <param name="obj">Параметры, из которых будут скопированы данные</param>
        public RztpJoParamsObj(RztpJoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // The array is copied element by element, so changing the source array afterwards
            // leaves this copy unchanged; a null array stays null.
            if (obj.mOrgUnits != null)
            {
                mOrgUnits = new int[obj.mOrgUnits.Length];
                Array.Copy(obj.mOrgUnits, mOrgUnits, obj.mOrgUnits.Length);
            }
        }
        #endregion

        #region Properties
	    /// <summary>
	    /// Дата-время начала выборки
	    /// </summary>
	    public DateTime DateStart
	    {
		    get { return mDateStart; }
		    set { mDateStart = value; }
	    }

	    /// <summary>
	    /// Дата-время конца выборки
	    /// </summary>
	    public DateTime DateStop
	    {
		    get { return mDateStop; }
		    set { mDateStop = value; }
	    }

        /// <summary>
        /// Свойства параметра Имя фильтра
        /// </summary>
        public String RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }

        /// <summary>
        /// Сериализовать параметры в строку
        /// </summary>
        /// <returns>Строка, содержащая сериализованные параметры</returns>
        public String Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }
        /// <summary>
        /// Десериализовать параметры из строки
        /// </summary>
        /// <param name="xml">Строка, содержащая сериализованные данные параметров</param>
        public void Deserialize(String xml)
        {

        }

        /// <summary>
        /// Список организационных (или административных) подразделений
        /// </summary>
        public int[] OrgUnits
        {
            get { return mOrgUnits; }
            // Stores the given array reference as it is, unlike the copy constructor.
            set { mOrgUnits = value; }
        }

        /// <summary>
        /// Тип подсчета для вышестоящих организационный единиц
        /// </summary>
        public EOrgUnitCalculationType CalculationType
        {
            get { return mCalculationType; }
            // The default constructor sets this to Summary.
            set { mCalculationType = value; }
        }

        #endregion
    }
}

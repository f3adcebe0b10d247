/*
 * Wizard page that decides which device input a sensor reads from. The user either selects a row
 * in a searchable, sortable table of known inputs or ticks a checkbox and types an address into a
 * connection-info control. Inputs and Device must be set before Initialize is called. Initialize
 * builds one row per input, highlights in gold those whose id an existing sensor of the device
 * already uses, shows the rows and creates the connection-info control. Selecting a row copies
 * that row's address into the control. Check stores the chosen address in ConnectionInfo and
 * returns false when no valid choice was made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using JetBrains.Annotations;
using XPTable.Events;
using XPTable.Models;

namespace Torlafen.Devices.DevicesForms
{
    /// <summary>
    /// The page talks to the device-specific address editor only through this interface, so either
    /// concrete control can be hosted.
    /// </summary>
    internal interface ISensorConnectionInfoControl
    {
        bool Enabled { [UsedImplicitly] get; set; }

        [UsedImplicitly]
        SensorConnectionInfo GetConnectionInfo();

        void ResetContent();
        void SetConnectionInfo(SensorConnectionInfo connectionInfo);
    }

    internal class DeviceInputPageContent : UserControl, IWizardPageContent, ILocalizable
    {
        /// <summary>
        /// Full, unfiltered row set built once per Initialize. Filtering shows subsets of these
        /// same Row objects instead of rebuilding them.
        /// </summary>
        private readonly List<Row> InputRows = new List<Row>();
        private SortOrder LastSortedColumnOrder;
        /// <summary>
        /// -1 means no column has been sorted yet. DeviceInputsOnEndSort sets it, and DisplayInputs
        /// reapplies that sort.
        /// </summary>
        private int LastSortedColumnIndex = -1;
        private ISensorConnectionInfoControl ConnectionInfoControl;

        public DeviceInputPageContent()
        {
            InitializeComponent();
            Localize();
        }


        public IEnumerable<SensorInputInfo> Inputs { get; set; }

        [UsedImplicitly]
        public BaseDevices Device { get; set; }

        /// <summary>
        /// Set only by Check. It becomes null after a failed manual entry, but keeps its previous
        /// value when the table path fails for lack of a selection.
        /// </summary>
        [UsedImplicitly]
        public SensorConnectionInfo ConnectionInfo { get; private set; }

        public void Initialize()
        {
            // Rows must exist before they are displayed. The control is created afterwards, and
            // the selection handlers need it.
            PrepareInputsTableRows();
            DisplayInputs(InputRows.ToArray());

            CreateConnectionInfoControl();
        }

        private void CreateConnectionInfoControl()
        {
            Control connectionConrol;
            // When GlobalTypeID equals 14 the Teltonika editor is used; any other value gets the
            // ITek20 editor.
            if (Device.GlobalTypeID == 14)
            {
                connectionConrol = new TeltonikaSensorConnectionInfoControl();
            }
            else
            {
                connectionConrol = new ITek20SensorConnectionInfoControl();
            }

            ConnectionInfoPanel.Controls.Add(connectionConrol);
            // This cast requires the created control to implement ISensorConnectionInfoControl.
            ConnectionInfoControl = (ISensorConnectionInfoControl) connectionConrol;
            // Starts disabled because the table is the default source; OtherIdCheckBox switches
            // the editor on.
            ConnectionInfoControl.Enabled = false;
        }

        public bool Check()
        {
            if (OtherIdCheckBox.Checked)
            {
                // A null result here means the editor has already shown its own warning.
                ConnectionInfo = ConnectionInfoControl.GetConnectionInfo();
                if (ConnectionInfo == null)
                    return false;
            }
            else
            {
                SensorInputInfo selectedSensorInput = GetSelectedRowTag();
                if (selectedSensorInput == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"],
                                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                ConnectionInfo = selectedSensorInput.ConnectionInfo;
            }
            return true;
        }

        private SensorInputInfo GetSelectedRowTag()
        {
            // Returns the tag of the first selected row that holds a SensorInputInfo, or null when
            // nothing is selected.
            return TableRows.Selections.SelectedItems.Select(row => row.Tag).OfType<SensorInputInfo>().FirstOrDefault();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            NameColumn.Text = LC.Localizer["Devices.InputNameColumn"];
            NumberColumn.Text = LC.Localizer["Devices.InputNumberColumn"];
            UnitColumn.Text = LC.Localizer["Devices.InputUnitColumn"];
            DescriptionColumn.Text = LC.Localizer["Devices.InputDescriptionColumn"];
            SupportDevicesColumn.Text = LC.Localizer["Devices.SuportDevicesColumn"];

            OtherIdCheckBox.Text = LC.Localizer["Devices.OtherDeviceSensorId"];
        }

        private void PrepareInputsTableRows()
        {
            InputRows.Clear();
            foreach (SensorInputInfo input in Inputs)
            {
                // Gold marking compares each sensor's DevInIndex with the input id. For example, a
                // sensor with DevInIndex 5 highlights the input with Id 5.
                bool exists = Device.SensorsList.Exists(x => x.DevInIndex == input.Id);
                AddParameterInfoRow(input, exists);
            }
        }

        private void AddParameterInfoRow(SensorInputInfo input, bool exists)
        {
            Row SensorRow = CreateRow(input.Id, input.Name, input.Unit, input.Description, input.DevSupport, exists);
            SensorRow.Tag = input;
            InputRows.Add(SensorRow);
        }

        private Row CreateRow(int id, string name, string unit, string description, string devSupport, bool exists)
        {
            Row row = new Row();
            // The cell order must match the column order in TableColumns: number, name, unit,
            // description, supported devices.
            row.Cells.AddRange(new[]
            {
                new Cell(id),
                new Cell(name, name),
                new Cell(unit, unit),
                new Cell(description, description),
                new Cell(devSupport, devSupport)
            });

            if (exists)
            {
                row.RowStyle = new XPTable.Models.RowStyle {BackColor = Color.Gold};
            }

            return row;
        }

        #region Filtering

        private void SearchTextBoxOnFilterTextChanged(object sender, EventArgs e)
        {
            // A search of only spaces counts as empty and shows every row.
            if (SearchTextBox.SearchText.Trim().Length == 0)
            {
                ShowAllInputs();
            }
            else
            {
                FilterInputs(SearchTextBox.SearchText);
            }
        }

        private void ShowAllInputs()
        {
            DisplayInputs(InputRows.ToArray());
        }

        private void DisplayInputs(Row[] rows)
        {
            DeviceInputs.BeginUpdate();
            TableRows.Rows.Clear();
            // Rows are added in InputRows order, so the remembered sort is applied again to keep
            // the user's chosen order after filtering.
            TableRows.Rows.AddRange(rows);
            if (LastSortedColumnIndex != -1)
            {
                DeviceInputs.Sort(LastSortedColumnIndex, LastSortedColumnOrder);
            }
            DeviceInputs.EndUpdate();
        }

        private void FilterInputs(string searchText)
        {
            DisplayInputs(InputRows.Where(row => FulfillFilter(searchText, (SensorInputInfo) row.Tag)).ToArray());
        }

        private bool FulfillFilter(string searchText, SensorInputInfo input)
        {
            // The id must match exactly, while text fields match as substrings. For example, "12"
            // finds id 12 but not id 120, yet it finds any name containing "12". The unit is not
            // searched.
            searchText = searchText.ToLowerInvariant();

            if (input.Id.ToString().Equals(searchText))
            {
                return true;
            }

            if (input.Name.ToLowerInvariant().Contains(searchText))
            {
                return true;
            }

            if (input.Description.ToLowerInvariant().Contains(searchText))
            {
                return true;
            }

            if (input.DevSupport.ToLowerInvariant().Contains(searchText))
            {
                return true;
            }

            return false;
        }

        private void DeviceInputsOnEndSort(object sender, ColumnEventArgs e)
        {
            // Remembered so that later filtering through DisplayInputs keeps this column and
            // direction.
            LastSortedColumnIndex = e.Index;
            LastSortedColumnOrder = e.Column.SortOrder;
        }

        #endregion

        #region Connection info

        private void OtherIdCheckBoxOnCheckedChanged(object sender, EventArgs e)
        {
            // The table and the editor are never enabled together. Unchecking refills the editor
            // from the selected row, which replaces any values the user typed.
            ConnectionInfoControl.Enabled = OtherIdCheckBox.Checked;
            DeviceInputs.Enabled = !OtherIdCheckBox.Checked;
            // pokaż adres pomiaru wybranego sensora w tab ustawienia wejść
            ShowSelectedConnectionInfo();
        }

        private void TableRows_SelectionChanged(object sender, SelectionEventArgs e)
        {
            ShowSelectedConnectionInfo();
        }

        private void ShowSelectedConnectionInfo()
        {
            SensorInputInfo selectedSensorInput = GetSelectedRowTag();
            if (selectedSensorInput == null)
            {
                // With no selection the editor shows an empty id and the default bit start and
                // length.
                ConnectionInfoControl.ResetContent();
            }
            else
            {
                ConnectionInfoControl.SetConnectionInfo(selectedSensorInput.ConnectionInfo);
            }
        }

        #endregion

        #region Generated

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.DeviceInputs = new XPTable.Models.Table();
            this.TableColumns = new XPTable.Models.ColumnModel();
            this.NumberColumn = new XPTable.Models.NumberColumn();
            this.NameColumn = new XPTable.Models.TextColumn();
            this.UnitColumn = new XPTable.Models.TextColumn();
            this.DescriptionColumn = new XPTable.Models.TextColumn();
            this.SupportDevicesColumn = new XPTable.Models.TextColumn();
            this.TableRows = new XPTable.Models.TableModel();
            this.SearchTextBox = new Torlafen.CommonComp.SearchControl();
            this.OtherIdCheckBox = new System.Windows.Forms.CheckBox();
            this.ConnectionInfoPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.DeviceInputs)).BeginInit();
            this.SuspendLayout();
            // DeviceInputs
            this.DeviceInputs.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.DeviceInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DeviceInputs.ColumnModel = this.TableColumns;
            this.DeviceInputs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DeviceInputs.FullRowSelect = true;
            this.DeviceInputs.GridLines = GridLines.Both;
            this.DeviceInputs.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.DeviceInputs.Location = new System.Drawing.Point(33, 62);
            this.DeviceInputs.Name = "DeviceInputs";
            this.DeviceInputs.NoItemsText = "";
            this.DeviceInputs.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.DeviceInputs.Size = new System.Drawing.Size(706, 253);
            this.DeviceInputs.TabIndex = 0;
            this.DeviceInputs.TableModel = this.TableRows;
            this.DeviceInputs.EndSort += new XPTable.Events.ColumnEventHandler(this.DeviceInputsOnEndSort);
            // TableColumns
            this.TableColumns.Columns.AddRange(new XPTable.Models.Column[] {
            this.NumberColumn,
            this.NameColumn,
            this.UnitColumn,
            this.DescriptionColumn,
            this.SupportDevicesColumn});
            this.TableColumns.HeaderHeight = 36;
            this.NumberColumn.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.NumberColumn.IsHidden = false;
            this.NumberColumn.Text = "InputNumber";
            this.NumberColumn.Width = 50;
            this.NameColumn.IsHidden = false;
            this.NameColumn.Text = "InputName";
            this.NameColumn.Width = 170;
            this.UnitColumn.IsHidden = false;
            this.UnitColumn.Text = "Unit";
            this.UnitColumn.Width = 60;
            this.DescriptionColumn.IsHidden = false;
            this.DescriptionColumn.Text = "Description";
            this.DescriptionColumn.Width = 250;
            this.SupportDevicesColumn.IsHidden = false;
            this.SupportDevicesColumn.Text = "SupportDevices";
            this.SupportDevicesColumn.Width = 260;
            // TableRows
            this.TableRows.RowHeight = 48;
            this.TableRows.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TableRows_SelectionChanged);
            // SearchTextBox
            this.SearchTextBox.Location = new System.Drawing.Point(35, 25);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(256, 31);
            this.SearchTextBox.TabIndex = 1;
            this.SearchTextBox.WatermarkSearchText = "Szukaj ...";
            this.SearchTextBox.FilterTextChanged += new System.EventHandler<System.EventArgs>(this.SearchTextBoxOnFilterTextChanged);
            // OtherIdCheckBox
            this.OtherIdCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OtherIdCheckBox.AutoSize = true;
            this.OtherIdCheckBox.Location = new System.Drawing.Point(33, 335);
            this.OtherIdCheckBox.Name = "OtherIdCheckBox";
            this.OtherIdCheckBox.Size = new System.Drawing.Size(110, 17);
            this.OtherIdCheckBox.TabIndex = 2;
            this.OtherIdCheckBox.Text = "OtherIdCheckBox";
            this.OtherIdCheckBox.UseVisualStyleBackColor = true;
            this.OtherIdCheckBox.CheckedChanged += new System.EventHandler(this.OtherIdCheckBoxOnCheckedChanged);
            // ConnectionInfoPanel
            this.ConnectionInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectionInfoPanel.Location = new System.Drawing.Point(337, 321);
            this.ConnectionInfoPanel.Name = "ConnectionInfoPanel";
            this.ConnectionInfoPanel.Size = new System.Drawing.Size(402, 48);
            this.ConnectionInfoPanel.TabIndex = 3;
            // DeviceInputPageContent
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConnectionInfoPanel);
            this.Controls.Add(this.OtherIdCheckBox);
            this.Controls.Add(this.SearchTextBox);
            this.Controls.Add(this.DeviceInputs);
            this.Name = "DeviceInputPageContent";
            this.Padding = new System.Windows.Forms.Padding(30);
            this.Size = new System.Drawing.Size(772, 383);
            ((System.ComponentModel.ISupportInitialize)(this.DeviceInputs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Table DeviceInputs;
        private TextColumn NameColumn;
        private NumberColumn NumberColumn;
        private TextColumn UnitColumn;
        private TextColumn DescriptionColumn;
        private TextColumn SupportDevicesColumn;
        private ColumnModel TableColumns;
        private TableModel TableRows;
        private SearchControl SearchTextBox;
        private CheckBox OtherIdCheckBox;
        private Panel ConnectionInfoPanel;
        #endregion

        #endregion
    }
}

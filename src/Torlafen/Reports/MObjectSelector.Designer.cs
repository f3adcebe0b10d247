namespace Torlafen.Reports
{
  partial class MObjectSelector
  {
    /// <summary> 
    /// Wymagana zmienna projektanta.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Wyczyść wszystkie używane zasoby.
    /// </summary>
    /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Kod generowany przez Projektanta składników

    /// <summary> 
    /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
    /// zawartość tej metody z edytorem kodu.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.BFind = new DevComponents.DotNetBar.ButtonX();
      this.ObjectList = new Torlafen.CommonComp.MObjectList();
      this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
      this.BevelLCar = new Torlafen.Kernel.BevelLine();
      ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
      this.SuspendLayout();
      // 
      // TBFind
      // 
      this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.TBFind.Border.Class = "TextBoxBorder";
      this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TBFind.Location = new System.Drawing.Point(32, 24);
      this.TBFind.Name = "TBFind";
      this.TBFind.Size = new System.Drawing.Size(283, 20);
      this.TBFind.TabIndex = 63;
      this.TBFind.Visible = false;
      this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
      this.TBFind.WatermarkText = "Szukaj pojazdu";
      this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
      // 
      // BFind
      // 
      this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
      this.BFind.AutoCheckOnClick = true;
      this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.BFind.FocusCuesEnabled = false;
      this.BFind.Location = new System.Drawing.Point(0, 24);
      this.BFind.Name = "BFind";
      this.BFind.Size = new System.Drawing.Size(22, 22);
      this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.BFind.TabIndex = 62;
      this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
      this.BFind.Click += new System.EventHandler(this.BFind_Click);
      // 
      // ObjectList
      // 
      this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
      this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.ObjectList.EnableWordWrap = true;
      this.ObjectList.FullRowSelect = true;
      this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.ObjectList.Location = new System.Drawing.Point(0, 53);
      this.ObjectList.Name = "ObjectList";
      this.ObjectList.NoItemsText = "";
      this.ObjectList.OnlyEPP = false;
      this.ObjectList.RedCarsList = null;
      this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.None;
      this.ObjectList.SelectedVehicle = -1;
      this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
      this.ObjectList.ShowArchived = false;
      this.ObjectList.ShowCarerMO = true;
      this.ObjectList.Size = new System.Drawing.Size(318, 287);
      this.ObjectList.TabIndex = 50;
      this.ObjectList.Text = "mObjectList1";
      this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
      this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
      this.ObjectList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnVehicleChanged);
      this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
      // 
      // CBTreeUnits
      // 
      this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
      this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
      this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.CBTreeUnits.ButtonDropDown.Visible = true;
      this.CBTreeUnits.ImageIndex = 0;
      this.CBTreeUnits.LicenseKey = "YOUR-LICENSE-KEY";
      this.CBTreeUnits.Location = new System.Drawing.Point(27, 24);
      this.CBTreeUnits.Name = "CBTreeUnits";
      this.CBTreeUnits.SelectedUnit = null;
      this.CBTreeUnits.SelectedUnitId = -1;
      this.CBTreeUnits.Size = new System.Drawing.Size(292, 23);
      this.CBTreeUnits.TabIndex = 49;
      this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
      // 
      // BevelLCar
      // 
      this.BevelLCar.Angle = 90;
      this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
      this.BevelLCar.Dock = System.Windows.Forms.DockStyle.Top;
      this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelLCar.Location = new System.Drawing.Point(0, 0);
      this.BevelLCar.Name = "BevelLCar";
      this.BevelLCar.Size = new System.Drawing.Size(319, 18);
      this.BevelLCar.TabIndex = 48;
      this.BevelLCar.Text = "Pojazd";
      // 
      // MObjectSelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.TBFind);
      this.Controls.Add(this.BFind);
      this.Controls.Add(this.ObjectList);
      this.Controls.Add(this.CBTreeUnits);
      this.Controls.Add(this.BevelLCar);
      this.Name = "MObjectSelector";
      this.Size = new System.Drawing.Size(319, 341);
      ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private Torlafen.CommonComp.MObjectList ObjectList;
    private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
    private Torlafen.Kernel.BevelLine BevelLCar;
    private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
    private DevComponents.DotNetBar.ButtonX BFind;

  }
}

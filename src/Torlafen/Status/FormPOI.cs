/*
 * Shows a dialog listing nearby points of interest for the category picked with eight radio
 * buttons. Checking a button runs CheckedChanged, which builds a list of POI entries: vehicle
 * names from the measure-object cache for category 1, and fixed addresses for the other
 * categories. Each entry gets a random distance from GetRand. FillPOIList then sorts the list and
 * rebuilds the table. The button Tag is the switch case, the POI ImgIdx and the index into
 * mImgList, so all three must stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using XPTable.Models;

namespace Torlafen.Status
{
	/// <summary>
	/// Summary description for FormPOI.
	/// </summary>
	public class FormPOI : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList mImgList;
		private System.ComponentModel.IContainer components;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private System.Windows.Forms.RadioButton RB2;
		private System.Windows.Forms.RadioButton RB6;
		private System.Windows.Forms.RadioButton RB7;
		private System.Windows.Forms.RadioButton RB8;
		private System.Windows.Forms.RadioButton RB3;
		private System.Windows.Forms.RadioButton RB4;
		private System.Windows.Forms.RadioButton RB1;
		private System.Windows.Forms.RadioButton RB5;
		private XPTable.Models.Table TabXP;
		private XPTable.Models.ColumnModel columnModel1;
		private XPTable.Models.TableModel tableModel1;
		private XPTable.Models.TextColumn textColumn1;
		private XPTable.Models.TextColumn textColumn2;
		private XPTable.Models.TextColumn textColumn3;
		private XPTable.Models.ImageColumn imageColumn1;
		private Torlafen.Kernel.BevelLine BLineDevInter;
		private Torlafen.Kernel.BevelLine BLineTab;
		/// <summary>
		/// GetRand draws from this one instance, so every fill of the table gets new distances,
		/// even when the same category is chosen again.
		/// </summary>
		private Random mRandom = new Random();

		public FormPOI()
		{
		  InitializeComponent();

      // The table shows this text while it has no rows, for example after a category whose list
      // comes out empty.
      TabXP.NoItemsText = LangTools.LC.Localizer["Common.NoItemsText"];
			TabXP.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      // Car is added twice so that image index equals the category tag 1..8; index 0 is never used
      // by the switch below.
      mImgList = new ImageList();
      mImgList.ColorDepth = ColorDepth.Depth32Bit;
      mImgList.ImageSize = new Size(32, 32);
      mImgList.TransparentColor = Color.Transparent;
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.Car);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.Car);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.Serwis16);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.FuelBlue16);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.Cash16);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.BlackPoint16);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.Restaurant16);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.SpeedCamera16);
      mImgList.Images.Add(global::Torlafen.ResData.Properties.Resources.TrafficLights16);

      // Tags must be set before RB1 is checked, because checking raises CheckedChanged, which
      // unboxes Tag as int and would throw on the designer's empty-string Tag. Tags also select
      // the switch case and image index.
      RB1.Tag = 1; RB2.Tag = 2; RB3.Tag = 3; RB4.Tag = 4; RB5.Tag = 5; RB6.Tag = 6; RB7.Tag = 7; RB8.Tag = 8;
      RB1.Checked = true;
		}

    private void CheckedChanged(Object sender, EventArgs e)
    {
      RadioButton RB = sender as RadioButton;

      // CheckedChanged fires for the button being unchecked as well as the one being checked; only
      // the checked one fills the table.
      if (RB == null) return;
      bool chk = RB.Checked;

      if (chk == false) return;

      // The header is updated before the list is built, and Refresh repaints it at once rather
      // than waiting for the next paint cycle.
      BLineTab.Text = string.Format("Najbliższe punkty z kategorii \"{0}\"", RB.Text);
      BLineTab.Refresh();

      // A tag outside 1..8 matches no case, so an empty list reaches FillPOIList and the table is
      // cleared.
      int nr = (int)RB.Tag;

      List<POI> L = new List<POI>();

      switch (nr)
		{
        case   1: // Samochody podglądane przez GPS
					// The as cast yields null if the cache manager returns no cache or another
					// type. The method then returns before FillPOIList, so the table keeps the
					// previous category's rows under the new header.
					MeasureObjectsCache meos = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject, FentaTo.CacheRefreshType.Normal) as MeasureObjectsCache;
					if (meos == null) return;
          int n = 0;
				foreach (MeasureObjectObj meo in meos.Items)
				{
			    // Each vehicle's text is its Name followed by its RefName in parentheses. For
			    // example, Name "A" and RefName "B" give "A (B)".
			    L.Add(new POI(nr, GetRand(), RB.Text, string.Format("{0} ({1})", meo.Name, meo.RefName)));
          // The test runs after the add, so at most 11 vehicles are listed: the 11th add makes n
          // 11 and ends the loop.
          if (++n > 10) break;
				}
				break;
        case   2:
				  L.Add( new POI(nr, GetRand(), RB.Text, "Auto-holowanie, Radom ul. Warszawska 123"));
				  L.Add( new POI(nr, GetRand(), RB.Text, "Dekar - naprawa samochodów osobowych, Radom, ul.Sucha 23"));
				  L.Add( new POI(nr, GetRand(), RB.Text, "Serwis - Toyota, Radom ul. Kielecka 42"));
				break;
        case   3:
				  L.Add( new POI(nr, GetRand(), RB.Text, "SOLRINIA ul. Kielecka 234"));
				  L.Add( new POI(nr, GetRand(), RB.Text, "BP, Radom ul. Długa 100"));
				break;
        case   4:
				  L.Add( new POI(nr, GetRand(), RB.Text, "Eurobank, Centrum handlowe M1"));
				  L.Add( new POI(nr, GetRand(), RB.Text, "Euronet, Pasaż M1"));
				  L.Add( new POI(nr, GetRand(), RB.Text, "PKO SA, Bankomat, ul. Wodna 1"));
				break;
        case   5:
				  L.Add( new POI(nr, GetRand(), RB.Text, "Falęcice 121"));
				break;
        case   6:
				  L.Add( new POI(nr, GetRand(), RB.Text, "Restauracja Baba Jaga, ul. Siekierki 14B"));
				  L.Add( new POI(nr, GetRand(), RB.Text, "Pizzeria La Favorita, Radom, ul. Struga 10"));
				break;
        case   7:
					L.Add(new POI(nr, GetRand(), RB.Text, "Milejowice"));
					L.Add(new POI(nr, GetRand(), RB.Text, "Ślązka Ruda"));
					L.Add(new POI(nr, GetRand(), RB.Text, "Rusinów"));
					L.Add(new POI(nr, GetRand(), RB.Text, "E7 Białobrzegi"));
				break;
        case   8:
					L.Add(new POI(nr, GetRand(), RB.Text, "Skrzyżowanie ul. Wernera i Malczewskiego"));
					L.Add(new POI(nr, GetRand(), RB.Text, "Plac Trzech krzyży"));
					L.Add(new POI(nr, GetRand(), RB.Text, "Rondo Zwycięstwa"));
				break;
			}

      FillPOIList(L);
    }

    /// <summary>
    /// Sample distance in km within [0, 25): Next(0, 25) gives 0..24 and NextDouble adds [0, 1).
    /// </summary>
    private double GetRand()
    {
      return mRandom.Next(0, 25) + mRandom.NextDouble();
    }

    /// <summary>
    /// Clears the previous category's rows, then sorts the given list in place, so the caller's
    /// list order changes.
    /// </summary>
    private void FillPOIList(List<POI> lst)
    {
      // Clearing first keeps rows from the previous category out of the new list.
      tableModel1.Clear();
      lst.Sort(CompareByDistance);

      foreach (POI a in lst)
      {
        Row r = new XPTable.Models.Row();
        // ImgIdx must be a valid index into mImgList (0..8); the default of -1 would fail here.
        r.Cells.AddRange(new Cell[] {  new Cell("", mImgList.Images[a.ImgIdx]),
                                    new Cell(a.Category),
                                    new Cell(a.Name),
                                    new Cell(string.Format("{0} km", a.Distance.ToString("F2"))),
                                  });
        // The POI is kept on the row so a selected row can be mapped back to its point.
        r.Tag = a;
        // Rows are read-only, so the user can select rows but not edit their cells.
        r.Editable = false;
        tableModel1.Rows.Add(r);
      }
    }

    /// <summary>
    /// Ascending by distance, so the nearest point is listed first; points with equal distances
    /// have no fixed order.
    /// </summary>
    private static int CompareByDistance(POI a, POI b)
    {
      // Returns a negative value when a is nearer. For distances 3.2 and 12.9, the 3.2 entry comes
      // first.
      return (a.Distance.CompareTo(b.Distance));
    }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is false only the base class cleans up, so the managed container is
			// left alone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates every control and sets each radio button's Tag to an empty string. It also wires
		/// all eight buttons to CheckedChanged. The constructor then replaces those tags with
		/// integers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPOI));
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.RB2 = new System.Windows.Forms.RadioButton();
			this.RB6 = new System.Windows.Forms.RadioButton();
			this.RB7 = new System.Windows.Forms.RadioButton();
			this.RB8 = new System.Windows.Forms.RadioButton();
			this.RB3 = new System.Windows.Forms.RadioButton();
			this.RB4 = new System.Windows.Forms.RadioButton();
			this.RB1 = new System.Windows.Forms.RadioButton();
			this.RB5 = new System.Windows.Forms.RadioButton();
			this.TabXP = new XPTable.Models.Table();
			this.columnModel1 = new XPTable.Models.ColumnModel();
			this.imageColumn1 = new XPTable.Models.ImageColumn();
			this.textColumn1 = new XPTable.Models.TextColumn();
			this.textColumn2 = new XPTable.Models.TextColumn();
			this.textColumn3 = new XPTable.Models.TextColumn();
			this.tableModel1 = new XPTable.Models.TableModel();
			this.BLineDevInter = new Torlafen.Kernel.BevelLine();
			this.BLineTab = new Torlafen.Kernel.BevelLine();
			((System.ComponentModel.ISupportInitialize)(this.TabXP)).BeginInit();
			this.SuspendLayout();
			// 
			// RB2
			// 
			this.RB2.Image = global::Torlafen.Status.Properties.Resources.Klucz161;
			this.RB2.Location = new System.Drawing.Point(30, 51);
			this.RB2.Name = "RB2";
			this.RB2.Size = new System.Drawing.Size(96, 29);
			this.RB2.TabIndex = 4;
			this.RB2.TabStop = true;
			this.RB2.Tag = "";
			this.RB2.Text = "Autoserwis";
			this.RB2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB2.UseVisualStyleBackColor = true;
			this.RB2.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB6
			// 
			this.RB6.Image = global::Torlafen.Status.Properties.Resources.Restauracja16;
			this.RB6.Location = new System.Drawing.Point(334, 51);
			this.RB6.Name = "RB6";
			this.RB6.Size = new System.Drawing.Size(102, 29);
			this.RB6.TabIndex = 4;
			this.RB6.TabStop = true;
			this.RB6.Tag = "";
			this.RB6.Text = "Restauracja";
			this.RB6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB6.UseVisualStyleBackColor = true;
			this.RB6.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB7
			// 
			this.RB7.Image = global::Torlafen.Status.Properties.Resources.Fotoradar16;
			this.RB7.Location = new System.Drawing.Point(489, 28);
			this.RB7.Name = "RB7";
			this.RB7.Size = new System.Drawing.Size(112, 27);
			this.RB7.TabIndex = 4;
			this.RB7.TabStop = true;
			this.RB7.Tag = "";
			this.RB7.Text = "Fotoradar";
			this.RB7.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB7.UseVisualStyleBackColor = true;
			this.RB7.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB8
			// 
			this.RB8.Image = global::Torlafen.Status.Properties.Resources.TrafficLights16;
			this.RB8.Location = new System.Drawing.Point(489, 51);
			this.RB8.Name = "RB8";
			this.RB8.Size = new System.Drawing.Size(145, 29);
			this.RB8.TabIndex = 4;
			this.RB8.TabStop = true;
			this.RB8.Tag = "";
			this.RB8.Text = "Sygnalizacja świetlna";
			this.RB8.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB8.UseVisualStyleBackColor = true;
			this.RB8.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB3
			// 
			this.RB3.Image = global::Torlafen.Status.Properties.Resources.FuelBlue16;
			this.RB3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RB3.Location = new System.Drawing.Point(158, 28);
			this.RB3.Name = "RB3";
			this.RB3.Size = new System.Drawing.Size(153, 27);
			this.RB3.TabIndex = 4;
			this.RB3.TabStop = true;
			this.RB3.Tag = "";
			this.RB3.Text = "Stacja benzynowa";
			this.RB3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB3.UseVisualStyleBackColor = true;
			this.RB3.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB4
			// 
			this.RB4.Image = global::Torlafen.Status.Properties.Resources.Bankomat16;
			this.RB4.Location = new System.Drawing.Point(158, 51);
			this.RB4.Name = "RB4";
			this.RB4.Size = new System.Drawing.Size(93, 29);
			this.RB4.TabIndex = 4;
			this.RB4.TabStop = true;
			this.RB4.Tag = "";
			this.RB4.Text = "Bankomat";
			this.RB4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB4.UseVisualStyleBackColor = true;
			this.RB4.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB1
			// 
			this.RB1.Image = global::Torlafen.Status.Properties.Resources.Car16;
			this.RB1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.RB1.Location = new System.Drawing.Point(30, 28);
			this.RB1.Name = "RB1";
			this.RB1.Size = new System.Drawing.Size(106, 27);
			this.RB1.TabIndex = 4;
			this.RB1.TabStop = true;
			this.RB1.Tag = "";
			this.RB1.Text = "Moje pojazdy";
			this.RB1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB1.UseVisualStyleBackColor = true;
			this.RB1.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// RB5
			// 
			this.RB5.Image = ((System.Drawing.Image)(resources.GetObject("RB5.Image")));
			this.RB5.Location = new System.Drawing.Point(334, 28);
			this.RB5.Name = "RB5";
			this.RB5.Size = new System.Drawing.Size(117, 27);
			this.RB5.TabIndex = 4;
			this.RB5.TabStop = true;
			this.RB5.Tag = "";
			this.RB5.Text = "Czarne punkty";
			this.RB5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.RB5.UseVisualStyleBackColor = true;
			this.RB5.CheckedChanged += new System.EventHandler(this.CheckedChanged);
			// 
			// TabXP
			// 
			this.TabXP.AlternatingRowColor = System.Drawing.Color.Empty;
			this.TabXP.ColumnModel = this.columnModel1;
			this.TabXP.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.TabXP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TabXP.FullRowSelect = true;
			this.TabXP.GridLines = XPTable.Models.GridLines.Both;
			this.TabXP.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TabXP.Location = new System.Drawing.Point(0, 129);
			this.TabXP.MinimumSize = new System.Drawing.Size(100, 100);
			this.TabXP.Name = "TabXP";
			this.TabXP.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.TabXP.Size = new System.Drawing.Size(629, 247);
			this.TabXP.TabIndex = 181;
			this.TabXP.TableModel = this.tableModel1;
			this.TabXP.Text = "table1";
			// 
			// columnModel1
			// 
			this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.imageColumn1,
            this.textColumn1,
            this.textColumn2,
            this.textColumn3});
			this.columnModel1.HeaderHeight = 36;
			// 
			// imageColumn1
			// 
			this.imageColumn1.Text = "";
			this.imageColumn1.Width = 25;
			// 
			// textColumn1
			// 
			this.textColumn1.Text = "Kategoria";
			this.textColumn1.Width = 150;
			// 
			// textColumn2
			// 
			this.textColumn2.Text = "Adres";
			this.textColumn2.Width = 200;
			// 
			// textColumn3
			// 
			this.textColumn3.Text = "Odległość";
			this.textColumn3.Width = 100;
			// 
			// tableModel1
			// 
			this.tableModel1.RowHeight = 36;
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 376);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(629, 48);
			this.okCancelLogo1.TabIndex = 3;
			// 
			// BLineDevInter
			// 
			this.BLineDevInter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineDevInter.Angle = 90;
			this.BLineDevInter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineDevInter.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineDevInter.Location = new System.Drawing.Point(4, 4);
			this.BLineDevInter.Name = "BLineDevInter";
			this.BLineDevInter.Size = new System.Drawing.Size(622, 18);
			this.BLineDevInter.TabIndex = 182;
			this.BLineDevInter.Text = "Zaznacz kategorię";
			// 
			// BLineTab
			// 
			this.BLineTab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineTab.Angle = 90;
			this.BLineTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineTab.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineTab.Location = new System.Drawing.Point(4, 108);
			this.BLineTab.Name = "BLineTab";
			this.BLineTab.Size = new System.Drawing.Size(622, 18);
			this.BLineTab.TabIndex = 182;
			this.BLineTab.Text = "Najbliższe punkty z wybranej kategorii";
			// 
			// FormPOI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(629, 424);
			this.Controls.Add(this.BLineTab);
			this.Controls.Add(this.BLineDevInter);
			this.Controls.Add(this.TabXP);
			this.Controls.Add(this.RB5);
			this.Controls.Add(this.RB1);
			this.Controls.Add(this.RB4);
			this.Controls.Add(this.RB3);
			this.Controls.Add(this.RB8);
			this.Controls.Add(this.RB7);
			this.Controls.Add(this.RB6);
			this.Controls.Add(this.RB2);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPOI";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Najbliższe punkty użyteczności publicznej (POI)";
			((System.ComponentModel.ISupportInitialize)(this.TabXP)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Row data for the POI table: ImgIdx doubles as the category tag.
	/// </summary>
	public class POI
	{
    public int ImgIdx = -1;
    /// <summary>
    /// The distance in kilometres, as shown in the table. It is the only sort key.
    /// </summary>
    public double Distance = 0;
    public string Category = "";
    public string Name = "";
    public POI() { }
    /// <summary>
    /// The parameters map one to one onto the fields. imgIdx receives the category tag, so the
    /// caller's tag chooses the row icon.
    /// </summary>
    public POI(int imgIdx, double distance, string category, string name)
    {
       ImgIdx = imgIdx;
       Distance = distance;
       Category = category;
       Name = name;
    }
  }
}

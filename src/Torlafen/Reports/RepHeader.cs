/*
 * Shows a report heading as a user control: a title bar across the top and, under it, a wrapping
 * row holding a from/to date box and a name caption with its value. Callers set the dates, name
 * and title through properties, and each setter writes straight into its label. The MainName
 * setter also rebuilds the title as "title - name", so ReportTitle must be set before MainName.
 * The control's height is worked out again from the wrapped row plus the title on every Resize and
 * on ShowLabelName, while HideHeader shrinks it to the title alone. The row and both panels start
 * hidden, and ShowLabelName(true) is the only member here that makes the row visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	public class RepHeader : System.Windows.Forms.UserControl, ILocalizable, IReportHeader
  {
    /// <summary>
    /// Backing values for DateFrom and DateTo; null means no date, and the matching label then
    /// shows an empty string.
    /// </summary>
    private DateTime? mDateFrom;
    private DateTime? mDateTo;
    /// <summary>
    /// Starts as "" and the MainName setter turns null into "", so the MainName getter never
    /// returns null.
    /// </summary>
    private string    mMainName = "";
    /// <summary>
    /// Starts as null until ReportTitle is set; the string concatenation in the MainName setter
    /// treats null as empty text.
    /// </summary>
    private string    _ReportTitle;
		private System.ComponentModel.IContainer components;
    private FlowLayoutPanel flowLayoutPanel1;
    private DevComponents.DotNetBar.PanelEx panel1;
    private DevComponents.DotNetBar.LabelX LabelFrom;
    private DevComponents.DotNetBar.LabelX LabelDateTo;
    private DevComponents.DotNetBar.LabelX LabelTo;
    private DevComponents.DotNetBar.LabelX LabelDateFrom;
    private DevComponents.DotNetBar.PanelEx panel2;
    private DevComponents.DotNetBar.LabelX LabelMainName;
    private DevComponents.DotNetBar.LabelX LabelName;
    private DevComponents.DotNetBar.LabelX LabelTitle;

    // konstruktory

    public RepHeader()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // Must run after InitializeComponent, because it writes into labels that InitializeComponent
      // creates.
      Localize ();
    }

    // dekonstruktor
    protected override void Dispose (bool disposing)
    {
      // Managed components are released only on an explicit Dispose (disposing true) and only if
      // the container exists; base.Dispose runs in every case.
      if (disposing && (components != null))
        components.Dispose ();
      base.Dispose (disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ()
    {
      // Builds the control tree: the title label docked at the top, and the flow panel holding
      // panel1 (from/to dates) and panel2 (name caption and value).
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.panel1 = new DevComponents.DotNetBar.PanelEx();
      this.LabelFrom = new DevComponents.DotNetBar.LabelX();
      this.LabelDateTo = new DevComponents.DotNetBar.LabelX();
      this.LabelTo = new DevComponents.DotNetBar.LabelX();
      this.LabelDateFrom = new DevComponents.DotNetBar.LabelX();
      this.panel2 = new DevComponents.DotNetBar.PanelEx();
      this.LabelMainName = new DevComponents.DotNetBar.LabelX();
      this.LabelName = new DevComponents.DotNetBar.LabelX();
      this.LabelTitle = new DevComponents.DotNetBar.LabelX();
      // Layout is suspended on every container while properties are set, so each control lays out
      // once at the ResumeLayout calls at the end.
      this.flowLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      this.flowLayoutPanel1.Controls.Add(this.panel1);
      this.flowLayoutPanel1.Controls.Add(this.panel2);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 26);
      this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(896, 70);
      this.flowLayoutPanel1.TabIndex = 6;
      // The flow panel and both inner panels start hidden, so a fresh header shows only the title
      // until ShowLabelName(true) is called.
      this.flowLayoutPanel1.Visible = false;
      // 
      // panel1
      // 
      this.panel1.CanvasColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      this.panel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panel1.Controls.Add(this.LabelFrom);
      this.panel1.Controls.Add(this.LabelDateTo);
      this.panel1.Controls.Add(this.LabelTo);
      this.panel1.Controls.Add(this.LabelDateFrom);
      this.panel1.Location = new System.Drawing.Point(3, 3);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(418, 21);
      this.panel1.TabIndex = 0;
      // No member of this class sets panel1 visible; HideHeader only hides it again.
      this.panel1.Visible = false;
      // 
      // LabelFrom
      // 
      this.LabelFrom.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelFrom.BackgroundStyle.Class = "";
      this.LabelFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelFrom.Location = new System.Drawing.Point(73, 1);
      this.LabelFrom.Name = "LabelFrom";
      this.LabelFrom.PaddingBottom = 3;
      this.LabelFrom.PaddingLeft = 3;
      this.LabelFrom.PaddingRight = 3;
      this.LabelFrom.PaddingTop = 3;
      this.LabelFrom.Size = new System.Drawing.Size(48, 20);
      this.LabelFrom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.LabelFrom.TabIndex = 9;
      // Designer default text; Localize replaces it when a localizer is set.
      this.LabelFrom.Text = "Od:";
      this.LabelFrom.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // LabelDateTo
      // 
      this.LabelDateTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      // 
      // 
      // 
      this.LabelDateTo.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
      this.LabelDateTo.BackgroundStyle.BackColor2 = System.Drawing.Color.Transparent;
      this.LabelDateTo.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateTo.BackgroundStyle.BorderBottomWidth = 1;
      this.LabelDateTo.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
      this.LabelDateTo.BackgroundStyle.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
      this.LabelDateTo.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateTo.BackgroundStyle.BorderLeftWidth = 1;
      this.LabelDateTo.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateTo.BackgroundStyle.BorderRightWidth = 1;
      this.LabelDateTo.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateTo.BackgroundStyle.BorderTopWidth = 1;
      this.LabelDateTo.BackgroundStyle.Class = "";
      this.LabelDateTo.BackgroundStyle.CornerDiameter = 6;
      this.LabelDateTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelDateTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelDateTo.Location = new System.Drawing.Point(291, 1);
      this.LabelDateTo.Name = "LabelDateTo";
      this.LabelDateTo.PaddingLeft = 3;
      this.LabelDateTo.PaddingRight = 3;
      this.LabelDateTo.Size = new System.Drawing.Size(115, 20);
      this.LabelDateTo.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.LabelDateTo.TabIndex = 8;
      // 
      // LabelTo
      // 
      this.LabelTo.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelTo.BackgroundStyle.Class = "";
      this.LabelTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTo.Location = new System.Drawing.Point(248, 1);
      this.LabelTo.Name = "LabelTo";
      this.LabelTo.PaddingBottom = 3;
      this.LabelTo.PaddingLeft = 3;
      this.LabelTo.PaddingRight = 3;
      this.LabelTo.PaddingTop = 3;
      this.LabelTo.Size = new System.Drawing.Size(37, 20);
      this.LabelTo.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.LabelTo.TabIndex = 7;
      this.LabelTo.Text = "Do:";
      this.LabelTo.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // LabelDateFrom
      // 
      this.LabelDateFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      // 
      // 
      // 
      this.LabelDateFrom.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
      this.LabelDateFrom.BackgroundStyle.BackColor2 = System.Drawing.Color.Transparent;
      this.LabelDateFrom.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateFrom.BackgroundStyle.BorderBottomWidth = 1;
      this.LabelDateFrom.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
      this.LabelDateFrom.BackgroundStyle.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
      this.LabelDateFrom.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateFrom.BackgroundStyle.BorderLeftWidth = 1;
      this.LabelDateFrom.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateFrom.BackgroundStyle.BorderRightWidth = 1;
      this.LabelDateFrom.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelDateFrom.BackgroundStyle.BorderTopWidth = 1;
      this.LabelDateFrom.BackgroundStyle.Class = "";
      this.LabelDateFrom.BackgroundStyle.CornerDiameter = 6;
      this.LabelDateFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelDateFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelDateFrom.Location = new System.Drawing.Point(127, 1);
      this.LabelDateFrom.Name = "LabelDateFrom";
      this.LabelDateFrom.PaddingLeft = 3;
      this.LabelDateFrom.PaddingRight = 3;
      this.LabelDateFrom.SingleLineColor = System.Drawing.Color.White;
      this.LabelDateFrom.Size = new System.Drawing.Size(115, 20);
      this.LabelDateFrom.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.LabelDateFrom.TabIndex = 6;
      // 
      // panel2
      // 
      this.panel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.panel2.Controls.Add(this.LabelMainName);
      this.panel2.Controls.Add(this.LabelName);
      // X = 427 is panel1's 3-pixel left margin, its 418 width, its 3-pixel right margin and
      // panel2's own 3-pixel left margin, which puts panel2 right after panel1 in the same flow
      // row.
      this.panel2.Location = new System.Drawing.Point(427, 3);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(452, 21);
      this.panel2.TabIndex = 1;
      this.panel2.Visible = false;
      // 
      // LabelMainName
      // 
      this.LabelMainName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelMainName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      // 
      // 
      // 
      this.LabelMainName.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
      this.LabelMainName.BackgroundStyle.BackColor2 = System.Drawing.Color.Transparent;
      this.LabelMainName.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelMainName.BackgroundStyle.BorderBottomWidth = 1;
      this.LabelMainName.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
      this.LabelMainName.BackgroundStyle.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(230)))), ((int)(((byte)(235)))));
      this.LabelMainName.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelMainName.BackgroundStyle.BorderLeftWidth = 1;
      this.LabelMainName.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelMainName.BackgroundStyle.BorderRightWidth = 1;
      this.LabelMainName.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelMainName.BackgroundStyle.BorderTopWidth = 1;
      this.LabelMainName.BackgroundStyle.Class = "";
      this.LabelMainName.BackgroundStyle.CornerDiameter = 6;
      this.LabelMainName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelMainName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelMainName.Location = new System.Drawing.Point(127, 1);
      this.LabelMainName.Name = "LabelMainName";
      this.LabelMainName.PaddingLeft = 3;
      this.LabelMainName.PaddingRight = 3;
      this.LabelMainName.Size = new System.Drawing.Size(322, 20);
      this.LabelMainName.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.LabelMainName.TabIndex = 9;
      // 
      // LabelName
      // 
      this.LabelName.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelName.BackgroundStyle.Class = "";
      this.LabelName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelName.Location = new System.Drawing.Point(3, 1);
      this.LabelName.Name = "LabelName";
      this.LabelName.PaddingBottom = 3;
      this.LabelName.PaddingLeft = 3;
      this.LabelName.PaddingRight = 3;
      this.LabelName.PaddingTop = 3;
      this.LabelName.Size = new System.Drawing.Size(118, 20);
      this.LabelName.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.LabelName.TabIndex = 8;
      // Designer default caption; MainDescName reads and writes this text directly.
      this.LabelName.Text = "Name";
      this.LabelName.TextAlignment = System.Drawing.StringAlignment.Far;
      // 
      // LabelTitle
      // 
      this.LabelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      // 
      // 
      // 
      this.LabelTitle.BackgroundStyle.Class = "";
      this.LabelTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelTitle.ForeColor = System.Drawing.Color.Black;
      this.LabelTitle.Location = new System.Drawing.Point(0, 0);
      this.LabelTitle.Name = "LabelTitle";
      this.LabelTitle.SingleLineColor = System.Drawing.Color.White;
      this.LabelTitle.Size = new System.Drawing.Size(896, 26);
      this.LabelTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2000;
      this.LabelTitle.TabIndex = 7;
      this.LabelTitle.TextAlignment = System.Drawing.StringAlignment.Center;
      // 
      // RepHeader
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
      // WinForms docks controls in reverse order of addition. The title, added last, takes the top
      // strip first, and the Fill-docked flow panel gets the space left below it.
      this.Controls.Add(this.flowLayoutPanel1);
      this.Controls.Add(this.LabelTitle);
      this.DoubleBuffered = true;
      this.Name = "RepHeader";
      this.Size = new System.Drawing.Size(896, 96);
      // Resizing changes how the flow panel wraps its panels, so the handler works out the height
      // again each time the size changes.
      this.Resize += new System.EventHandler(this.RepHeader_Resize);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
		#endregion

		/// <summary>
		/// Each size change, including one from the designer or a parent's layout, is passed on to
		/// SetPreferedSize so the height keeps up with the current width.
		/// </summary>
		private void RepHeader_Resize(object sender, System.EventArgs e)
		{
			SetPreferedSize();
		}


    // komponenty sterowane z zewnątrz

    [DefaultValue (null)]
    [Description ("Data początku")]
    public DateTime? DateFrom
    {
      get { return mDateFrom; }
      // Shows the date through DateTime's default ToString, which follows the current culture, and
      // shows an empty string for null.
      set { mDateFrom = value; LabelDateFrom.Text = mDateFrom == null ? "" : mDateFrom.ToString (); }
    }

    [DefaultValue (null)]
    [Description ("Data końca")]
    public DateTime? DateTo
    {
      get { return mDateTo; }
      // Same rule as DateFrom: an empty label for null, otherwise the default culture formatting.
      set { mDateTo = value; LabelDateTo.Text = mDateTo == null ? "" : mDateTo.ToString (); }
    }

    [DefaultValue ("")]
    [Description ("Nazwa")]
    public string MainName
    {
      get { return mMainName; }
      set
      {
        // A null value is stored as "" so later string work on mMainName cannot fail.
        if (null != value)
          mMainName = value;
        else
          mMainName = "";
        LabelMainName.Text = mMainName.ToString ();
        // The title gets " - name" only when the name is non-empty. For example, ReportTitle
        // "Sales" and MainName "North" give "Sales - North", and MainName "" gives just "Sales".
        LabelTitle.Text = _ReportTitle + (String.IsNullOrEmpty (mMainName) ? "" : " - " + MainName);
      }
    }

    // nazwa
    [DefaultValue ("")]
    [Description ("Nazwa")]
    public string MainDescName
    {
      // Has no backing field and reads and writes the caption label's text directly, so its value
      // starts as the designer text "Name".
      get { return LabelName.Text; }
      set { LabelName.Text = value; }
    }

    [DefaultValue ("")]
    [Description ("Nazwa raportu")]
    public string ReportTitle
    {
      get { return _ReportTitle; }
      // Overwrites the whole title, dropping any " - name" suffix that MainName added; set
      // MainName again afterwards to bring it back.
      set { _ReportTitle = value; LabelTitle.Text = _ReportTitle; }
    }

    /// <summary>
    /// Blanks only the three value labels. The backing fields, the getters and the title text keep
    /// their old values.
    /// </summary>
    public void ClearContent()
    {
      LabelDateTo.Text = "";
      LabelDateFrom.Text = "";
      LabelMainName.Text = "";
    }

    public void SetPreferedSize()
    {
      // The current size is passed as the constraint, so the preferred height reflects how many
      // rows the panels wrap into at the present width. If both panels are visible at width 896,
      // they fit one row (3+418+3 + 3+452+3 = 882), giving a row height of 21+3+3 = 27 and a total
      // of 27 + 26 = 53.
      Size s = flowLayoutPanel1.GetPreferredSize(this.Size);
      // Only the height changes; the width stays whatever the parent gave the control.
      this.Size = new Size(this.Size.Width, s.Height + LabelTitle.Size.Height);
    }

    public void ShowLabelName (bool show)
    {
      // Showing makes the flow panel visible, but hiding does not hide it; only panel2 and its two
      // labels are hidden.
      if (show)
        flowLayoutPanel1.Visible = true;
      panel2.Visible = show;
      LabelMainName.Visible = show;
      LabelName.Visible = show;
      // The height is recalculated after the visibility changes so the header grows or shrinks to
      // fit the name row.
      SetPreferedSize ();
      Refresh ();
    }

    public void HideHeader ()
    {
      panel1.Visible = false;
      panel2.Visible = false;
      // Collapses to the title height alone. The flow panel keeps its own Visible setting, but
      // both panels inside it are hidden.
      this.Size = new Size(this.Size.Width, LabelTitle.Size.Height);
      Refresh();
    }

    //ustaw szerokość label do zawartości MainName
    public void SetMainNameWidth()
    {
      // Measures the current name text in a regular 8.25-point Microsoft Sans Serif, the same face
      // and size the label uses.
      Graphics grp = LabelMainName.CreateGraphics();
      Font fn = new Font("Microsoft Sans Serif", (float)8.25, FontStyle.Regular);
      SizeF sizef = grp.MeasureString(LabelMainName.Text, fn);

      // SizeF.ToSize truncates the fractional width toward zero.
      Size s = sizef.ToSize();
      int width = s.Width;

      // Only widens and never shrinks. For example, a 400-pixel text in a 322-pixel label gives a
      // dif of 78, and panel2 grows by 83 pixels, which includes 5 pixels of spare room.
      if (width > LabelMainName.Width)
      {
        int dif = width - LabelMainName.Width;
        panel2.Width += dif + 5;
        LabelMainName.Width += dif + 5;
      }
    }

		#region ILocalizable Members

		public void Localize()
		{
			// Without a localizer the method returns early, and the designer texts on the from/to
			// labels stay as they are.
			if (LC.Localizer == null)
				return;
      // Only the from/to caption labels are localized; the name caption and the title come from
      // the properties.
      LabelTo.Text = LC.Localizer["Common.LabelTo"];
      LabelFrom.Text = LC.Localizer["Common.LabelFrom"];
    }
		#endregion
	}
}

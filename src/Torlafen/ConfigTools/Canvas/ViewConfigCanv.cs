/*
 * A settings page that loads display, location-description and export options from AGS.Config into
 * check boxes and radio buttons, and writes them back. SetContent fills the controls from stored
 * values, each with its own default. GetContent first requires at least one location part to be
 * checked, then saves every option. From the checked location parts it builds an HTML and a
 * plain-text format string, and copies both to AGS as well as to the config.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.ConfigTools.Canvas
{
	public class ViewConfigCanv : System.Windows.Forms.UserControl, IConfigCanvas, ILocalizable
	{
		private System.Windows.Forms.CheckBox ChBoxShowDriver;
		private System.ComponentModel.IContainer components;
		private Torlafen.Kernel.BevelLine BevelViewCfg;
		private Torlafen.Kernel.BevelLine BevelLocSettings;
		private System.Windows.Forms.CheckBox ChBoxCountry;
		private System.Windows.Forms.CheckBox ChBoxArea2;
		private System.Windows.Forms.CheckBox ChBoxArea3;
		private System.Windows.Forms.CheckBox ChBoxArea4;
		private System.Windows.Forms.CheckBox ChBoxCity;
		private System.Windows.Forms.CheckBox ChBoxZipCode;
		private System.Windows.Forms.CheckBox ChBoxStreet;
		private System.Windows.Forms.CheckBox ChBoxRoad;
		/// <summary>
		/// CheckCoords turns coordinate display on; RBCordsA and RBCordsB pick between the two
		/// stored CoordsFormat strings and are enabled only while CheckCoords is checked.
		/// </summary>
		private System.Windows.Forms.CheckBox CheckCoords;
		private System.Windows.Forms.RadioButton RBCordsA;
		private System.Windows.Forms.RadioButton RBCordsB;
		private Torlafen.Kernel.BevelLine BevelExportSettings;
		private System.Windows.Forms.CheckBox ChBoxShowExportedFiles;
		private System.Windows.Forms.CheckBox CheckTSpanDays;
		private System.Windows.Forms.CheckBox CheckAreas;
		private System.Windows.Forms.CheckBox CheckAreasDesc;
    private System.Windows.Forms.CheckBox CheckDriverSourceType;
    /// <summary>
    /// InitializeComponent must run first because Localize writes to controls it creates.
    /// </summary>
    public ViewConfigCanv()
		{
			InitializeComponent();
			Localize();
		}

		public void Localize()
		{
			// Without a localizer, the captions set in InitializeComponent stay in place.
			if(LC.Localizer != null)
			{
				BevelViewCfg.Text = LC.Localizer["ConfigTools.BevelViewCfg"];
				ChBoxShowDriver.Text = LC.Localizer["ConfigTools.ChBoxShowDriver"];
				BevelLocSettings.Text =  LC.Localizer["ConfigTools.BevelLocSettings"];
				ChBoxCountry.Text = LC.Localizer["ConfigTools.ChBoxCountry"];
				ChBoxArea2.Text = LC.Localizer["ConfigTools.ChBoxArea2"];
				ChBoxArea3.Text = LC.Localizer["ConfigTools.ChBoxArea3"];
				ChBoxArea4.Text = LC.Localizer["ConfigTools.ChBoxArea4"];
				ChBoxZipCode.Text = LC.Localizer["ConfigTools.ChBoxZipCode"];
				ChBoxCity.Text = LC.Localizer["ConfigTools.ChBoxCity"];
				ChBoxStreet.Text = LC.Localizer["ConfigTools.ChBoxStreet"];
				ChBoxRoad.Text = LC.Localizer["ConfigTools.ChBoxRoad"];
				CheckCoords.Text = LC.Localizer["ConfigTools.CheckCoords"];
				RBCordsA.Text = LC.Localizer["ConfigTools.RBCordsA"];
				RBCordsB.Text = LC.Localizer["ConfigTools.RBCordsB"];
        BevelExportSettings.Text = LC.Localizer["ConfigTools.BevelExportSettings"];
        ChBoxShowExportedFiles.Text = LC.Localizer["ConfigTools.ChBoxShowExportedFiles"];
        CheckAreas.Text = LC.Localizer["GpsReports.CheckAreas"];
				CheckAreasDesc.Text = LC.Localizer["GpsReports.CheckAreasDesc"];
        CheckTSpanDays.Text = LC.Localizer["GpsReports.CheckTspanDays"];
                CheckDriverSourceType.Text = LC.Localizer["ConfigTools.ShowDriverSourceType"];
            }
        }

        public string MenuItemName
		{
			get
			{ 
				return LC.Localizer["ConfigTools.ViewConfig"];
			}
		}

		#region IConfigCanvas Members

		/// <summary>
		/// The object-based members below are empty; the data moves through the parameterless
		/// SetContent and GetContent instead.
		/// </summary>
		public void InitContent()
		{
		}

		public void SetContent(object cnt)
		{
		}

		/// <summary>
		/// Returns false and leaves cnt unchanged.
		/// </summary>
		public bool GetContent(ref object cnt)
		{
			return false;
		}

		/// <summary>
		/// The second argument of each GetValue is the default used when a key is absent; the
		/// location parts, ShowDays, CoordsA and ShowExportedFiles default to true.
		/// </summary>
		public void SetContent()
		{
			// Setting CheckCoords.Checked can raise CheckedChanged, which enables or disables the
			// coordinate radio buttons.
			ChBoxShowDriver.Checked = AGS.Config.GetValue("/Main/ShowDriver", false);
      CheckAreas.Checked = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);
			CheckAreasDesc.Checked = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false);
      CheckTSpanDays.Checked = AGS.Config.GetValue("/Reports/ShowDays", true);
      ChBoxCountry.Checked = AGS.Config.GetValue("/Main/Degeocode/Country", true);
			ChBoxArea2.Checked = AGS.Config.GetValue("/Main/Degeocode/Area2", true);
			ChBoxArea3.Checked = AGS.Config.GetValue("/Main/Degeocode/Area3", true);
			ChBoxArea4.Checked = AGS.Config.GetValue("/Main/Degeocode/Area4", true);
			ChBoxZipCode.Checked = AGS.Config.GetValue("/Main/Degeocode/ZipCode", true);
			ChBoxCity.Checked = AGS.Config.GetValue("/Main/Degeocode/City", true);
			ChBoxStreet.Checked = AGS.Config.GetValue("/Main/Degeocode/Street", true);
			ChBoxRoad.Checked = AGS.Config.GetValue("/Main/Degeocode/Road", true);
			CheckCoords.Checked = AGS.Config.GetValue("/Main/Degeocode/ShowCoords", false);
			// Unchecking a radio button in code does not check its partner, so RBCordsB is checked
			// explicitly when the stored CoordsA is false.
			if((RBCordsA.Checked = AGS.Config.GetValue("/Main/Degeocode/CoordsA", true)) == false)
				RBCordsB.Checked = true;
			ChBoxShowExportedFiles.Checked = AGS.Config.GetValue("/Main/ShowExportedFiles", true);
      CheckDriverSourceType.Checked = AGS.Config.GetValue("/Reports/ShowDriverSourceType", false);
		}

		/// <summary>
		/// Returns false when no location part is checked; the check comes before any PutValue, so
		/// a rejected page saves nothing.
		/// </summary>
		public bool GetContent()
		{
			if(! (ChBoxCountry.Checked || ChBoxArea2.Checked || ChBoxArea3.Checked || ChBoxArea4.Checked || ChBoxZipCode.Checked 
						|| ChBoxCity.Checked || ChBoxStreet.Checked || ChBoxRoad.Checked))
			{
				TorlafenMessageBox.Show(LC.Localizer["ConfigTools.NoNamesChecked"], LC.Localizer["ConfigTools.FormConfig"], MessageBoxButtons.OK, MessageBoxIconA.Information);
				return false;
			}
			AGS.Config.PutValue("/Main/ShowDriver", ChBoxShowDriver.Checked);
			AGS.Config.PutValue("/Main/Degeocode/ShowCoords", CheckCoords.Checked);
			// CoordsA and CoordsFormat are written as a pair so the stored format always matches
			// the selected radio button.
			if(RBCordsA.Checked)
				{
				AGS.Config.PutValue("/Main/Degeocode/CoordsA", RBCordsA.Checked);
				AGS.Config.PutValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");
				}
			else
				{
				AGS.Config.PutValue("/Main/Degeocode/CoordsA", RBCordsA.Checked);
				AGS.Config.PutValue("/Main/Degeocode/CoordsFormat", "{D}{o}{M}'{S}\"{K}; {d}{o}{m}'{s}\"{k}");
				}

			string format;
			AGS.Config.PutValue("/Main/Degeocode/Country", ChBoxCountry.Checked);
			AGS.Config.PutValue("/Main/Degeocode/Area2", ChBoxArea2.Checked);
			AGS.Config.PutValue("/Main/Degeocode/Area3", ChBoxArea3.Checked);
			AGS.Config.PutValue("/Main/Degeocode/Area4", ChBoxArea4.Checked);
			AGS.Config.PutValue("/Main/Degeocode/ZipCode", ChBoxZipCode.Checked);
			AGS.Config.PutValue("/Main/Degeocode/City", ChBoxCity.Checked);
			AGS.Config.PutValue("/Main/Degeocode/Street", ChBoxStreet.Checked);
			AGS.Config.PutValue("/Main/Degeocode/Road", ChBoxRoad.Checked);
			int lines;
			// GetHTMLFormat reads the same check boxes saved just above, and the line count it
			// returns is stored next to the format.
			format = GetHTMLFormat(out lines);
			AGS.Config.PutValue(@"/Main/Degeocode/HTMLFormat", format);
			AGS.Config.PutValue(@"/Main/Degeocode/HTMLLines", lines);
			AGS.HTMLFormat = format;
			AGS.HTMLLines = lines;
			format = GetTXTFormat();
			AGS.Config.PutValue(@"/Main/Degeocode/TXTFormat", format);
			AGS.TXTFormat = format;
			AGS.Config.PutValue("/Main/ShowExportedFiles", ChBoxShowExportedFiles.Checked);
      AGS.Config.PutValue("/Reports/RSLOT_PO/ShowAreas", CheckAreas.Checked);
      AGS.Config.PutValue("/Reports/RSLOT_PO/ShowAreasDesc", CheckAreasDesc.Checked);
      AGS.Config.PutValue("/Reports/ShowDays", CheckTSpanDays.Checked);
      AGS.Config.PutValue("/Reports/ShowDriverSourceType", CheckDriverSourceType.Checked);
      
      return true;
		}

		/// <summary>
		/// Appends a placeholder for each checked part in a fixed order and returns the number of
		/// lines in n. Before Area3, Area4, ZipCode, City and Street, a &lt;br/&gt; is inserted
		/// once two fields are on the current line; a zip code counts in zips, not fields. Country,
		/// Area2 and Road never start a new line. With all eight checked, the result is Country and
		/// Area2, then a break, then Area3 and Area4, then a break, then Zip, City, Street and
		/// Road, giving n = 3.
		/// </summary>
		private string GetHTMLFormat(out int n)
		{
		  // n starts at 1 because even a single part fills one line, and each <br/> adds one.
		  n = 1;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int zips = 0;
			int fields = 0;
			if(ChBoxCountry.Checked)
			{
				fields++;
				// Only Country is wrapped in <b> tags; the plain-text version leaves it unwrapped.
				sb.Append("<b>{0}</b>; ");
			}
			if(ChBoxArea2.Checked)
			{
				fields++;
				sb.Append("{1|woj.|;} ");
			}
			if(ChBoxArea3.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("<br/>");
					n++;
				}
				fields++;
				sb.Append("{2|p.|;} ");
			}
			if(ChBoxArea4.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("<br/>");
					n++;
				}
				fields++;
				sb.Append("{3|g.|;} ");
			}
			if(ChBoxZipCode.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("<br/>");
					n++;
				}
				// The zip code adds to zips instead of fields, so it never counts toward the
				// two-field break by itself.
				zips++;
				sb.Append("{Z}; ");
			}
			if(ChBoxCity.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("<br/>");
					n++;
				}
				fields++;
				sb.Append("{C|m.|;} ");
			}
			if(ChBoxStreet.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("<br/>");
					n++;
				}
				fields++;
				sb.Append("{T|ul.|;} ");
			}
			if(ChBoxRoad.Checked)
			{
				fields++;
				sb.Append("{R|dr.|;} ");
			}
			return sb.ToString();
		}
		/// <summary>
		/// Uses the same order and break rule as GetHTMLFormat, but breaks with "\n", counts no
		/// lines, adds no bold markup and gives the zip code no trailing semicolon.
		/// </summary>
		private string GetTXTFormat()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int zips = 0;
			int fields = 0;
			if(ChBoxCountry.Checked)
			{
				fields++;
				sb.Append("{0}; ");
			}
			if(ChBoxArea2.Checked)
			{
				fields++;
				sb.Append("{1|woj.|;} ");
			}
			if(ChBoxArea3.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("\n");
				}
				fields++;
				sb.Append("{2|p.|;} ");
			}
			if(ChBoxArea4.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("\n");
				}
				fields++;
				sb.Append("{3|g.|;} ");
			}
			if(ChBoxZipCode.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("\n");
				}
				zips++;
				sb.Append("{Z} ");
			}
			if(ChBoxCity.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("\n");
				}
				fields++;
				sb.Append("{C|m.|;} ");
			}
			if(ChBoxStreet.Checked)
			{
				if(fields==2 || (fields+zips)== 4 )
				{
					fields = 0;
					zips = 0;
					sb.Append("\n");
				}
				fields++;
				sb.Append("{T|ul.|;} ");
			}
			if(ChBoxRoad.Checked)
			{
				fields++;
				sb.Append("{R|dr.|;} ");
			}
			return sb.ToString();
		}

		#endregion

		/// <summary>
		/// Handles CheckCoords.CheckedChanged; the designer starts both radio buttons disabled,
		/// which matches an unchecked CheckCoords.
		/// </summary>
		private void OnCordsCheckedChange(object sender, System.EventArgs e)
		{
			RBCordsA.Enabled = CheckCoords.Checked;
			RBCordsB.Enabled = CheckCoords.Checked;
		}

			/// <summary>
			/// disposing is true only for an explicit Dispose call; only then are the components in
			/// the container released, before the base control cleans up.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			#region Component Designer generated code
			private void InitializeComponent()
			{
      this.ChBoxShowDriver = new System.Windows.Forms.CheckBox();
      this.ChBoxCountry = new System.Windows.Forms.CheckBox();
      this.ChBoxArea2 = new System.Windows.Forms.CheckBox();
      this.ChBoxArea3 = new System.Windows.Forms.CheckBox();
      this.ChBoxArea4 = new System.Windows.Forms.CheckBox();
      this.ChBoxCity = new System.Windows.Forms.CheckBox();
      this.ChBoxZipCode = new System.Windows.Forms.CheckBox();
      this.ChBoxStreet = new System.Windows.Forms.CheckBox();
      this.ChBoxRoad = new System.Windows.Forms.CheckBox();
      this.BevelLocSettings = new Torlafen.Kernel.BevelLine();
      this.BevelViewCfg = new Torlafen.Kernel.BevelLine();
      this.CheckCoords = new System.Windows.Forms.CheckBox();
      this.RBCordsA = new System.Windows.Forms.RadioButton();
      this.RBCordsB = new System.Windows.Forms.RadioButton();
      this.BevelExportSettings = new Torlafen.Kernel.BevelLine();
      this.ChBoxShowExportedFiles = new System.Windows.Forms.CheckBox();
      this.CheckTSpanDays = new System.Windows.Forms.CheckBox();
      this.CheckAreas = new System.Windows.Forms.CheckBox();
      this.CheckAreasDesc = new System.Windows.Forms.CheckBox();
      this.CheckDriverSourceType = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // ChBoxShowDriver
      // 
      this.ChBoxShowDriver.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxShowDriver.Location = new System.Drawing.Point(27, 27);
      this.ChBoxShowDriver.Name = "ChBoxShowDriver";
      this.ChBoxShowDriver.Size = new System.Drawing.Size(397, 17);
      this.ChBoxShowDriver.TabIndex = 17;
      this.ChBoxShowDriver.Text = "-Wyświetl nazwisko kierowcy w opisie pojazdu";
      this.ChBoxShowDriver.UseVisualStyleBackColor = true;
      // 
      // ChBoxCountry
      // 
      this.ChBoxCountry.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxCountry.Checked = true;
      this.ChBoxCountry.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxCountry.Location = new System.Drawing.Point(27, 164);
      this.ChBoxCountry.Name = "ChBoxCountry";
      this.ChBoxCountry.Size = new System.Drawing.Size(167, 17);
      this.ChBoxCountry.TabIndex = 19;
      this.ChBoxCountry.Text = "-Kraj";
      this.ChBoxCountry.UseVisualStyleBackColor = true;
      // 
      // ChBoxArea2
      // 
      this.ChBoxArea2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxArea2.Checked = true;
      this.ChBoxArea2.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxArea2.Location = new System.Drawing.Point(27, 187);
      this.ChBoxArea2.Name = "ChBoxArea2";
      this.ChBoxArea2.Size = new System.Drawing.Size(167, 17);
      this.ChBoxArea2.TabIndex = 20;
      this.ChBoxArea2.Text = "-Województwo";
      this.ChBoxArea2.UseVisualStyleBackColor = true;
      // 
      // ChBoxArea3
      // 
      this.ChBoxArea3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxArea3.Checked = true;
      this.ChBoxArea3.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxArea3.Location = new System.Drawing.Point(27, 210);
      this.ChBoxArea3.Name = "ChBoxArea3";
      this.ChBoxArea3.Size = new System.Drawing.Size(167, 17);
      this.ChBoxArea3.TabIndex = 21;
      this.ChBoxArea3.Text = "-Powiat";
      this.ChBoxArea3.UseVisualStyleBackColor = true;
      // 
      // ChBoxArea4
      // 
      this.ChBoxArea4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxArea4.Checked = true;
      this.ChBoxArea4.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxArea4.Location = new System.Drawing.Point(27, 233);
      this.ChBoxArea4.Name = "ChBoxArea4";
      this.ChBoxArea4.Size = new System.Drawing.Size(167, 17);
      this.ChBoxArea4.TabIndex = 22;
      this.ChBoxArea4.Text = "-Gmina";
      this.ChBoxArea4.UseVisualStyleBackColor = true;
      // 
      // ChBoxCity
      // 
      this.ChBoxCity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxCity.Checked = true;
      this.ChBoxCity.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxCity.Location = new System.Drawing.Point(200, 187);
      this.ChBoxCity.Name = "ChBoxCity";
      this.ChBoxCity.Size = new System.Drawing.Size(167, 17);
      this.ChBoxCity.TabIndex = 23;
      this.ChBoxCity.Text = "-Miejscowość";
      this.ChBoxCity.UseVisualStyleBackColor = true;
      // 
      // ChBoxZipCode
      // 
      this.ChBoxZipCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxZipCode.Checked = true;
      this.ChBoxZipCode.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxZipCode.Location = new System.Drawing.Point(200, 164);
      this.ChBoxZipCode.Name = "ChBoxZipCode";
      this.ChBoxZipCode.Size = new System.Drawing.Size(167, 17);
      this.ChBoxZipCode.TabIndex = 24;
      this.ChBoxZipCode.Text = "-Kod pocztowy";
      this.ChBoxZipCode.UseVisualStyleBackColor = true;
      // 
      // ChBoxStreet
      // 
      this.ChBoxStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxStreet.Checked = true;
      this.ChBoxStreet.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxStreet.Location = new System.Drawing.Point(200, 210);
      this.ChBoxStreet.Name = "ChBoxStreet";
      this.ChBoxStreet.Size = new System.Drawing.Size(167, 17);
      this.ChBoxStreet.TabIndex = 25;
      this.ChBoxStreet.Text = "-Ulica";
      this.ChBoxStreet.UseVisualStyleBackColor = true;
      // 
      // ChBoxRoad
      // 
      this.ChBoxRoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxRoad.Checked = true;
      this.ChBoxRoad.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ChBoxRoad.Location = new System.Drawing.Point(200, 233);
      this.ChBoxRoad.Name = "ChBoxRoad";
      this.ChBoxRoad.Size = new System.Drawing.Size(167, 17);
      this.ChBoxRoad.TabIndex = 26;
      this.ChBoxRoad.Text = "-Droga";
      this.ChBoxRoad.UseVisualStyleBackColor = true;
      // 
      // BevelLocSettings
      // 
      this.BevelLocSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelLocSettings.Angle = 90;
      this.BevelLocSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelLocSettings.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelLocSettings.Location = new System.Drawing.Point(3, 140);
      this.BevelLocSettings.Name = "BevelLocSettings";
      this.BevelLocSettings.Size = new System.Drawing.Size(437, 18);
      this.BevelLocSettings.TabIndex = 18;
      this.BevelLocSettings.Text = "-Konfiguracja opisu lokalizacji";
      // 
      // BevelViewCfg
      // 
      this.BevelViewCfg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelViewCfg.Angle = 90;
      this.BevelViewCfg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelViewCfg.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelViewCfg.Location = new System.Drawing.Point(3, 3);
      this.BevelViewCfg.Name = "BevelViewCfg";
      this.BevelViewCfg.Size = new System.Drawing.Size(437, 18);
      this.BevelViewCfg.TabIndex = 16;
      this.BevelViewCfg.Text = "-Ustawienia wyświetlania danych";
      // 
      // CheckCoords
      // 
      this.CheckCoords.Location = new System.Drawing.Point(27, 256);
      this.CheckCoords.Name = "CheckCoords";
      this.CheckCoords.Size = new System.Drawing.Size(207, 17);
      this.CheckCoords.TabIndex = 27;
      this.CheckCoords.Text = "---Wyświetl współrzędne geograficzne";
      this.CheckCoords.UseVisualStyleBackColor = true;
      this.CheckCoords.CheckedChanged += new System.EventHandler(this.OnCordsCheckedChange);
      // 
      // RBCordsA
      // 
      this.RBCordsA.AutoSize = true;
      this.RBCordsA.Checked = true;
      this.RBCordsA.Enabled = false;
      this.RBCordsA.Location = new System.Drawing.Point(55, 279);
      this.RBCordsA.Name = "RBCordsA";
      this.RBCordsA.Size = new System.Drawing.Size(64, 17);
      this.RBCordsA.TabIndex = 28;
      this.RBCordsA.TabStop = true;
      this.RBCordsA.Text = "-Stopnie";
      this.RBCordsA.UseVisualStyleBackColor = true;
      // 
      // RBCordsB
      // 
      this.RBCordsB.AutoSize = true;
      this.RBCordsB.Enabled = false;
      this.RBCordsB.Location = new System.Drawing.Point(55, 302);
      this.RBCordsB.Name = "RBCordsB";
      this.RBCordsB.Size = new System.Drawing.Size(146, 17);
      this.RBCordsB.TabIndex = 29;
      this.RBCordsB.Text = "-Stopnie, minuty, sekundy";
      this.RBCordsB.UseVisualStyleBackColor = true;
      // 
      // BevelExportSettings
      // 
      this.BevelExportSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelExportSettings.Angle = 90;
      this.BevelExportSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelExportSettings.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelExportSettings.Location = new System.Drawing.Point(3, 325);
      this.BevelExportSettings.Name = "BevelExportSettings";
      this.BevelExportSettings.Size = new System.Drawing.Size(437, 18);
      this.BevelExportSettings.TabIndex = 30;
      this.BevelExportSettings.Text = "-Konfiguracja exportu danych";
      // 
      // ChBoxShowExportedFiles
      // 
      this.ChBoxShowExportedFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ChBoxShowExportedFiles.Location = new System.Drawing.Point(27, 350);
      this.ChBoxShowExportedFiles.Name = "ChBoxShowExportedFiles";
      this.ChBoxShowExportedFiles.Size = new System.Drawing.Size(397, 17);
      this.ChBoxShowExportedFiles.TabIndex = 31;
      this.ChBoxShowExportedFiles.Text = "-Uruchom wyeksportowany plik";
      this.ChBoxShowExportedFiles.UseVisualStyleBackColor = true;
      // 
      // CheckTSpanDays
      // 
      this.CheckTSpanDays.Location = new System.Drawing.Point(27, 87);
      this.CheckTSpanDays.Name = "CheckTSpanDays";
      this.CheckTSpanDays.Size = new System.Drawing.Size(357, 17);
      this.CheckTSpanDays.TabIndex = 33;
      this.CheckTSpanDays.Text = "---Wyświetl mierzony czas z dniami (d.h:m:s)";
      this.CheckTSpanDays.UseVisualStyleBackColor = true;
      // 
      // CheckAreas
      // 
      this.CheckAreas.Location = new System.Drawing.Point(27, 47);
      this.CheckAreas.Name = "CheckAreas";
      this.CheckAreas.Size = new System.Drawing.Size(265, 17);
      this.CheckAreas.TabIndex = 32;
      this.CheckAreas.Text = "---Wyświetl nazwy obszarów klienta";
      this.CheckAreas.UseVisualStyleBackColor = true;
      // 
      // CheckAreasDesc
      // 
      this.CheckAreasDesc.Location = new System.Drawing.Point(27, 67);
      this.CheckAreasDesc.Name = "CheckAreasDesc";
      this.CheckAreasDesc.Size = new System.Drawing.Size(265, 17);
      this.CheckAreasDesc.TabIndex = 32;
      this.CheckAreasDesc.Text = "---Wyświetl opis obszarów klienta";
      this.CheckAreasDesc.UseVisualStyleBackColor = true;
      // 
      // CheckDriverSourceType
      // 
      this.CheckDriverSourceType.Location = new System.Drawing.Point(27, 110);
      this.CheckDriverSourceType.Name = "CheckDriverSourceType";
      this.CheckDriverSourceType.Size = new System.Drawing.Size(357, 17);
      this.CheckDriverSourceType.TabIndex = 34;
      this.CheckDriverSourceType.Text = "--Wyświetl informacje o metodzie identyfikacji kierowcy";
      this.CheckDriverSourceType.UseVisualStyleBackColor = true;
      // 
      // ViewConfigCanv
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.CheckDriverSourceType);
      this.Controls.Add(this.CheckTSpanDays);
      this.Controls.Add(this.CheckAreasDesc);
      this.Controls.Add(this.CheckAreas);
      this.Controls.Add(this.ChBoxShowExportedFiles);
      this.Controls.Add(this.BevelExportSettings);
      this.Controls.Add(this.RBCordsB);
      this.Controls.Add(this.RBCordsA);
      this.Controls.Add(this.CheckCoords);
      this.Controls.Add(this.ChBoxRoad);
      this.Controls.Add(this.ChBoxStreet);
      this.Controls.Add(this.ChBoxZipCode);
      this.Controls.Add(this.ChBoxCity);
      this.Controls.Add(this.ChBoxArea4);
      this.Controls.Add(this.ChBoxArea3);
      this.Controls.Add(this.ChBoxArea2);
      this.Controls.Add(this.ChBoxCountry);
      this.Controls.Add(this.BevelLocSettings);
      this.Controls.Add(this.ChBoxShowDriver);
      this.Controls.Add(this.BevelViewCfg);
      this.Name = "ViewConfigCanv";
      this.Size = new System.Drawing.Size(443, 390);
      this.ResumeLayout(false);
      this.PerformLayout();

			}
			#endregion
		#region IConfigCanvas Members

		/// <summary>
		/// Explicit implementation that forwards to Control.Name, so reading or setting the name
		/// through IConfigCanvas changes the control's own Name.
		/// </summary>
		string IConfigCanvas.Name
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

		#endregion
	}
}

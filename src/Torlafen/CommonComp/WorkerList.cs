/*
 * A table control listing workers read from the database, one row per worker with an icon cell and
 * a markup text cell. RefreshList queries WorkersNew joined to Persons. It builds rows whose Tag
 * is a WorkerData and keeps the same Row objects both in the table model and in mBuffor, so Filter
 * can rebuild the visible rows without another query. The icon is chosen once, when the row is
 * built, from RedMode and the two color lists, so those must be set before RefreshList. Selection
 * changes rewrite the text cell markup so the selected row uses the highlight text color.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using XPTable.Models;

namespace Torlafen.CommonComp
{
	public class WorkerList : XPTable.Models.Table, Torlafen.LangTools.ILocalizable
	{
        /// <summary>
        /// Selects which GetImage* variant GetImageMain uses to pick each row's icon.
        /// </summary>
        public enum SpecialIconType
        {
            NoRed = 0,
            Red = 1,
            RedReverse = 2,
            Green = 3,
            ThreeColors = 4,
            BottomRightOnly = 5
        }

		// Zmienne prywatne
		private bool mShowArchived;
        /// <summary>
        /// Worker IDs that drive the icon choice. The property setters store copies of the lists
        /// passed in.
        /// </summary>
        private List<int> mSecondColorWorkers;
        private List<int> mThirdColorWorkers;
        /// <summary>
        /// Defaults to NoRed (0), which gives every row the plain default icon.
        /// </summary>
        WorkerList.SpecialIconType mRedMode;
		/// <summary>
		/// Holds every row from the last RefreshList whatever the filter is. Filter re-adds rows
		/// from it, and ClearList and RefreshList empty it.
		/// </summary>
		List<XPTable.Models.Row> mBuffor = new List<XPTable.Models.Row>(50); //bufor na wyszukiwane dla metody Filter()
        private System.ComponentModel.IContainer components;
        private XPTable.Models.ColumnModel ColumnModelObj;
        private XPTable.Models.TableModel TableModelObj;
        private XPTable.Models.ImageColumn imageColumn1;
        private XPTable.Models.TextColumn textColumn1;
        private ImageList ImageListWorkers;

		#region Konstruktory
		
		public WorkerList()
		{
			InitializeComponent();
            ((XPTable.Models.Column)textColumn1).Renderer = new Kernel.GTextRenderer(Kernel.GTextWrapMode.Word);
            EnableWordWrap = true;
            // The order of these adds fixes the indexes used below: 0 normal, 1 gray, 2 green, 3
            // red.
            ImageListWorkers.Images.Add(Properties.Resources.Workers16);
            ImageListWorkers.Images.Add(Properties.Resources.Workers16Gray);
            ImageListWorkers.Images.Add(Properties.Resources.Workers16Green);
            ImageListWorkers.Images.Add(Properties.Resources.Workers16Red);
			Localize();
		}

		#endregion

		/// <summary>
		/// Metoda ta implementuje metody interfejsu ILocable. Powinna znaleźć się we wszystkich klasach okienkowych (ale nie w dialogach)
		/// </summary>
		public void Localize()
		{
			if (LangTools.LC.Localizer != null)
			{
				base.NoItemsText = LangTools.LC.Localizer["Common.NoItemsText"];
			}
		}
		
		#region Public
		/// <summary>
		/// Indeks wybranego wiersza
		/// </summary>
		[Description("")]
		[System.ComponentModel.Browsable(false)]
		public int SelectedRow
		{
			get
			{
				if (DesignMode == true) return -1;
				// Returns -1 in design mode, and when no row or more than one row is selected.
				if (SelectedItems.Length == 0 || SelectedItems.Length > 1) 	return -1;
				Row r = SelectedItems[0];
				if (r == null) return -1;
				return r.Index;
			}
		}

		/// <summary>
		/// ID wybranego wiersza
		/// </summary>
		[Description("")]
		[System.ComponentModel.Browsable(false)]
		public int SelectedWorker
		{
			get
			{
				if (DesignMode == true) return -1;
				if (SelectedItems.Length == 0 || SelectedItems.Length > 1) return -1;
				Row r = SelectedItems[0];
				if (r == null) return -1;
				return ((WorkerData)(r.Tag)).WorkerID;
			}
			set
			{
				// Searches only the rows currently shown, so a worker hidden by Filter is not
				// selected. When no ID matches, the selection is left unchanged.
				if (DesignMode == true) return;
				if (TableModel.Rows.Count > 0)
				{
					foreach (Row r in TableModel.Rows)
					{
						if (((WorkerData)(r.Tag)).WorkerID == value)
						{
							TableModel.Selections.SelectCell(r.Index, 1);
						}
					}
				}
			}
		}

        [System.ComponentModel.Browsable(false)]
        public string SelectedWorkerName
        {
            get
            {
                if (DesignMode == true) return string.Empty;
                if (SelectedItems.Length == 0 || SelectedItems.Length > 1) return string.Empty;
                Row r = SelectedItems[0];
                if (r == null) return string.Empty;
                return ((WorkerData)(r.Tag)).ToString();
            }
        }

        [Description("")]
        [System.ComponentModel.Browsable(false)]
        public bool ShowArchived
        {
            get { return mShowArchived; }
            // Read only by the next RefreshList. False loads workers whose archived flag is null
            // or 0, and true loads only those with archived = 1, never both together.
            set { mShowArchived = value; }
        }

        /// <summary>
        /// Returns false when the list is null or empty.
        /// </summary>
        private bool IsSecondColorWorker(int idWorker)
        {
            if (mSecondColorWorkers == null) return false;
            if (mSecondColorWorkers.Count == 0) return false;
            if (mSecondColorWorkers.Contains(idWorker)) return true;
            return false;
        }

        private bool IsThirdColorWorker(int idWorker)
        {
            if (mThirdColorWorkers == null) return false;
            if (mThirdColorWorkers.Count == 0) return false;
            if (mThirdColorWorkers.Contains(idWorker)) return true;
            return false;
        }

        public List<int> SecondColorWorkers
        {
            get { return mSecondColorWorkers; }
            // A null value is ignored and the previous list stays. The getter returns the stored
            // copy itself.
            set { if (value != null) mSecondColorWorkers = new List<int>(value); }
        }

        public List<int> ThirdColorWorkers
        {
            get { return mThirdColorWorkers; }
            set { if (value != null) mThirdColorWorkers = new List<int>(value); }
        }

        public WorkerList.SpecialIconType RedMode
        {
            get { return mRedMode; }
            set { mRedMode = value; }
        }

		/// <summary>
		/// Metoda odświeżająca listę - pobiera dane z bazy danych.
		/// </summary>
		/// <param name="orgUnit"></param>
		public void RefreshList(int orgUnit)
		{
			// A negative orgUnit loads workers of every unit. For example, -1 gives "WHERE 1 = 1",
			// which lets the archived clause always begin with AND.
			bool all = (orgUnit < 0);
			// Paired with the EndUpdate in finally, so the table leaves update mode even after an
			// error.
			BeginUpdate();
			TableModel.Clear();
			mBuffor.Clear();

			DBTools.SqlStmt stmt = null;
			try
			{
				//połączenie z bazą danych
				stmt = new Torlafen.DBTools.SqlStmt(Torlafen.Kernel.AGS.SqlConn);
				stmt.InitQuery();

				//polecenie pobrania pracowników dla danej jednostki
				stmt.Append(@"SELECT a.idUser, RTRIM(b.name), RTRIM(b.lastname), RTRIM(b.acronym), a.idAppointment ");
				stmt.Append("FROM WorkersNew a JOIN Persons b ON a.idUser = b.idUser ");
				if (!all) stmt.AppendFormat("WHERE a.idOwner = {0} ", orgUnit);
				else stmt.Append("WHERE 1 = 1 ");
				if (!mShowArchived)
					stmt.Append(" AND (a.archived IS NULL OR a.archived = 0) ");
				else
					stmt.Append(" AND (a.archived = 1) ");

				stmt.Append(" ORDER BY b.lastname ");

				stmt.PrepareQuery();

				//pobranie i umieszczenie w tabeli
				stmt.Execute();
                // A single CellStyle instance is shared by every text cell built in this loop.
                XPTable.Models.CellStyle zawijane = new XPTable.Models.CellStyle();
                zawijane.WordWrap = true;
				while (stmt.Read())
				{
					WorkerData wd = new WorkerData();
					wd.WorkerID = stmt.GetInt32(0);
					wd.FirstName = stmt.GetString(1);
					wd.LastName = stmt.GetString(2);
					wd.Acronym = stmt.GetString(3);
					wd.AppointmentID = stmt.GetInt32(4);

					Row rwItem = new Row();
                    // Index 0 is passed as the default icon that the selected RedMode may replace.
                    Image img = GetImageMain(0,wd.WorkerID);
					// The text cell shows the bold "LastName FirstName" and, below it in gray,
					// "#ID: acronym", with the ID padded to five digits (42 becomes "#00042").
					// Names are passed through Normalize before they go into the markup.
					rwItem.Cells.AddRange(
                        new XPTable.Models.Cell[] { 
                            new XPTable.Models.Cell("", img),
                            new XPTable.Models.Cell(string.Format("<p wrap='none'><b>{0} {1}</b><br/><font color='gray'>{2}: {3}</font></p>", Kernel.GMarkupLabel.Normalize(wd.LastName), Kernel.GMarkupLabel.Normalize(wd.FirstName), string.Format("#{0:00000}", wd.WorkerID), Kernel.GMarkupLabel.Normalize(wd.Acronym)), zawijane)});
                    rwItem.Tag = wd;
                    rwItem.Editable = false;
					TableModel.Rows.Add(rwItem);
					// The same Row object goes into both collections, so later changes to its
					// cells show in both.
					mBuffor.Add(rwItem);
				}
				//zamykamy połączenie
				stmt.Close();
			}
			catch (System.Data.SqlClient.SqlException se)
			{
				// On an SQL error the statement is closed, the error is logged and a message is
				// shown. Rows read before the error stay in the list.
				if (stmt != null)
					stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, se);
				Kernel.TorlafenMessageBox.Show(
					LangTools.LC.Localizer["Messages.DbReadError"] + se.Message,
					LangTools.LC.Localizer["Messages.SqlError"],
					MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
			}
			finally
			{
				// Runs on both success and failure: it closes the statement, ends the update and
				// refits the text column.
				if (stmt != null) stmt.Close();
				EndUpdate();
				RecalcColumnSize();
			}
		}

		/// <summary>
		/// Metoda wyszukujaca na zaladowanej liscie pracownikow, ktorych nazwiska odpowiadaja zadanemu slowu
		/// </summary>
		/// <param name="mask">Szukane w nazwiskach slowo</param>
		public void Filter(string mask)
		{
			BeginUpdate();
			TableModel.Clear();
			//wyszukiwanie dla stringa zadanego
			if (mask.Length > 0)
			{
				mask = mask.ToLower();
				foreach (Row rwItem in mBuffor)
				{
					// Splitting the lowercased markup on "<b>" and "</b>" leaves the bold name as
					// element 1. For example, "<p wrap='none'><b>nowak jan</b><br/>..." yields
					// "nowak jan", so the mask is matched case-insensitively as a substring of
					// "lastname firstname". The same holds for the selected-row markup, whose bold
					// part is also element 1.
					if (rwItem.Cells[1].Text.ToLower().Split(new string[] { "<b>", "</b>" }, StringSplitOptions.RemoveEmptyEntries)[1].Contains(mask))
					{
						TableModel.Rows.Add(rwItem);
					}
				}
			}
			else //wyswietlamy wszystkie przechowywane pozycje
			{
				foreach (Row rwItem in mBuffor)
				{
					TableModel.Rows.Add(rwItem);
				}
			}
			// Rows re-added from mBuffor may still carry the selected-color markup, so every shown
			// row is reset to the unselected format.
			RefreshSelects();
			EndUpdate();
			RecalcColumnSize();
		}

		/// <summary>
		/// Wyczyszczenie zawartości listy
		/// </summary>
		public void ClearList()
		{
			BeginUpdate();
			TableModel.Clear();
			mBuffor.Clear();
			EndUpdate();
		}
		#endregion

		#region Eventy

        /// <summary>
        /// Acts only when exactly one row is deselected or selected. The old row gets back the
        /// normal markup, and the new row gets the whole text in HighlightText color, because
        /// markup colors would otherwise override the selection fore color. Multi-row changes leave
        /// the markup as it is.
        /// </summary>
        private void OnSelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            if (e.OldSelectedIndicies.Length == 1)
            {
                Row r = e.TableModel.Rows[e.OldSelectedIndicies[0]];
                WorkerData wd = e.TableModel.Rows[e.OldSelectedIndicies[0]].Tag as WorkerData;
                r.Cells[1].Text = string.Format("<p wrap='none'><b>{0} {1}</b><br/><font color='gray'>{2}: {3}</font></p>", Kernel.GMarkupLabel.Normalize(wd.LastName), Kernel.GMarkupLabel.Normalize(wd.FirstName), string.Format("#{0:00000}", wd.WorkerID), Kernel.GMarkupLabel.Normalize(wd.Acronym));
            }
            if (e.NewSelectedIndicies.Length == 1)
            {
                Row r = e.TableModel.Rows[e.NewSelectedIndicies[0]];
                WorkerData wd = e.TableModel.Rows[e.NewSelectedIndicies[0]].Tag as WorkerData;
                // Builds an HTML hex color from the system highlight text color. For example,
                // white gives "#FFFFFF".
                string whiteSelectedColor = string.Format("#{0:X2}{1:X2}{2:X2}", System.Drawing.SystemColors.HighlightText.R, System.Drawing.SystemColors.HighlightText.G, System.Drawing.SystemColors.HighlightText.B);
                r.Cells[1].Text = string.Format("<p wrap='none'><font color='{4}'><b>{0} {1}</b><br/>{2}: {3}</font></p>", Kernel.GMarkupLabel.Normalize(wd.LastName), Kernel.GMarkupLabel.Normalize(wd.FirstName), string.Format("#{0:00000}", wd.WorkerID), Kernel.GMarkupLabel.Normalize(wd.Acronym), whiteSelectedColor);
            }
        }

		private void RecalcColumnSize()
		{
			if (textColumn1 != null)
			{
				// The text column fills the client width minus the image column and 4 pixels, but
				// is never narrower than 170. For example, 355 − 20 − 4 = 331.
				textColumn1.Width = Math.Max(ClientSize.Width - imageColumn1.Width - 4, 170);
                // Integer division gives how many 32-pixel rows fit. For example, 309 / 32 = 9, so
                // with 9 or more rows the scrollbar width is subtracted.
                if (ClientSize.Height / TableModelObj.RowHeight <= TableModelObj.Rows.Count) textColumn1.Width -= System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
            }
		}

		private void TableObjects_Resize(object sender, EventArgs e)
		{
			RecalcColumnSize();
		}

		private void RefreshSelects()
		{
			if (TableModel.Rows.Count > 0)
			{
				foreach (Row r in TableModel.Rows)
				{
					WorkerData wd = r.Tag as WorkerData;
					if (wd != null)
					{
                        r.Cells[1].Text = string.Format("<p wrap='none'><b>{0} {1}</b><br/><font color='gray'>{2}: {3}</font></p>", Kernel.GMarkupLabel.Normalize(wd.LastName), Kernel.GMarkupLabel.Normalize(wd.FirstName), string.Format("#{0:00000}", wd.WorkerID), Kernel.GMarkupLabel.Normalize(wd.Acronym));                    
					}
				}
			}
		}

        /// <summary>
        /// The condition p + 1 &lt;= Count means p is a valid index. Any larger p falls back to
        /// image 0.
        /// </summary>
        private Image GetImage(int p)
        {
            if (p + 1 <= ImageListWorkers.Images.Count)
                return ImageListWorkers.Images[p];
            else 
                return ImageListWorkers.Images[0];
        }

        /// <summary>
        /// Dispatches on mRedMode. Any value outside the enum falls back to the plain image at p.
        /// </summary>
        private System.Drawing.Image GetImageMain(int p, int id)
        {
            //p domyslne miejsce obrazka, id rekordu zawierającego obrazek
            switch (mRedMode)
            {
                case WorkerList.SpecialIconType.NoRed:
                    return GetImage(p);
                case WorkerList.SpecialIconType.Red:
                    return GetImageRed(p, id);
                case WorkerList.SpecialIconType.RedReverse:
                    return GetImageRedReverse(p, id);
                case WorkerList.SpecialIconType.Green:
                    return GetImageGreen(p, id);
                case WorkerList.SpecialIconType.ThreeColors:
                    return GetImageThreeColors(p, id);
                case WorkerList.SpecialIconType.BottomRightOnly:
                    return GetImageBottomRight(p, id);
                default:
                    return GetImage(p);
            }
        }

        /// <summary>
        /// The red icon (3) is used for workers in the second list, and image p for everyone else.
        /// </summary>
        private System.Drawing.Image GetImageRed(int p, int idMO)
        {
            if (mSecondColorWorkers != null)
            {
                if (mSecondColorWorkers.Count > 0)
                {
                    if (IsSecondColorWorker(idMO))
                        return ImageListWorkers.Images[3];
                    else
                        return ImageListWorkers.Images[p];
                }
                else
                    return ImageListWorkers.Images[p];
            }
            else
                return ImageListWorkers.Images[p];
        }

        /// <summary>
        /// Like GetImageRed, but it marks second-list workers with the green icon (2).
        /// </summary>
        private System.Drawing.Image GetImageGreen(int p, int idWorker)
        {
            if (mSecondColorWorkers != null)
            {
                if (mSecondColorWorkers.Count > 0)
                {
                    if (IsSecondColorWorker(idWorker))
                        return ImageListWorkers.Images[2];
                    else
                        return ImageListWorkers.Images[p];
                }
                else
                    return ImageListWorkers.Images[p];
            }
            else
                return ImageListWorkers.Images[p];
        }

        /// <summary>
        /// Gives the red icon to everyone not in the second list, including every worker when that
        /// list is null or empty. Second-list workers get image p.
        /// </summary>
        private System.Drawing.Image GetImageRedReverse(int p, int idMO)
        {
            if (mSecondColorWorkers != null)
            {
                if (mSecondColorWorkers.Count > 0)
                {
                    if (IsSecondColorWorker(idMO))
                        return ImageListWorkers.Images[p];
                    else
                        return ImageListWorkers.Images[3];
                }
                else
                    return ImageListWorkers.Images[3];
            }
            else
                return ImageListWorkers.Images[3];
        }

        /// <summary>
        /// Ignores p. Second-list workers get green, third-list workers get the normal icon (0),
        /// and everyone else gets gray. A worker in both lists gets green.
        /// </summary>
        private System.Drawing.Image GetImageThreeColors(int p, int idWorker)
        {
            if (mSecondColorWorkers != null)
            {
                if (mSecondColorWorkers.Count > 0 && IsSecondColorWorker(idWorker))
                    return ImageListWorkers.Images[2]; // green
            }
            if (mThirdColorWorkers != null)
            {
                if (mThirdColorWorkers.Count > 0 && IsThirdColorWorker(idWorker))
                    return ImageListWorkers.Images[0];
            }
            return ImageListWorkers.Images[1]; // gray
        }

        /// <summary>
        /// The default image is kept and only its bottom-right corner is marked: blue for the
        /// second list, red for the third; a worker in both lists gets blue.
        /// </summary>
        private System.Drawing.Image GetImageBottomRight(int p, int idWorker)
        {
            if (mSecondColorWorkers != null && mSecondColorWorkers.Count > 0 && IsSecondColorWorker(idWorker))
                return GetCornerImage(p, Color.Blue);
            if (mThirdColorWorkers != null && mThirdColorWorkers.Count > 0 && IsThirdColorWorker(idWorker))
                return GetCornerImage(p, Color.Red);
            return GetImage(p);
        }

        /// <summary>
        /// Cache of generated corner images keyed by image index and color. Nothing removes
        /// entries, so each bitmap lives as long as the control.
        /// </summary>
        private Dictionary<string, Image> mCornerImages = new Dictionary<string, Image>();

        private Image GetCornerImage(int p, Color color)
        {
            // The key joins p with the color's ARGB integer, so each index and color pair is drawn
            // only once.
            string key = p + ":" + color.ToArgb();
            Image img;
            if (!mCornerImages.TryGetValue(key, out img))
            {
                Image baseImg = GetImage(p);
                // Drawing goes onto a new Bitmap copy, so the image held in ImageListWorkers is
                // not altered.
                Bitmap bmp = new Bitmap(baseImg);
                using (Graphics g = Graphics.FromImage(bmp))
                using (Brush b = new SolidBrush(color))
                {
                    // For a 16×16 icon, size = 8 − 1 = 7, so a 7×7 square is filled at (9, 9) and
                    // covers pixels 9–15. A width of 1 gives size 0, and nothing is drawn.
                    int size = Math.Max(bmp.Width / 2, 1) - 1;
                    g.FillRectangle(b, bmp.Width - size, bmp.Height - size, size, size);
                }
                img = bmp;
                mCornerImages[key] = img;
            }
            return img;
        }


		#endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Row height 32 is the divisor used by RecalcColumnSize, and the image column width 20 is
        /// subtracted there. The icons are 16×16 at 32-bit depth.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ColumnModelObj = new XPTable.Models.ColumnModel();
            this.imageColumn1 = new XPTable.Models.ImageColumn();
            this.textColumn1 = new XPTable.Models.TextColumn();
            this.TableModelObj = new XPTable.Models.TableModel();
            this.ImageListWorkers = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ColumnModelObj
            // 
            this.ColumnModelObj.Columns.AddRange(new XPTable.Models.Column[] {
            this.imageColumn1,
            this.textColumn1});
            // 
            // imageColumn1
            // 
            this.imageColumn1.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.imageColumn1.DrawText = false;
            this.imageColumn1.Width = 20;
            // 
            // textColumn1
            // 
            this.textColumn1.Width = 175;
            // 
            // TableModelObj
            // 
            this.TableModelObj.RowHeight = 32;
            // 
            // ImageListWorkers
            // 
            this.ImageListWorkers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImageListWorkers.ImageSize = new System.Drawing.Size(16, 16);
            this.ImageListWorkers.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // WorkerList
            // 
            this.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ColumnModel = this.ColumnModelObj;
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.Size = new System.Drawing.Size(355, 309);
            this.TableModel = this.TableModelObj;
            this.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.Resize += new System.EventHandler(this.TableObjects_Resize);
            this.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnSelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

	}
}

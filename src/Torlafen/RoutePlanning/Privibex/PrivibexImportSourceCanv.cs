/*
 * A user control that lets the user choose an import source, either tab-separated clipboard text
 * or a list of delimited text files, parses it into rows of string fields and returns those rows
 * to a caller through ReadData. Files take the path OpenFileDlg → LoadFiles → LoadFile →
 * ReadStreem (with GetSep and ReadLnine) → CompareWithExist → AddToList, and each parsed
 * ImportFileInfo is kept in its ListView item's Tag. A paste takes the path ClipboardCopy →
 * LoadClipboard, and the result is held in mClipboard. Each source's flag is also an index into
 * StateImage, so Init has to run before a paste, because ClipboardCopy indexes StateImage.Images
 * directly. Every user change sets mChanged, which is exposed through FileChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.ResData;

namespace Torlafen.RoutePlanning.Privibex
{
	internal class PrivibexImportSourceCanv : UserControl, ILocalizable, ICanvas
	{
		/// <summary>
		/// Set by source switches, file adds and removals, and pastes; only the FileChanged setter
		/// clears it.
		/// </summary>
		private bool mChanged = false;
		/// <summary>
		/// Holds the result of the last paste. It stays null until a paste yields non-empty text,
		/// and each paste resets it to null first.
		/// </summary>
		private ImportFileInfo mClipboard = null;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.OpenFileDialog OpenFileDlg;
		private System.Windows.Forms.ListView LvFiles;
		private System.Windows.Forms.Button BtnAdd;
		private System.Windows.Forms.Button BtnDel;
		private DevComponents.DotNetBar.LabelX LLegOk;
		private System.Windows.Forms.ColumnHeader ColFileName;
		private DevComponents.DotNetBar.LabelX LLegNotCompatible;
		private DevComponents.DotNetBar.LabelX LLegError;
		private System.Windows.Forms.ColumnHeader ColColCount;
		private System.Windows.Forms.ColumnHeader ColRowCount;
		/// <summary>
		/// Shared by the LvFiles items, LSorce and LState; Init fills it in ImportFlag order.
		/// </summary>
		private System.Windows.Forms.ImageList StateImage;
		private System.Windows.Forms.Label LSorce;
		private System.Windows.Forms.GroupBox GBoxFile;
		private System.Windows.Forms.GroupBox GBoxClipboard;
		private DevComponents.DotNetBar.LabelX LState;
		private DevComponents.DotNetBar.LabelX LRow;
		private DevComponents.DotNetBar.LabelX LCol;
		private DevComponents.DotNetBar.ButtonX BtnClipboard;
		private System.Windows.Forms.ComboBox CBoxSorce;

		public PrivibexImportSourceCanv()
		{
			InitializeComponent();
			Localize();
			// SelectedIndex starts at -1, so this raises SelectedIndexChanged, which enables the
			// clipboard group and sets mChanged.
			CBoxSorce.SelectedIndex = 0;
		}

		#region ILocalizable Members

		/// <summary>
		/// Only the column headers and the clipboard labels are replaced; the other captions keep
		/// the designer's text, and with no localizer every caption does.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				ColFileName.Text = LC.Localizer["FleetMgr.LabelFileName"];
				ColColCount.Text = LC.Localizer["FleetMgr.LabelColCount"];
				ColRowCount.Text = LC.Localizer["FleetMgr.LabelRecLines"];
				LState.Text  = LC.Localizer["RoutePlan.NoData"];
				LCol.Text    = LC.Localizer["FleetMgr.LabelColCount"];
				LRow.Text    = LC.Localizer["FleetMgr.LabelRecLines"];
			}
		}

		#endregion

		/// <summary>
		/// Images are appended, not replaced, so the flag-to-index mapping holds only after the
		/// first call.
		/// </summary>
		public void Init()
		{
			BtnAdd.Image       = Properties.Resources.Add16;
			BtnDel.Image       = Properties.Resources.Delete16;
			LLegOk.Image       = Properties.Resources.OKCircle16;
			LLegNotCompatible.Image = Properties.Resources.WaitCircle16;
			LLegError.Image    = Properties.Resources.ErrorCircle16;

			// The order must stay Ok, NotCompatible, Error, because flags are cast straight to
			// indices into this list.
			StateImage.Images.Add(Properties.Resources.OKCircle16);
			StateImage.Images.Add(Properties.Resources.WaitCircle16);
			StateImage.Images.Add(Properties.Resources.ErrorCircle16);

			LSorce.ImageList = this.StateImage;
			// An index of -1 shows no image on the source label.
			LSorce.ImageIndex = -1;
		}

		#region Event handlers
		private void OnBtnAddClick(object sender, EventArgs e)
		{
			// The dialog allows several files, so FileNames can hold many paths; on cancel the
			// list and mChanged stay as they were.
			if (OpenFileDlg.ShowDialog() != DialogResult.OK)
				return;

			LoadFiles(OpenFileDlg.FileNames);
			mChanged = true;
		}

		private void OnBtnDelClick(object sender, EventArgs e)
		{
			// LvFiles has MultiSelect off, so this check only rejects the case where nothing is
			// selected.
			if (LvFiles.SelectedItems.Count != 1)
				return;

			LvFiles.Items.RemoveAt(LvFiles.SelectedIndices[0]);
			mChanged = true;
		}

		private void BtnClipboard_Click(object sender, EventArgs e)
		{
			ClipboardCopy();
		}


		private void CBoxSorce_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the clipboard and 1 the files, the same mapping ReadData uses.
			switch(CBoxSorce.SelectedIndex)
			{
				case 0:
					GBoxClipboard.Enabled = true;
					GBoxFile.Enabled =false;
					mChanged = true;
					break;
				case 1:
					GBoxClipboard.Enabled = false;
					GBoxFile.Enabled = true;
					mChanged = true;
					break;
				// The combo is a DropDownList with two items, so this branch runs only for -1 (no
				// selection), and mChanged is left alone.
				default:
					GBoxClipboard.Enabled = false;
					GBoxFile.Enabled = false;
					break;
			}
		}
		#endregion
		#region Files
		private void LoadFiles(string[] files)
		{
			foreach(string fName in files)
			{
				// Paths are compared as exact strings; a repeat is skipped with no message.
				if (FileExist(fName))
					continue;

				// LoadFile catches every exception itself, so failures come back as an Error flag
				// and the loop goes on to the next file.
				ImportFileInfo info = LoadFile(fName);
				// Only Ok files are checked against the list; Error files are added unchanged.
				if (info.Flag == ImportFileInfo.ImportFlag.Ok)
					CompareWithExist(info);

				AddToList(info);
			}
		}

		private ImportFileInfo LoadFile(string fName)
		{
			// ReadStreem rejects a header with fewer fields than this; for example, a 12-field
			// header gives Error and no rows.
			const int minCol = 13;
			ImportFileInfo info = new ImportFileInfo();

			info.FileName = fName;
			StreamReader str = null;
			try
			{
				// Encoding.Default is the system ANSI code page, not UTF-8.
				str = new StreamReader(fName, System.Text.Encoding.Default);
				// Files may use ';', tab or ','; the clipboard only ever uses tab.
				ReadStreem(str, info, minCol, new char[] { ';', '\t', ',' }, true);
				// Setting the reader to null after Close keeps the finally block from closing it a
				// second time.
				str.Close();
				str = null;
				// At least a header and one data row are needed.
				if (info.Values.Count < 2)
					info.Flag = ImportFileInfo.ImportFlag.Error;
			}
			catch (Exception ex)
			{
				// The failing file is still added to the list, marked Error, after the message is
				// shown.
				TorlafenMessageBox.Show(ex.Message, LC.Localizer["FleetMgr.FileParseFail"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				info.Flag = ImportFileInfo.ImportFlag.Error;
			}
			finally
			{
				if (str != null)
					str.Close();
			}
			return info;
		}

		private ImportFileInfo LoadClipboard(string cb)
		{
			const int minCol = 13;
			ImportFileInfo info = new ImportFileInfo();

			// This name is never placed in LvFiles and is not used for the duplicate check.
			info.FileName = "clipboard";

			StreamReader str = null;
			try
			{
				// The text is encoded to UTF-8 and read back with the StreamReader default, which
				// is also UTF-8, so the characters come through unchanged.
				str = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(cb)));
				ReadStreem(str, info, minCol, new char[] { '\t' }, false);
				str.Close();
				str = null;
				if (info.Values.Count < 2)
					info.Flag = ImportFileInfo.ImportFlag.Error;
			}
			catch (Exception ex)
			{
				TorlafenMessageBox.Show(ex.Message, LC.Localizer["FleetMgr.FileParseFail"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				info.Flag = ImportFileInfo.ImportFlag.Error;
			}
			finally
			{
				if (str != null)
					str.Close();
			}
			if (info.Values.Count > 0 && info.Values[0].Count < minCol)
				info.Flag = ImportFileInfo.ImportFlag.NotCompatible;
			return info;
		}

		/// <summary>
		/// The header comes in through ReadLine and fixes both the separator and the minimum field
		/// count; every later record must have at least that many fields, and more are accepted.
		/// </summary>
		private void ReadStreem(StreamReader str, ImportFileInfo result, int minCol, char[] sepTab, bool quote)
		{
			int colCount = 0;
			result.Values.Clear();
			// The flag starts as Ok, so an empty stream returns Ok with no rows, and the callers
			// then turn that into Error through their row-count check.
			result.Flag = ImportFileInfo.ImportFlag.Ok;
			if (str.EndOfStream)
				return;

			char sep;
			string line = str.ReadLine();
			// For example, with ';', tab and ',' and the header "a;b;c", ';' gives 3 parts and
			// becomes the separator for every later record.
			string[] sepLine = GetSep(line, sepTab, out sep);

			if (sepLine == null || sepLine.Length < minCol)
			{
				result.Flag = ImportFileInfo.ImportFlag.Error;
				return;
			}
			// Later records are measured against this header width, not against minCol.
			colCount = sepLine.Length;
			result.Values.Add(new List<string>(sepLine));
			
			while (!str.EndOfStream)
			{
				// Each call consumes input up to the next '\n' that is outside quotes.
				List<string> data = ReadLnine(str, sep, quote);
				if (data == null)
				{
					result.Flag = ImportFileInfo.ImportFlag.Error;
					break;
				}
				// Records with one field or none, such as blank lines, are skipped rather than
				// flagged.
				if (data.Count > 1)
				{
					// One short record marks the whole source Error and stops reading; records
					// read before it stay in Values.
					if (data.Count < colCount)
					{
						result.Flag = ImportFileInfo.ImportFlag.Error;
						break;
					}
					result.Values.Add(data);
				}
			}
		}

		/// <summary>
		/// Picks the separator that splits the header into the most parts. Ties keep the earlier
		/// one, so for "a;b,c" both ';' and ',' give 2 and ';' wins.
		/// </summary>
		private string[] GetSep(string line, char[] sepTab, out char sep)
		{
			string[] buff = null;
			string[] result = null;
			// Because maxCount starts at 0 and Split always returns at least one part, the first
			// separator always takes result, so a non-empty sepTab never yields null.
			sep = sepTab[0];
			int maxCount = 0;

			foreach(char ch in sepTab)
			{
				buff = line.Split(ch);
				if (buff.Length > maxCount)
				{
					sep = ch;
					maxCount = buff.Length;
					result = buff;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads one record character by character so quoted separators and line breaks stay inside
		/// a field. Null means the stream ended inside a quoted field; ReadStreem turns that into
		/// Error.
		/// </summary>
		private List<string> ReadLnine(StreamReader str, char sep, bool quote)
		{
			char ch;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(32);
			List<string> data = new List<string>();
			bool quoting = false;

			while (!str.EndOfStream)
			{
				// Read gives -1 only at end of stream, and the loop condition has already excluded
				// that.
				ch = (char)str.Read();
				if((ch=='\n') && (!quoting))
				{
					// Trim also drops the '\r' of a CRLF line end, which reaches here as part of
					// the last field.
					data.Add(sb.ToString().Trim());
					return data;
				}
				else if((ch=='\n')&&(quoting))
				{
					// A '\r' before this newline stays inside the field too, because Trim only
					// strips the ends of the field.
					sb.Append('\n');
					continue;
				}
				else if(ch=='"')
				{
					// With quote set, quote characters switch quoting on and off and are not kept
					// themselves; the clipboard passes false, so its quotes stay as plain text.
					if (quote)
					{
						if ((sb.Length > 0) && (sb[sb.Length-1] == '"'))
							sb.Append('"');
						quoting = !quoting;
						continue;
					}
					else
						sb.Append('"');
				}
				else if(ch==sep)
				{
					// For example, with ';' as the separator, the quoted text "x;y" becomes a
					// single field x;y.
					if (!quoting)
					{
						data.Add(sb.ToString().Trim());
						sb = new System.Text.StringBuilder(32);
					}
					else
						sb.Append(sep);

				}
				else
					sb.Append(ch);
			}
			if (quoting)
				return null;
			// A last line with no trailing '\n' is still returned as a record.
			data.Add(sb.ToString().Trim());
			return data;
		}

		/// <summary>
		/// Relies on AddToList setting the Tag of every item to its ImportFileInfo.
		/// </summary>
		private bool FileExist(string fName)
		{
			foreach (ListViewItem lvItem in LvFiles.Items)
			{
				if (((ImportFileInfo)lvItem.Tag).FileName== fName)
					return true;
			}
			return false;
		}
			

		/// <summary>
		/// For example, if an Ok file with 13 columns is already listed, a new 14-column file
		/// becomes NotCompatible even though it parsed cleanly.
		/// </summary>
		private void CompareWithExist(ImportFileInfo info)
		{
			foreach (ListViewItem lvItem in LvFiles.Items)
			{
				ImportFileInfo stored = (ImportFileInfo)lvItem.Tag;
				// Only Ok files set the expected layout; a new file is NotCompatible if its header
				// column count differs from any of them.
				if(stored.Flag != ImportFileInfo.ImportFlag.Ok)
					continue;
				// Both Values[0] reads are in range, because LoadFile leaves a file Ok only when
				// it has at least two rows.
				if (stored.Values[0].Count != info.Values[0].Count)
				{
					info.Flag = ImportFileInfo.ImportFlag.NotCompatible;
					break;
				}
			}
			if (info.Flag == 0 && info.Values[0].Count < 13)
				info.Flag = ImportFileInfo.ImportFlag.NotCompatible;
		}

		private void AddToList(ImportFileInfo info)
		{
			ListViewItem lvItem = LvFiles.Items.Add(info.FileName);
			if(info.Values.Count >0)
			{
				// For example, a 13-column header followed by 5 data rows shows 13 and 5.
				lvItem.SubItems.Add(info.Values[0].Count.ToString());
				// The record count leaves out the header row, while the clipboard label counts it.
				lvItem.SubItems.Add((info.Values.Count - 1).ToString());
			}
			else
			{
				// An Error file with no header row shows a blank column count and 0 records.
				lvItem.SubItems.Add("");
				lvItem.SubItems.Add(info.Values.Count.ToString());
			}
			// The flag value is the image index, which holds only while Init adds the images in
			// ImportFlag order.
			lvItem.ImageIndex = (int)info.Flag;
			lvItem.Tag = info;
		}
		#endregion
		#region Get Data
		/// <summary>
		/// Fills values with the header row first, then the data rows. When nothing usable is
		/// found, it shows a message and returns false. With no source selected, it returns false
		/// without changing values.
		/// </summary>
		internal bool ReadData(List<List<string>> values)
		{
			switch (CBoxSorce.SelectedIndex)
			{
				case 0:
					return ReadDataFromClipboard(values);
				case 1:
					return ReadDataFromFile(values);
				default:
					return false;
			}

		}

		private bool ReadDataFromClipboard(List<List<string>> values)
		{
			if (mClipboard == null || mClipboard.Values.Count <= 0 || mClipboard.Flag != ImportFileInfo.ImportFlag.Ok)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoImportData"], LC.Localizer["RoutePlan.Privibex_FImportTitle"], 
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			// This clear happens only after the first check passes, so an early false leaves the
			// caller's list as it was.
			values.Clear();
			// Copies the row references, so the caller's list shares row lists with mClipboard.
			values.AddRange(mClipboard.Values);

			// A single row is the header alone.
			if (values.Count <= 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoImportData"], LC.Localizer["RoutePlan.Privibex_FImportTitle"],
					MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			return true;
		}

		private bool ReadDataFromFile(List<List<string>> values)
		{
			if(LvFiles.Items.Count == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoImportFile"], LC.Localizer["RoutePlan.Privibex_FImportTitle"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			values.Clear();
			bool errorModeOn = false;
			// The first good file supplies the header row and every later file adds only its data
			// rows. Merging stops at the first file that is not Ok or has no data rows, and the
			// user may still import the files merged before it.
			foreach(ListViewItem lvItem in LvFiles.Items)
			{
				// A NotCompatible file also fails this test, so it stops the merge just as an
				// Error file does.
				ImportFileInfo info = (ImportFileInfo)lvItem.Tag;
				if(info.Flag != ImportFileInfo.ImportFlag.Ok || info.Values.Count <= 1)
				{
					errorModeOn = true;
					break;
				}
				// For example, with A Ok (header plus 3 rows), B Ok (header plus 2 rows) and C
				// Error, values ends up with A's header and 5 data rows, and the user is then
				// asked whether to continue.
				if(values.Count == 0)
					values.AddRange(info.Values);
				else
					values.AddRange(info.Values.GetRange(1, info.Values.Count-1));
			}
			// Answering Yes goes on with the rows merged so far. If the first file was the bad
			// one, values is empty and the next check shows the warning.
			if (errorModeOn && TorlafenMessageBox.Show(LC.Localizer["RoutePlan.OneErrorFile"], LC.Localizer["RoutePlan.Privibex_FImportTitle"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
				return false;
			if (values.Count <= 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoImportData"], LC.Localizer["RoutePlan.Privibex_FImportTitle"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			return true;
		}
		#endregion
		#region Clipboard
		private void ClipboardCopy()
		{
			string cbData = "";
			// Cleared first so that a failed or empty paste does not leave the previous data
			// importable.
			mClipboard = null;
			if (Clipboard.ContainsText())
			{
				cbData = Clipboard.GetText(TextDataFormat.Text);
				if (!String.IsNullOrEmpty(cbData))
					mClipboard = LoadClipboard(cbData);
			}
			mChanged = true;
			if (mClipboard == null)
			{
				// This indexes StateImage directly and needs the images that Init adds.
				LState.Image = StateImage.Images[(int)ImportFileInfo.ImportFlag.Error];
				LState.Text = LC.Localizer["RoutePlan.NoData"];
				LCol.Text = LC.Localizer["FleetMgr.LabelColCount"];
				LRow.Text = LC.Localizer["FleetMgr.LabelRecLines"];
				return;
			}
			switch (mClipboard.Flag)
			{
				case ImportFileInfo.ImportFlag.Ok:
					LState.Image = StateImage.Images[(int)ImportFileInfo.ImportFlag.Ok];
					// The state texts are fixed strings and do not go through the localizer.
					LState.Text = "Ok";
					break;
				case ImportFileInfo.ImportFlag.NotCompatible:
					LState.Image = StateImage.Images[(int)ImportFileInfo.ImportFlag.NotCompatible];
					LState.Text = "Niekompatybilny";
					break;
				default:
					LState.Image = StateImage.Images[(int)ImportFileInfo.ImportFlag.Error];
					LState.Text = "Błąd";
					break;
			}

			if (mClipboard.Values.Count > 0)
				LCol.Text = LC.Localizer["FleetMgr.LabelColCount"] + ": " + mClipboard.Values[0].Count.ToString();
			else
				LCol.Text = LC.Localizer["FleetMgr.LabelColCount"] + ": 0";
			LRow.Text = LC.Localizer["FleetMgr.LabelRecLines"] + ": " + mClipboard.Values.Count.ToString();
		}
		#endregion


		#region ICanvas Members

		/// <summary>
		/// Exposes mChanged; setting it to false is the only way it is cleared.
		/// </summary>
		public bool FileChanged
		{
			set
			{
				mChanged = value;
			}
			get
			{
				return mChanged;
			}
		}

		/// <summary>
		/// The explicit interface implementation forwards to Control.Name.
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

		/// <summary>
		/// Holds one parsed source. When Values is non-empty, Values[0] is the header row, and Flag
		/// records how the source parsed.
		/// </summary>
		private class ImportFileInfo
		{
			/// <summary>
			/// The values are used as exclusive states and as image indices, not combined.
			/// </summary>
			[Flags]
			public enum  ImportFlag : int
			{
				Ok				= 0,
				NotCompatible	= 1,
				Error			= 2
			}
			public ImportFlag Flag;
			public bool Changed;
			public List<List<string>> Values = new List<List<string>>();
			public string FileName = "";
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The components container owns StateImage, because that ImageList was created with it, so
		/// it is disposed here as well.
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
		/// LvFiles uses StateImage as its small image list, so each item's ImageIndex points at the
		/// images Init adds.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
			this.LvFiles = new System.Windows.Forms.ListView();
			this.ColFileName = new System.Windows.Forms.ColumnHeader();
			this.ColColCount = new System.Windows.Forms.ColumnHeader();
			this.ColRowCount = new System.Windows.Forms.ColumnHeader();
			this.StateImage = new System.Windows.Forms.ImageList(this.components);
			this.BtnAdd = new System.Windows.Forms.Button();
			this.BtnDel = new System.Windows.Forms.Button();
			this.LLegOk = new DevComponents.DotNetBar.LabelX();
			this.LLegNotCompatible = new DevComponents.DotNetBar.LabelX();
			this.LLegError = new DevComponents.DotNetBar.LabelX();
			this.LSorce = new System.Windows.Forms.Label();
			this.GBoxFile = new System.Windows.Forms.GroupBox();
			this.GBoxClipboard = new System.Windows.Forms.GroupBox();
			this.LRow = new DevComponents.DotNetBar.LabelX();
			this.LCol = new DevComponents.DotNetBar.LabelX();
			this.BtnClipboard = new DevComponents.DotNetBar.ButtonX();
			this.LState = new DevComponents.DotNetBar.LabelX();
			this.CBoxSorce = new System.Windows.Forms.ComboBox();
			this.GBoxFile.SuspendLayout();
			this.GBoxClipboard.SuspendLayout();
			this.SuspendLayout();
			// 
			// OpenFileDlg
			// 
			this.OpenFileDlg.DefaultExt = "*.csv";
			this.OpenFileDlg.Filter = "Plik zleceń (*.csv)|*.csv|Plik tekstowy (*.txt)|*.txt";
			this.OpenFileDlg.Multiselect = true;
			this.OpenFileDlg.Title = "Wybierz plik(i) zleceń do importu";
			// 
			// LvFiles
			// 
			this.LvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.LvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColFileName,
				this.ColColCount,
				this.ColRowCount});
			this.LvFiles.FullRowSelect = true;
			this.LvFiles.GridLines = true;
			this.LvFiles.HideSelection = false;
			this.LvFiles.Location = new System.Drawing.Point(6, 19);
			this.LvFiles.MultiSelect = false;
			this.LvFiles.Name = "LvFiles";
			this.LvFiles.Size = new System.Drawing.Size(672, 264);
			this.LvFiles.SmallImageList = this.StateImage;
			this.LvFiles.TabIndex = 0;
			this.LvFiles.UseCompatibleStateImageBehavior = false;
			this.LvFiles.View = System.Windows.Forms.View.Details;
			// 
			// ColFileName
			// 
			this.ColFileName.Text = "Nazwa pliku";
			this.ColFileName.Width = 475;
			// 
			// ColColCount
			// 
			this.ColColCount.Text = "Kolumn";
			this.ColColCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ColColCount.Width = 75;
			// 
			// ColRowCount
			// 
			this.ColRowCount.Text = "Rekordów";
			this.ColRowCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ColRowCount.Width = 70;
			// 
			// StateImage
			// 
			this.StateImage.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.StateImage.ImageSize = new System.Drawing.Size(16, 16);
			this.StateImage.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// BtnAdd
			// 
			this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnAdd.Location = new System.Drawing.Point(684, 19);
			this.BtnAdd.Name = "BtnAdd";
			this.BtnAdd.Size = new System.Drawing.Size(24, 24);
			this.BtnAdd.TabIndex = 1;
			this.BtnAdd.UseVisualStyleBackColor = true;
			this.BtnAdd.Click += new System.EventHandler(this.OnBtnAddClick);
			// 
			// BtnDel
			// 
			this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnDel.Location = new System.Drawing.Point(684, 49);
			this.BtnDel.Name = "BtnDel";
			this.BtnDel.Size = new System.Drawing.Size(24, 24);
			this.BtnDel.TabIndex = 3;
			this.BtnDel.UseVisualStyleBackColor = true;
			this.BtnDel.Click += new System.EventHandler(this.OnBtnDelClick);
			// 
			// LLegOk
			// 
			this.LLegOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LLegOk.BackgroundStyle.Class = "";
			this.LLegOk.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LLegOk.Location = new System.Drawing.Point(6, 290);
			this.LLegOk.Name = "LLegOk";
			this.LLegOk.Size = new System.Drawing.Size(115, 23);
			this.LLegOk.TabIndex = 4;
			this.LLegOk.Text = " Plik OK";
			// 
			// LLegNotCompatible
			// 
			this.LLegNotCompatible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LLegNotCompatible.BackgroundStyle.Class = "";
			this.LLegNotCompatible.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LLegNotCompatible.Location = new System.Drawing.Point(164, 290);
			this.LLegNotCompatible.Name = "LLegNotCompatible";
			this.LLegNotCompatible.Size = new System.Drawing.Size(115, 23);
			this.LLegNotCompatible.TabIndex = 5;
			this.LLegNotCompatible.Text = " Niekompatybilny";
			// 
			// LLegError
			// 
			this.LLegError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LLegError.BackgroundStyle.Class = "";
			this.LLegError.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LLegError.Location = new System.Drawing.Point(322, 290);
			this.LLegError.Name = "LLegError";
			this.LLegError.Size = new System.Drawing.Size(115, 23);
			this.LLegError.TabIndex = 6;
			this.LLegError.Text = " Plik błędny";
			// 
			// LSorce
			// 
			this.LSorce.AutoSize = true;
			this.LSorce.Location = new System.Drawing.Point(3, 21);
			this.LSorce.Name = "LSorce";
			this.LSorce.Size = new System.Drawing.Size(79, 13);
			this.LSorce.TabIndex = 7;
			this.LSorce.Text = "Źródło importu:";
			// 
			// GBoxFile
			// 
			this.GBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GBoxFile.Controls.Add(this.LvFiles);
			this.GBoxFile.Controls.Add(this.BtnAdd);
			this.GBoxFile.Controls.Add(this.LLegError);
			this.GBoxFile.Controls.Add(this.BtnDel);
			this.GBoxFile.Controls.Add(this.LLegNotCompatible);
			this.GBoxFile.Controls.Add(this.LLegOk);
			this.GBoxFile.Location = new System.Drawing.Point(3, 136);
			this.GBoxFile.Name = "GBoxFile";
			this.GBoxFile.Size = new System.Drawing.Size(714, 319);
			this.GBoxFile.TabIndex = 9;
			this.GBoxFile.TabStop = false;
			this.GBoxFile.Text = "Import z plików";
			// 
			// GBoxClipboard
			// 
			this.GBoxClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.GBoxClipboard.Controls.Add(this.LRow);
			this.GBoxClipboard.Controls.Add(this.LCol);
			this.GBoxClipboard.Controls.Add(this.BtnClipboard);
			this.GBoxClipboard.Controls.Add(this.LState);
			this.GBoxClipboard.Location = new System.Drawing.Point(3, 70);
			this.GBoxClipboard.Name = "GBoxClipboard";
			this.GBoxClipboard.Size = new System.Drawing.Size(714, 58);
			this.GBoxClipboard.TabIndex = 10;
			this.GBoxClipboard.TabStop = false;
			this.GBoxClipboard.Text = "Import ze schowka";
			// 
			// LRow
			// 
			this.LRow.BackgroundStyle.Class = "";
			this.LRow.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LRow.Location = new System.Drawing.Point(322, 22);
			this.LRow.Name = "LRow";
			this.LRow.Size = new System.Drawing.Size(115, 23);
			this.LRow.TabIndex = 8;
			this.LRow.Text = "-Rekordów";
			// 
			// LCol
			// 
			this.LCol.BackgroundStyle.Class = "";
			this.LCol.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LCol.Location = new System.Drawing.Point(164, 22);
			this.LCol.Name = "LCol";
			this.LCol.Size = new System.Drawing.Size(115, 23);
			this.LCol.TabIndex = 7;
			this.LCol.Text = "-Kolumn";
			// 
			// BtnClipboard
			// 
			this.BtnClipboard.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnClipboard.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnClipboard.Location = new System.Drawing.Point(630, 22);
			this.BtnClipboard.Name = "BtnClipboard";
			this.BtnClipboard.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
			this.BtnClipboard.Size = new System.Drawing.Size(78, 23);
			this.BtnClipboard.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnClipboard.TabIndex = 6;
			this.BtnClipboard.Text = "Wklej";
			this.BtnClipboard.Click += new System.EventHandler(this.BtnClipboard_Click);
			// 
			// LState
			// 
			this.LState.BackgroundStyle.Class = "";
			this.LState.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LState.Location = new System.Drawing.Point(6, 22);
			this.LState.Name = "LState";
			this.LState.Size = new System.Drawing.Size(115, 23);
			this.LState.TabIndex = 5;
			this.LState.Text = "-Stan";
			// 
			// CBoxSorce
			// 
			this.CBoxSorce.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxSorce.FormattingEnabled = true;
			this.CBoxSorce.Items.AddRange(new object[] {
				"Schowek",
				"Pliki CSV"});
			this.CBoxSorce.Location = new System.Drawing.Point(3, 43);
			this.CBoxSorce.Name = "CBoxSorce";
			this.CBoxSorce.Size = new System.Drawing.Size(174, 21);
			this.CBoxSorce.TabIndex = 11;
			this.CBoxSorce.SelectedIndexChanged += new System.EventHandler(this.CBoxSorce_SelectedIndexChanged);
			// 
			// PrivibexImportSourceCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CBoxSorce);
			this.Controls.Add(this.GBoxClipboard);
			this.Controls.Add(this.GBoxFile);
			this.Controls.Add(this.LSorce);
			this.Name = "PrivibexImportSourceCanv";
			this.Size = new System.Drawing.Size(720, 458);
			this.GBoxFile.ResumeLayout(false);
			this.GBoxClipboard.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}

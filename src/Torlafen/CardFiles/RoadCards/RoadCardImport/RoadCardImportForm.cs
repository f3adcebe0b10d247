using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.RoadCards.RoadCardImport
{
    /// <summary>
    /// Chooses the CSV file of costs to import and which cost field each of its columns holds
    /// (Number, SapDescription, FkAccount, Type); ColumnOrder names them in the file's column
    /// order, as the web API's importCosts reads them. A header equal to a field name is chosen
    /// for it at once, else the fields go in their own order.
    /// </summary>
    public class RoadCardImportForm : Form
    {
        private static readonly string[] Fields = { "Number", "SapDescription", "FkAccount", "Type" };

        private readonly TextBox TBoxFile = new TextBox();
        private readonly Button BtnFile = new Button();
        private readonly TableLayoutPanel Table = new TableLayoutPanel();
        private readonly Button BtnOk = new Button();
        private readonly Button BtnCancel = new Button();
        private readonly List<ComboBox> mCombos = new List<ComboBox>();

        public RoadCardImportForm()
        {
            Text = "Import";
            Width = 480;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            TBoxFile.Width = 360;
            TBoxFile.ReadOnly = true;
            BtnFile.Text = "...";
            BtnFile.Width = 30;
            BtnFile.Click += (s, e) => ChooseFile();
            top.Controls.Add(TBoxFile);
            top.Controls.Add(BtnFile);
            Table.Dock = DockStyle.Fill;
            Table.ColumnCount = 2;
            Table.AutoScroll = true;
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            BtnCancel.Text = LC.Localizer != null ? LC.Localizer["Common.Cancel"] : "Cancel";
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnOk.Text = LC.Localizer != null ? LC.Localizer["Common.OK"] : "OK";
            BtnOk.Click += (s, e) => Accept();
            bottom.Controls.Add(BtnCancel);
            bottom.Controls.Add(BtnOk);
            Controls.Add(Table);
            Controls.Add(bottom);
            Controls.Add(top);
            CancelButton = BtnCancel;
        }

        public string Filepath { get; private set; }

        public string[] ColumnOrder { get; private set; }

        private void ChooseFile()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "CSV (*.csv)|*.csv|*.*|*.*" })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    SetFile(dlg.FileName);
            }
        }

        /// <summary>Reads the file's first line and offers a field for each of its columns.</summary>
        public void SetFile(string path)
        {
            string first = File.ReadLines(path).FirstOrDefault() ?? "";
            string[] header = first.Split(first.Contains(';') ? ';' : ',');
            TBoxFile.Text = path;
            Table.Controls.Clear();
            mCombos.Clear();
            for (int i = 0; i < header.Length; i++)
            {
                ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
                combo.Items.Add("");
                combo.Items.AddRange(Fields);
                int named = Array.FindIndex(Fields, f => string.Equals(f, header[i].Trim(), StringComparison.OrdinalIgnoreCase));
                combo.SelectedIndex = named >= 0 ? named + 1 : (i < Fields.Length ? i + 1 : 0);
                Table.Controls.Add(new Label { Text = header[i].Trim(), AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                Table.Controls.Add(combo, 1, i);
                mCombos.Add(combo);
            }
        }

        /// <summary>The number and the type must each be given a column.</summary>
        private void Accept()
        {
            string[] order = mCombos.Select(c => (string)c.SelectedItem).ToArray();
            if (string.IsNullOrEmpty(TBoxFile.Text) || !order.Contains("Number") || !order.Contains("Type"))
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoImportFile"], Text, MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return;
            }
            Filepath = TBoxFile.Text;
            ColumnOrder = order;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

/*
 * Read-only window that shows the XML stored in a fuel buy transaction's Details. The transaction
 * constructor first builds the form through the parameterless one. It then parses Details and
 * writes the re-serialized document into a docked multiline text box.
 */
#region Using Directives

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Torlafen.LangTools;
using Torlafen.Utils.CommonClasses.Fleet;

#endregion

namespace Torlafen.CardFiles.Solrinia {
    public class FSolriniaXML : Form, ILocalizable {
        private IContainer components;
        private TextBox TBoxXML;

        public FSolriniaXML() {
            InitializeComponent();
            Localize();
        }

        public FSolriniaXML(FuelBuyTransaction trans)
            : this() {
            SetContent(trans);
        }

        private void SetContent(FuelBuyTransaction trans) {
            // A null transaction leaves the text box empty.
            if (trans == null) {
                return;
            }

            var doc = new XmlDocument();
            // With no resolver, external DTDs or entities that the XML refers to are not fetched
            // while loading.
            doc.XmlResolver = null;
            var sw = new System.IO.StringWriter();

            // LoadXml throws on malformed Details, and the exception propagates out of the
            // constructor.
            doc.LoadXml(trans.Details);
            doc.Save(sw);

            TBoxXML.Text = sw.ToString();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ILocalizable Members

        public void Localize() {
            if (LC.Localizer != null) {
                Text = LC.Localizer["CardFiles.ViewXmlTitle"]; //"Podgląd xml";
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            TBoxXML = new TextBox();
            SuspendLayout();
            // 
            // TBoxXML
            // 
            TBoxXML.Dock = DockStyle.Fill;
            TBoxXML.Location = new Point(0, 0);
            TBoxXML.Multiline = true;
            TBoxXML.Name = "TBoxXML";
            TBoxXML.ReadOnly = true;
            TBoxXML.ScrollBars = ScrollBars.Vertical;
            TBoxXML.Size = new Size(504, 482);
            TBoxXML.TabIndex = 12;
            // 
            // FSolriniaXML
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            ClientSize = new Size(504, 482);
            Controls.Add(TBoxXML);
            DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FSolriniaXML";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Podgląd xml";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

/*
 * Renders part of a byte array as a read-only hex dump followed by a text line, in a fixed-size
 * dialog. Callers pass the buffer, start offset and count to SetBuff, then show the form. Its
 * Shown handler builds the text once from those three fields. The array is held by reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace Torlafen.Service
{
	public class BinDataView : System.Windows.Forms.Form
	{
        private byte[] mDataBuff;
        private int mShowFrom;
        private int mShowCnt;

        private System.ComponentModel.IContainer components = null;
        private TextBox TxMemo;

		private void DataView_Shown(object sender, System.EventArgs e)
		{
            // The text is built on the first showing, so SetBuff must be called before Show or
            // ShowDialog.
            SetupMemo();
		}

        public BinDataView ()
		{
			InitializeComponent();
			mDataBuff = null;
            mShowCnt = 0;
            mShowFrom = 0;
		}

        public void SetBuff(byte[] buff, int start, int cnt)
        {
            if(buff == null)
            {
                throw new ArgumentNullException("Null reference to buffer object.");
            }

            // Rejects ranges past the array end, e.g. start 10 and count 8 on a 16-byte array.
            if(start + cnt > buff.Length)
            {
                throw new ArgumentException("Invalid count or start value.");
            }

            mDataBuff = buff;
            mShowCnt = cnt;
            mShowFrom = start;
        }

        private void SetupMemo()
        {
            // Without SetBuff, the text box stays empty.
            if(mDataBuff == null)
            {
                return;
            }
            StringBuilder sb = new StringBuilder(2048);

            for(int i=mShowFrom; i<mShowFrom+mShowCnt; i++)
            {
                // Starts a row every 16 bytes, labelled with the absolute offset: start 20, count
                // 40 gives rows 0014, 0024, 0034.
                if((i-mShowFrom)%16 == 0)
                {
                    if(i == mShowFrom)
                    {
                        sb.AppendFormat("{0:X4}: ", i);
                    }
                    else
                    {
                        sb.AppendFormat("\r\n{0:X4}: ", i);
                    }
                }
                sb.AppendFormat(" {0:X2}", mDataBuff[i]);
            }
            sb.Append("\r\n\r\nText:\r\n");
            for(int i=mShowFrom; i<mShowFrom+mShowCnt; i++)
            {
                char ch = (char) mDataBuff[i];
                // Bytes outside 0x21–0x7E, including space, show as a dot.
                if(ch < '!' || ch > '~')
                {
                    ch = '.';
                }
                sb.Append(ch);
            }

            TxMemo.Text = sb.ToString();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BinDataView));
            this.TxMemo = new TextBox();
            this.SuspendLayout();
            // 
            // TxMemo
            // 
            this.TxMemo.Font = new Font("Courier New", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.TxMemo.Location = new Point(12, 12);
            this.TxMemo.Multiline = true;
            this.TxMemo.Name = "TxMemo";
            this.TxMemo.ReadOnly = true;
            this.TxMemo.ScrollBars = ScrollBars.Vertical;
            this.TxMemo.Size = new Size(658, 542);
            this.TxMemo.TabIndex = 0;
            // 
            // BinDataView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(682, 566);
            this.Controls.Add(this.TxMemo);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "DataView";
            this.Shown += new EventHandler(this.DataView_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
	}
}

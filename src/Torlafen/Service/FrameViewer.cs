/*
 * Base class for the frame viewers: it turns a byte buffer into ListView rows and provides text
 * formatters for those rows. SetupContent reads frames one after another from the buffer, calling
 * the overridable CreateFrame for a fresh frame and AddFrame to add its row, so a subclass
 * supplies both plus its own columns. The protected mLvReport is the single ListView shared with
 * subclasses, which fill it through NewColumnHeader and the formatting helpers. Most helpers join
 * values with dashes and mark missing nullable entries with a placeholder.
 */
using System.Text;
using System.Windows.Forms;

using Torlafen.SharedObj;

namespace Torlafen.Service
{
	class FrameViewer
	{
		protected ListView mLvReport;

		public FrameViewer(ListView lv)
		{
			mLvReport = lv;
		}

		/// <summary>
		/// Reads frames until FromStream returns false. A frame is parsed only when CheckFrame
		/// passes, yet every frame read is passed to AddFrame, so unparsed frames still appear with
		/// their status. A fresh frame is created on each loop so each row's Tag holds its own
		/// object. The base CreateFrame returns null, so a subclass must override it or the first
		/// FromStream call throws.
		/// </summary>
		public void SetupContent(byte[] data)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
			ms.Seek(0, System.IO.SeekOrigin.Begin);

			IFrame frm = CreateFrame();
			while (frm.FromStream(ms))
			{
				if (frm.CheckFrame())
				{
					frm.Parse();
				}
				AddFrame(frm);

				frm = CreateFrame();
			}//while(frm.FromStream())
		}//SetupContent

		/// <summary>
		/// The column is named "Col" plus its index, so index 3 gives "Col3", and its display index
		/// is that same number.
		/// </summary>
		protected ColumnHeader NewColumnHeader(int ndx, string caption, int width, HorizontalAlignment align)
		{
			ColumnHeader ch = new ColumnHeader()
			{
				DisplayIndex = ndx,
				Name = "Col" + ndx.ToString(),
				Text = caption,
				Width = width,
				TextAlign = align
			};
			return ch;
		}//NewColumnHeader

		/// <summary>
		/// The mask starts at 0x80 and shifts right, so bits come out most significant first: 0x05
		/// gives "00000101".
		/// </summary>
		protected string As8Bits(byte value)
		{
			string msg = "";
			byte mask = 0x80;
			for (int i = 0; i < 8; ++i)
			{
				msg += (((value & mask) == mask) ? '1' : '0');
				mask >>= 1;
			}
			return msg;
		}//As8Bits

		/// <summary>
		/// Each entry gives one character, with '#' for a missing one: {true, null, false} gives
		/// "1#0".
		/// </summary>
		protected string AsBits(bool?[] value)
		{
			string msg = "";
			for (int i = 0; i < value.Length; i++)
			{
				msg += (value[i].HasValue ? (value[i].Value ? '1' : '0') : '#');
			}//for
			return msg;
		}//AsBits

		/// <summary>
		/// Bytes become two-digit uppercase hex joined by dashes, so {0x0A, 0xFF} gives "0A-FF"; an
		/// empty array gives an empty string.
		/// </summary>
		protected string AsString(byte[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 3);
			foreach (byte b in data)
			{
				if (sb.Length == 0)
					sb.Append(b.ToString("X2"));
				else
					sb.AppendFormat("-{0}", b.ToString("X2"));
			}
			return sb.ToString();
		}//AsString

		/// <summary>
		/// A missing entry becomes four spaces; the first placeholder also makes the buffer
		/// non-empty, so {null, 7} gives "    -7".
		/// </summary>
		protected string AsString(ushort?[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 5);
			for (int i = 0; i < data.Length; ++i)
			{
				if (sb.Length == 0)
				{
					if(data[i].HasValue)
						sb.Append(data[i].Value);
					else
						sb.Append("    ");
				}
				else
				{
					if(data[i].HasValue)
						sb.AppendFormat("-{0}", data[i].Value);
					else
						sb.Append("-    ");
				}
			}
			return sb.ToString();
		}//AsString

		protected string AsString(uint?[] data)
		{
			// Each value is converted to ushort? so that the ushort formatter can render it.
			ushort?[] v = new ushort?[data.Length];
			for (int i = 0; i < data.Length; ++i)
				v[i] = (ushort?)data[i];
			return AsString(v);
		}//AsString

		/// <summary>
		/// Values with one decimal joined by dashes, a missing one as "#": {21.5, null} gives "21.5-#".
		/// </summary>
		protected string AsString(double?[] data)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < data.Length; ++i)
			{
				if (i > 0)
					sb.Append("-");
				sb.Append(data[i].HasValue ? data[i].Value.ToString("F1") : "#");
			}
			return sb.ToString();
		}//AsString

		/// <summary>
		/// Values are unpadded uppercase hex, so {255, null} gives "FF-#".
		/// </summary>
		protected string AsString(long?[] data)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				if (sb.Length == 0)
				{
					if (data[i].HasValue)
						sb.Append(data[i].Value.ToString("X"));
					else
						sb.Append("#");

				}
				else
				{
					if (data[i].HasValue)
						sb.AppendFormat("-{0}", data[i].Value.ToString("X"));
					else
						sb.Append("-#");
				}
			}
			return sb.ToString();
		}//AsString

		/// <summary>
		/// Values are divided by diff unless it is exactly 1 and are joined by semicolons: {25, 40}
		/// with diff 10 gives "2.5;4". A missing entry adds nothing itself, except a single space
		/// when the text is still empty, so {null, 5} gives " ;5" and {5, null} gives "5;".
		/// </summary>
		protected string CanFormat(long?[] data, float diff)
		{
			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < data.Length; ++i)
			{
				if (sb.Length > 0)
					sb.Append(";");
				if (data[i].HasValue)
				{
					if (diff != 1.0f)
						sb.AppendFormat("{0}", data[i].Value / diff);
					else
						sb.AppendFormat("{0}", data[i].Value);

				}//if (data[i].HasValue)
				else
					if (sb.Length == 0)
						sb.Append(" ");

			}//for (int i < data.Length)

			return sb.ToString();

		}//CanFormat

		/// <summary>
		/// Returns one sub-item per entry, scaled as in CanFormat, with empty text for a missing
		/// entry; the entry at index 7 shows "-" whenever it is negative, whatever diff is.
		/// </summary>
		protected ListViewItem.ListViewSubItem[] CanFormatTab(long?[] data, float diff)
		{
			ListViewItem.ListViewSubItem[] res = new ListViewItem.ListViewSubItem[data.Length];

			for (int i = 0; i < data.Length; ++i)
			{
				res[i] = new ListViewItem.ListViewSubItem();
				if (data[i].HasValue)
				{
					if (i == 7 && data[i].Value < 0)
					{
						res[i].Text = "-";
					}
					else
						if (diff != 1.0f)
							res[i].Text = (data[i].Value / diff).ToString();
						else
							res[i].Text = data[i].Value.ToString();

				}//if (data[i].HasValue)
				else
					res[i].Text = "";
			}//for (int i < data.Length)
			return res;
		}//CanFormatTab

		/// <summary>
		/// Same layout as the double?[] overload: one decimal, dashes between values, "#" for a
		/// missing value.
		/// </summary>
		protected string AsString(float?[] data)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < data.Length; ++i)
			{
				if (sb.Length == 0)
				{
					if (data[i].HasValue)
						sb.Append(data[i].Value.ToString("F1"));
					else
						sb.Append("#");
				}
				else
				{
					if (data[i].HasValue)
						sb.AppendFormat("-{0}", data[i].Value.ToString("F1"));
					else
						sb.Append("-#");
				}
			}//for (int i < data.Length)
			return sb.ToString();
		}//AsString

		/// <summary>
		/// Each short becomes four-digit hex, a negative one shown by its 16-bit pattern: {-1, 16}
		/// gives "FFFF-0010".
		/// </summary>
		protected string AsString(short[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 5);
			foreach (short v in data)
			{
				if (sb.Length == 0)
					sb.Append(v.ToString("X4"));
				else
					sb.AppendFormat("-{0}", v.ToString("X4"));
			}//foreach(short v in data)
			return sb.ToString();
		}//AsString

		/// <summary>
		/// Works like the byte[] overload, but a missing entry shows as "##" in place of two hex
		/// digits.
		/// </summary>
		protected string AsString(byte?[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 3);
			for (int i = 0; i < data.Length; ++i)
				if (sb.Length == 0)
				{
					if (data[i].HasValue)
						sb.Append(data[i].Value.ToString("X2"));
					else
						sb.Append("##");
				}
				else
				{
					if (data[i].HasValue)
						sb.AppendFormat("-{0}", data[i].Value.ToString("X2"));
					else
						sb.Append("-##");
				}
			return sb.ToString();
		}//AsString

		/// <summary>
		/// Values are decimal here, not hex, with "#" for a missing one: {12, null} gives "12-#".
		/// </summary>
		protected string AsString(ulong?[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 5);
			for (int i = 0; i < data.Length; ++i)
				if (sb.Length == 0)
				{
					if (data[i].HasValue)
						sb.Append(data[i].Value.ToString());
					else
						sb.Append("#");
				}
				else
				{
					if (data[i].HasValue)
						sb.AppendFormat("-{0}", data[i].Value.ToString());
					else
						sb.Append("-#");
				}
			return sb.ToString();
		}//AsString

		/// <summary>
		/// The base defaults create no frame and add no row; subclasses override both.
		/// </summary>
		protected virtual IFrame CreateFrame() { return null; }

		protected virtual void AddFrame(IFrame frame) { }

	}//class FrameViewer
}//namespace Torlafen.Service

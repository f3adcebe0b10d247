using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// A password box whose value is read and set as a SecureString (SecureText).
    /// </summary>
    public class SecureTextBox : TextBox
    {
        public SecureTextBox()
        {
            UseSystemPasswordChar = true;
        }

        /// <summary>Whether pasting into the box asks the user first (callers turn it off).</summary>
        public bool ShowDialogWhenPasting { get; set; }

        /// <summary>The text typed, as a read-only SecureString.</summary>
        public SecureString SecureText
        {
            get
            {
                SecureString s = new SecureString();
                foreach (char c in Text)
                    s.AppendChar(c);
                s.MakeReadOnly();
                return s;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    Text = "";
                    return;
                }
                IntPtr p = Marshal.SecureStringToGlobalAllocUnicode(value);
                try
                {
                    Text = Marshal.PtrToStringUni(p, value.Length);
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(p);
                }
            }
        }
    }
}

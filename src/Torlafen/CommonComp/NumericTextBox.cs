namespace Torlafen.CommonComp
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

    /// <summary>
    /// Accepts digits plus '.', ',' and '-'. Keys are filtered in OnKeyDown, WM_PASTE in WndProc,
    /// and OnTextChanged rechecks text from any source. Only the character set is checked, not
    /// where or how often separators and the sign appear, so "1-2.,3" passes.
    /// </summary>
    [System.ComponentModel.Description("A TextBox that only allows digits to be entered.")]
    public class NumericTextBox : TextBox
	{
      #region Events
      [Description("Occurs whenever a KeyDown event is suppressed.")]
      [Category("Behavior")]
      public event EventHandler<KeyRejectedEventArgs> KeyRejected;
      
      [Description("Occurs whenever a paste attempt is suppressed.")]
      [Category("Behavior")]
      public event EventHandler<PasteEventArgs> PasteRejected;
      #endregion

      #region Defaults & Constants
      /// <summary>
      /// Win32 paste message id, intercepted in WndProc.
      /// </summary>
      public const int WM_PASTE = 0x0302;
      #endregion
      #region Constructors
      public NumericTextBox()
			: base()
			{
				// Must match the DefaultValue on TextAlign, or the designer will serialize or
				// reset the wrong alignment.
				this.TextAlign = HorizontalAlignment.Right;
			}
      #endregion

      #region First Solution for NumericTextBox
      /// <summary>
      /// DefaultValue only steers designer serialization and Reset; nothing here sets Text to "0".
      /// The override exists only to carry these attributes.
      /// </summary>
      [DefaultValue("0")]
	  [Category("Appearance")]
	  [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	  public override string Text
	  {
		  get
		  {
			  return base.Text;
		  }
		  set
		  {
			  base.Text = value;
		  }
	  }
	  #endregion
	  #region TextAlign
	  [DefaultValue(typeof(System.Windows.Forms.HorizontalAlignment), "Right")]
	  [Category("Appearance")]
	  public new System.Windows.Forms.HorizontalAlignment TextAlign
	  {
		  get
		  {
			  return base.TextAlign;
		  }
		  set
		  {
			  base.TextAlign = value;
		  }
	  }
		#endregion
      #region Event Methods
      /// <summary>
      /// Selecting everything on focus makes the first typed key replace the whole value.
      /// </summary>
      protected override void OnGotFocus(System.EventArgs e)
    	{
    		// Automatically SELECT ALL when Focus is gained
    		this.SelectAll();
    		
    		base.OnGotFocus(e);
    	}

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
    	{
    		// Just checking here for keystrokes that interest US, 
    		// the rest is up to the base event (which already knows them all).
    		bool dontPassItOn = true;
    		
    		// Covers top-row and keypad digits, keypad Decimal and Subtract, comma and the main
    		// minus key, and the main-keyboard period key. Only Shift alone rejects a
    		// key; Ctrl or Alt combinations still count as numbers.
    		bool isNumber 	= ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 
								|| e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9
								|| e.KeyCode == Keys.Decimal
								|| e.KeyCode == Keys.Subtract
								|| e.KeyCode == Keys.Oemcomma
								|| e.KeyCode == Keys.OemPeriod
								|| e.KeyCode == Keys.OemMinus
								) && (e.Modifiers != Keys.Shift));
			bool isSelectAll 	= (e.KeyCode == Keys.A && e.Modifiers == Keys.Control);
			// Ctrl+V passes here; the clipboard content is checked separately when WM_PASTE
			// arrives.
			bool isEditKey 	= (e.KeyCode == Keys.Z && e.Modifiers == Keys.Control 
							|| e.KeyCode == Keys.X && e.Modifiers == Keys.Control
							|| e.KeyCode == Keys.C && e.Modifiers == Keys.Control
							|| e.KeyCode == Keys.V && e.Modifiers == Keys.Control
							|| e.KeyCode == Keys.Delete
							|| e.KeyCode == Keys.Back);
			// Any modifier is allowed, so Shift+arrow selection keeps working.
			bool isMoveKey 	= (e.KeyCode == Keys.Up
							|| e.KeyCode == Keys.Right
							|| e.KeyCode == Keys.Down 
							|| e.KeyCode == Keys.Left
							|| e.KeyCode == Keys.Home
							|| e.KeyCode == Keys.End);
			
			// Every key not listed is suppressed, Ctrl+A included; Ctrl+A is carried out here by
			// selecting all instead.
			if ( isNumber || isEditKey || isMoveKey )
			{
				dontPassItOn = false;
			}
			else 
			{
				if ( isSelectAll )
				{
					this.SelectAll();
				}
			}
			
			if ( dontPassItOn )
			{
				// In a suppressed situation, the event is marked as being handled,
				// stopping subsequent events from acting on it
				e.SuppressKeyPress = true;
				e.Handled = true;
				
				// Ctrl+A is suppressed but is not reported as rejected.
				if ( ! isSelectAll )
				{
					OnKeyRejected(new KeyRejectedEventArgs(e.KeyCode));
				}
			}
			else
			{	// Key isn't filtered so pass it on to the Base event.
				// KeyDown subscribers only ever see accepted keys; rejected ones surface through
				// KeyRejected instead.
				base.OnKeyDown(e);
			}
		}
       #endregion
      #region Extra Event Methods
      /// <summary>
      /// CheckText
      /// </summary>
      // Second (final) step - handling the OnTextChanged event allows us 
      // to intercept text changes from ALL SOURCES (paste, keypress, etc).
      protected override void OnTextChanged(EventArgs e)
		{
			// Empty text counts as bad, so clearing the box does not raise TextChanged.
			bool badContent = false;
				
			if (String.IsNullOrEmpty(this.Text))
				badContent = true;

			string pureText = this.Text;
			
			for(int i=0; i<pureText.Length;i++)
			{
				char thisCharacter = pureText[i];
				// Same character set as CheckPasteValid; change both together.
				if(!Char.IsDigit(thisCharacter) && thisCharacter != '.' && thisCharacter != ',' && thisCharacter != '-') 
				{ 
					badContent = true; 
					break; 
				}
			}
			
			// The text is not reverted. Only the selection changes, and TextChanged subscribers
			// are not notified.
			if ( badContent )
			{
		      // This event will select everything when called, 
		      // which will prevent any editing happening.
				this.SelectAll();
			}
			else 
			{
				base.OnTextChanged(e);
			}
		}
      /// <summary>
      /// Paste: See further information at http://msdn2.microsoft.com/en-us/library/ms644921.aspx
      /// </summary>
      protected override void WndProc(ref Message m)
      {
      	switch (m.Msg) 
        {
        	case WM_PASTE:
        	    // We'll check the paste ourselves, canceling the default action.
                PasteEventArgs paste = CheckPasteValid();
                // Returning without calling base.WndProc means the edit control never performs the
                // paste.
                if ( paste.RejectReason != PasteRejectReasons.Accepted )
                {
                    m.Result = IntPtr.Zero;
                    OnPasteRejected(paste);
                    break;
                }
                // Paste accepted. Allow the base class method for WM_PASTE to be called.
                goto default;
                
            default:
                // Let the base class handle the message.
                base.WndProc(ref m);
                break;
        }
      }

	  /// <summary>
      /// Check: http://msdn2.microsoft.com/en-us/library/kx89s344.aspx
      /// </summary>
      /// <returns>PasteEventArgs containing outcome details, and input data.</returns>
      private PasteEventArgs CheckPasteValid()
      {
          PasteRejectReasons reason = PasteRejectReasons.Accepted;
          string currentContent = this.Text;

          string clipboardText = String.Empty;
          string newContent    = String.Empty;
          // Clipboard access throws, for example off an STA thread or while another process holds
          // the clipboard; any exception maps to Unknown.
          try
          {
              // recover the contents of the clipboard as a string
              clipboardText = Clipboard.GetText(TextDataFormat.Text);

              // Example: Text "123", SelectionStart 1, SelectionLength 1, clipboard "45" gives
              // newContent "1453".
              if ( clipboardText.Length > 0 )
              {
                  // conceptual textbox after content has been pasted
                  newContent = this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, clipboardText);
                      
                  // examine content on the clipboard.
                  foreach ( char thisCharacter in clipboardText )
                  {
                      // Only the clipboard characters are checked, not the combined newContent.
                      if ( ! ( Char.IsDigit(thisCharacter) 
                              || thisCharacter == '.'
                              || thisCharacter == ','
                              || thisCharacter == '-') )
                      {
                          reason = PasteRejectReasons.InvalidCharacter;
                          break;
                      }
                  }
              }
              else
              {
                  reason = PasteRejectReasons.NoData;
              }
          }
          catch
          {
              reason = PasteRejectReasons.Unknown;
          }

          // newContent is informational only; an accepted paste is applied by base.WndProc. It
          // stays empty when the clipboard had no text or could not be read.
          return new PasteEventArgs(currentContent, clipboardText, newContent, reason);
      }

      protected virtual void OnKeyRejected(KeyRejectedEventArgs e)
      {
          // Copying to a local first keeps an unsubscribe between the check and the call from
          // causing a null invocation.
          EventHandler<KeyRejectedEventArgs> handler = KeyRejected;
          if ( handler != null )
          {
              handler(this, e);
          }
      }

      protected virtual void OnPasteRejected(PasteEventArgs e)
      {
          EventHandler<PasteEventArgs> handler = PasteRejected;
          if ( handler != null )
          {
              handler(this, e);
          }
      }
      #endregion
      #region Event Classes
      public class KeyRejectedEventArgs : System.EventArgs
      {
          #region Members
          private Keys m_Key;
          #endregion
          #region Properties
          [ReadOnly(true)]
          public Keys Key
          {
              get { return m_Key; }
          }
          #endregion

          public KeyRejectedEventArgs(Keys key) : base()
          {
              m_Key = key;
          }
          
          public override string ToString()
          {
              return string.Format("Rejected Key: {0}", this.Key.ToString());
          }
      }
      
      public class PasteEventArgs : System.EventArgs
      {
          #region Members
          private string m_OriginalText;
          private string m_ClipboardText;
          private string m_TextResult;
          private PasteRejectReasons m_RejectReason;
          #endregion
          #region Properties
          [ReadOnly(true)]
          public string OriginalText
          {
              get { return m_OriginalText; }
          }
          [ReadOnly(true)]
          public string ClipboardText
          {
              get { return m_ClipboardText; }
          }
          [ReadOnly(true)]
          public string TextResult
          {
              get { return m_TextResult; }
          }
          [ReadOnly(true)]
          public PasteRejectReasons RejectReason
          {
              get { return m_RejectReason; }
          }
          #endregion

          public PasteEventArgs(string originalText, string clipboardText, string textResult, PasteRejectReasons rejectReason) : base()
          {
              m_OriginalText = originalText;
              m_ClipboardText = clipboardText;
              m_TextResult = textResult;
              m_RejectReason = rejectReason;
          }
          
          public override string ToString()
          {
              return string.Format("Rejected reason: {0}", this.RejectReason.ToString());
          }
      }
      #endregion
      #region Enums
      /// <summary>
      /// Unknown is 0 and therefore the default value; reordering changes the numeric values.
      /// </summary>
      public enum PasteRejectReasons
      {
      	Unknown,
      	NoData,
      	InvalidCharacter,
      	Accepted
      }
      #endregion

	}
}

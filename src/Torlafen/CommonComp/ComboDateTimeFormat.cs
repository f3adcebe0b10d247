/*
 * A drop-down list of date and time format strings. RefreshCombo adds three FormatDateTimeObj
 * entries, and each entry displays itself as a sample time rendered in its own format.
 * SelectedFormat reads an entry's format string or selects an entry by that string. Because Sorted
 * is set in InitializeComponent, the entries appear ordered by their rendered samples, not in the
 * order they were added.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CommonComp 
{
	/// <summary>
	/// Lista z formatami daty i czasu
	/// </summary>
  public class ComboDateTimeFormat : ComboBoxEx
  {
    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboDateTimeFormat()
    {
      InitializeComponent();
    }

    public void RefreshCombo()
    {
      Items.Add(new FormatDateTimeObj("yyyy-MM-dd HH:mm:ss"));
      Items.Add(new FormatDateTimeObj("yyyy-MM-dd HH:mm:ss ddd"));
      Items.Add(new FormatDateTimeObj("ddd dd-MM-yyyy HH:mm:ss "));
    }

    /// <summary>
    /// Zwraca lub ustawia format
    /// </summary>
    public String SelectedFormat
    {
      get
      {
        // Returns null in design mode, when nothing is selected, or when the selected item is not
        // a FormatDateTimeObj.
        if (DesignMode)
          return null;

        FormatDateTimeObj obj = SelectedItem as FormatDateTimeObj;
        if (obj != null)
          return obj.Fromat;
        else
          return null;
      }
      set
      {
        if (DesignMode)
          return;

        // Matching uses exact, case-sensitive string equality, and the first match wins; an
        // unknown format leaves the current selection unchanged.
        if (Items.Count > 0)
        {
          foreach (Object o in Items)
          {
            FormatDateTimeObj obj = o as FormatDateTimeObj;
            if ((obj != null) && (obj.Fromat == value))
            {
              SelectedItem = obj;
              break;
            }
          }
        }
      }
    }
    #endregion

    #region CODE
    #region DISPOSE
      protected override void Dispose( bool disposing ) 
      {      
          if( disposing && components != null)
          {    
              components.Dispose( );
          }
          base.Dispose( disposing );
      }
    #endregion
    
    #region WINDOWS FORM DESIGNER GENERATED CODE

      private void InitializeComponent()
      {
        this.components = new System.ComponentModel.Container();
        this.SuspendLayout();
        this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.DropDownHeight = 150;
        this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FormattingEnabled = true;
        this.IntegralHeight = false;
        this.ItemHeight = 16;
        this.Size = new System.Drawing.Size(194, 22);
        this.Sorted = true;
        this.MaxDropDownItems = 25;
        this.ResumeLayout(false);

      }
      #endregion  
    #endregion        
  }

  /// <summary>
  /// Obiekt z formatami daty i czasu
  /// </summary>
  public class FormatDateTimeObj
  {
    /// <summary>
    /// The custom .NET date-time pattern that ToString applies; it defaults to empty.
    /// </summary>
    public String Fromat = "";

    public FormatDateTimeObj(String format)
    {
      Fromat = format;
    }

    public override string ToString()
    {
      DateTime dtN = DateTime.Now;
      // The sample is today's date at 17:30:00, so HH shows 17 and the clock style is visible;
      // "yyyy-MM-dd HH:mm:ss" renders as today's date followed by 17:30:00.
      DateTime dt = new DateTime(dtN.Year, dtN.Month, dtN.Day, 17, 30, 0);
      String result = "";
      try
      {
        // An invalid pattern throws FormatException, which is logged at debug level, and the item
        // then displays as an empty string.
        result = dt.ToString(Fromat);
      }
      catch (FormatException ex)  
      {
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, ex);
      }

      return result;
    }
  }
}

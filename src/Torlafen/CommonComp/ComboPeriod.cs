/*
 * A drop-down of relative time spans: past ones from the last day up to the last year, or future
 * ones from the next day up to the next month, chosen by the argument to RefreshCombo. Each entry
 * is a private PeriodItem that pairs localized text with an EPeriod value. SelectedPeriod reads or
 * selects an entry by that value. GetEndDate applies the selected span to a given date to produce
 * the other end of a filter range. The list is unsorted, so entries stay in the short-to-long
 * order in which they are added.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;

namespace Torlafen.CommonComp 
{
	/// <summary>
	/// Okres czasu
	/// </summary>
  public class ComboPeriod : ComboBoxEx
  {
    #region INTERNAL CLASS

    /// <summary>
    /// Pairs a display label with its EPeriod; the combo shows Name, through ToString.
    /// </summary>
    class PeriodItem
    {
      public EPeriod Period;
      public String Name = "";
 
		  public PeriodItem(String name, EPeriod period)
		  {
        Name = name;
        Period = period;
		  }

      public override string ToString()
      {
        return Name;
      }
    }

    #endregion

    #region VAR

    private System.ComponentModel.IContainer components;
        
    #endregion

    #region PROP
    public ComboPeriod()
    {
      InitializeComponent();
    }


    /// <summary>
    /// Wypełnia listę
    /// </summary>
    public void RefreshCombo(Boolean future)
    {
      // The list is cleared first, so switching between past and future sets replaces the entries
      // rather than mixing them.
      Items.Clear();

      if (!future)
      {
        // Labels are looked up by key when the list is filled; the EPeriod value, not the text,
        // drives selection and GetEndDate.
        Items.Add(new PeriodItem(LC.Localizer["Common.Last1Day"], EPeriod.Last1Day));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last2Days"], EPeriod.Last2Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last3Days"], EPeriod.Last3Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last4Days"], EPeriod.Last4Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last5Days"], EPeriod.Last5Days));

        Items.Add(new PeriodItem(LC.Localizer["Common.Last1Week"], EPeriod.Last1Week));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last2Weeks "], EPeriod.Last2Weeks));

        Items.Add(new PeriodItem(LC.Localizer["Common.Last1Month "], EPeriod.Last1Month));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last2Months"], EPeriod.Last2Months));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last3Months"], EPeriod.Last3Months));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last6Months"], EPeriod.Last6Months));
        Items.Add(new PeriodItem(LC.Localizer["Common.Last1Year"], EPeriod.Last1Year));
      }
      else
      {
        // The future set stops at one month, so setting SelectedPeriod to a past-only value such
        // as Last1Year leaves the selection as it is.
        Items.Add(new PeriodItem(LC.Localizer["Common.Next1Day"], EPeriod.Next1Day));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next2Days"], EPeriod.Next2Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next3Days"], EPeriod.Next3Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next4Days"], EPeriod.Next4Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next5Days"], EPeriod.Next5Days));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next1Week"], EPeriod.Next1Week));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next2Weeks "], EPeriod.Next2Weeks));
        Items.Add(new PeriodItem(LC.Localizer["Common.Next1Month "], EPeriod.Next1Month));
      }
    }

    /// <summary>
    /// Zwraca datę do filtrowania na podstawie okresu czasu i podanej daty Data
    /// </summary>
    public DateTime GetEndDate(DateTime dt)
    {
      // dt2 starts as dt, so Unknown (no selection or design mode) and any period without a case
      // below return the input date unchanged.
      DateTime dt2 = dt;

      switch (SelectedPeriod)
      {
        case EPeriod.Last1Day:
          // Last periods step backward and Next periods step forward, and the time of day is kept;
          // with Last1Week, noon on the 10th gives noon on the 3rd.
          dt2 = dt.AddDays(-1);
          break;
        case EPeriod.Last2Days:
          dt2 = dt.AddDays(-2);
          break;
        case EPeriod.Last3Days:
          dt2 = dt.AddDays(-3);
          break;
        case EPeriod.Last4Days:
          dt2 = dt.AddDays(-4);
          break;
        case EPeriod.Last5Days:
          dt2 = dt.AddDays(-5);
          break;
        case EPeriod.Last1Week:
          dt2 = dt.AddDays(-7);
          break;
        case EPeriod.Last2Weeks:
          dt2 = dt.AddDays(-14);
          break;

        case EPeriod.Last1Month:
          // AddMonths clamps to the target month's length, so one month back from 31 March gives
          // 28 or 29 February.
          dt2 = dt.AddMonths(-1);
          break;
        case EPeriod.Last2Months:
          dt2 = dt.AddMonths(-2);
          break;
        case EPeriod.Last3Months:
          dt2 = dt.AddMonths(-3);
          break;
        case EPeriod.Last6Months:
          dt2 = dt.AddMonths(-6);
          break;
        case EPeriod.Last1Year:
          // A year back from 29 February gives 28 February, because AddYears clamps the same way.
          dt2 = dt.AddYears(-1);
          break;
        case EPeriod.Next1Day:
          dt2 = dt.AddDays(1);
          break;
        case EPeriod.Next2Days:
          dt2 = dt.AddDays(2);
          break;
        case EPeriod.Next3Days:
          dt2 = dt.AddDays(3);
          break;
        case EPeriod.Next4Days:
          dt2 = dt.AddDays(4);
          break;
        case EPeriod.Next5Days:
          dt2 = dt.AddDays(5);
          break;
        case EPeriod.Next1Week:
          dt2 = dt.AddDays(7);
          break;
        case EPeriod.Next2Weeks:
          dt2 = dt.AddDays(14);
          break;
        case EPeriod.Next1Month:
          dt2 = dt.AddMonths(1);
          break;
      }
      return dt2;
    }

    /// <summary>
    /// Wybrany okres
    /// </summary>
    public EPeriod SelectedPeriod 
    {
      get
      {
        // Unknown is returned in design mode and whenever nothing is selected; GetEndDate treats
        // it as no shift.
        if (DesignMode)
          return EPeriod.Unknown;

        PeriodItem obj = SelectedItem as PeriodItem;
        if (obj != null)
          return obj.Period;
        else
          return EPeriod.Unknown;
      }
      set
      {
        if (DesignMode)
          return;

        // Setting a value before RefreshCombo, or a value outside the current set, leaves the
        // selection unchanged; Unknown never matches, because no item carries it.
        if (Items.Count > 0)
        {
          foreach (Object o in Items)
          {
            PeriodItem obj = o as PeriodItem;
            if ((obj != null) && (obj.Period == value))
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

      /// <summary>
      /// Sorted stays false here, so the order used in RefreshCombo is what the user sees.
      /// </summary>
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
        this.Sorted = false;
        this.MaxDropDownItems = 25;
        this.ResumeLayout(false);

      }
      #endregion  
    #endregion
  }
}

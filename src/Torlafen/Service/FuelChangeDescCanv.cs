/*
 * Shows two descriptions of one fuel change side by side, a with-move column and a no-move column,
 * each with its grade, value and several ratios checked against grading thresholds. Call
 * SetAlgParams before ShowFuelChange, because every row helper reads thresholds from mAlgParams.
 * ShowFuelChange stores the change in mActChange and fills both columns, and Clear blanks them.
 * Double-clicking a column title asks BaseFuelChange.ChangeBestValue to switch which description
 * is best, then flips the Best flags and title fonts and raises FuelChnageUpdEvent with the
 * change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;

namespace Torlafen.Service
{
	public class FuelChangeDescCanv : System.Windows.Forms.UserControl,ILocalizable,ICanvas
{
    /// <summary>
    /// Grading thresholds read by every Set* row helper; it stays null until SetAlgParams runs.
    /// </summary>
    private FuelAlgXMLConfig    mAlgParams = null;
    /// <summary>
    /// Change currently shown; the error helpers divide by its totals, and the double-click
    /// handlers act on it.
    /// </summary>
    private FuelChange          mActChange;

	#region Controls
	private System.ComponentModel.IContainer components;
	internal DevComponents.DotNetBar.LabelX LabelWithMoveTitle;
    internal DevComponents.DotNetBar.LabelX LabelNoMoveTitle;
    private System.Windows.Forms.Label LabelValue;
    private System.Windows.Forms.Label TxValueMove;
    private System.Windows.Forms.Label TxValueNoMove;
    private System.Windows.Forms.Label LabelValError;
    private System.Windows.Forms.Label TxValueErrMove;
    private System.Windows.Forms.Label TxValueErrNoMove;
    private System.Windows.Forms.Label LabelTimeErr;
    private System.Windows.Forms.Label TxTimeErrMove;
    private System.Windows.Forms.Label TxTimeErrNoMove;
    private System.Windows.Forms.Label TxMaxValueErrMove;
    private System.Windows.Forms.Label TxMaxValueErrNoMove;
    private System.Windows.Forms.Label LabelALR;
    private System.Windows.Forms.Label TxALRMove;
    private System.Windows.Forms.Label TxALRNoMove;
    private System.Windows.Forms.Label LabelSpeedDisturbed;
    private System.Windows.Forms.Label TxSDMove;
    private System.Windows.Forms.Label TxSDNoMove;
    private System.Windows.Forms.Label LabelGrade;
    private System.Windows.Forms.Label TxGradeMove;
    private System.Windows.Forms.Label TxGradeNoMove;
	#endregion

	/// <summary>
	/// Raised only after a successful best-description switch, carrying the changed object, so
	/// listeners can persist or redraw it.
	/// </summary>
	internal delegate void FuelChnageUpdDelegate(FuelChange change);
    internal event FuelChnageUpdDelegate FuelChnageUpdEvent = null;

	public FuelChangeDescCanv()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();
		// Runs after InitializeComponent because it writes into the labels created there.
		Localize();
	}

	#region ILocalizable Members

	public void Localize()
	{
		// With no localizer the designer texts stay in place.
		if (LC.Localizer != null)
		{
			this.LabelALR.Text = Torlafen.LangTools.LC.Localizer["Service.LabelALR"];
            this.LabelGrade.Text = Torlafen.LangTools.LC.Localizer["Service.LabelGrade"];
            this.LabelNoMoveTitle.Text = Torlafen.LangTools.LC.Localizer["Service.LabelNoMoveTitle"];
            this.LabelSpeedDisturbed.Text = Torlafen.LangTools.LC.Localizer["Service.LabelSpeedDisturbedShort"];
            this.LabelTimeErr.Text = Torlafen.LangTools.LC.Localizer["Service.LabelTimeErr"];
            this.LabelValError.Text = Torlafen.LangTools.LC.Localizer["Service.LabelValError"];
            this.LabelValue.Text = Torlafen.LangTools.LC.Localizer["Service.LabelValue"];
            this.LabelWithMoveTitle.Text = Torlafen.LangTools.LC.Localizer["Service.LabelWithMoveTitle"];
		}
	}

	#endregion

	#region ICanvas Members

	public void Init()
	{
	}

	#endregion

    # region Przygotowanie danych do wyswietlenia

    /// <summary>
    /// Builds a fresh config on each call and loads it from the XML string, so earlier thresholds
    /// are replaced, not merged.
    /// </summary>
    internal void SetAlgParams(string algParams)
    {
        mAlgParams = new FuelAlgXMLConfig("FuelTorlafen");
        mAlgParams.LoadXML(algParams);
    }

    /// <summary>
    /// Nulling mActChange first makes the double-click handlers return early; null descriptions
    /// take the blanking branches, so no threshold or ratio is read.
    /// </summary>
    internal void Clear()
    {
        mActChange = null;

        ShowDescWithMove(null);
        ShowDescNoMove(null);
    }

    internal void ShowFuelChange(FuelChange change)
    {
        // Must be set before the Show calls, because the error helpers divide by this change's
        // value and time span. A null change throws here, so use Clear instead.
        mActChange = change;

        ShowDescWithMove(change.DescWidthMove);
        ShowDescNoMove(change.DescNoMove);
    }

    private void OnNoMoveDblClick(object sender, System.EventArgs e)
    {
        // Switching needs both descriptions, since both Best flags are rewritten.
        if ((mActChange == null) || (mActChange.DescNoMove == null) || (mActChange.DescWidthMove == null))
        {
            return;
        }

        // Already best, so there is nothing to switch.
        if (mActChange.DescNoMove.Best)
        {
            return;
        }

        // Flags, fonts and the event change only if ChangeBestValue reports success; on false the
        // display stays as it was.
        if (BaseFuelChange.ChangeBestValue(mActChange))
        {
            mActChange.DescNoMove.Best = true;
            mActChange.DescWidthMove.Best = false;

            // The bold title marks the best column, in the same way SetTitle does when a change is
            // first shown.
            LabelNoMoveTitle.Font = new Font(LabelNoMoveTitle.Font, FontStyle.Bold);
            LabelWithMoveTitle.Font = new Font(LabelWithMoveTitle.Font, FontStyle.Regular);

            if (FuelChnageUpdEvent != null)
            {
                FuelChnageUpdEvent(mActChange);
            }
        }
    }

    /// <summary>
    /// Mirror of OnNoMoveDblClick with the two columns swapped.
    /// </summary>
    private void OnMoveDblClick(object sender, System.EventArgs e)
    {
        if ((mActChange == null) || (mActChange.DescNoMove == null) || (mActChange.DescWidthMove == null))
        {
            return;
        }

        if (mActChange.DescWidthMove.Best)
        {
            return;
        }

        if (BaseFuelChange.ChangeBestValue(mActChange))
        {
            mActChange.DescNoMove.Best = false;
            mActChange.DescWidthMove.Best = true;

            LabelNoMoveTitle.Font = new Font(LabelNoMoveTitle.Font, FontStyle.Regular);
            LabelWithMoveTitle.Font = new Font(LabelWithMoveTitle.Font, FontStyle.Bold);

            if (FuelChnageUpdEvent != null)
            {
                FuelChnageUpdEvent(mActChange);
            }
        }
    }
    #endregion

    #region Wyswietlenie parametrow zmiany

    /// <summary>
    /// Null blanks every value label in this column; otherwise each row is formatted from desc and
    /// the current thresholds.
    /// </summary>
    private void ShowDescNoMove(FuelChangeDesc desc)
    {
        SetTitle(LabelNoMoveTitle, desc);

        if (desc != null)
        {
            TxGradeNoMove.Text = desc.Grade.ToString();
            TxValueNoMove.Text = desc.ChangeVal.ToString("F1");
            SetValueError(TxValueErrNoMove, desc);
            SetMaxValueError(TxMaxValueErrNoMove, desc);
            SetTxTimeErr(TxTimeErrNoMove, desc);
            SetSD(TxSDNoMove, desc);
            SetALR(TxALRNoMove, desc);
        }
        else
        {
            TxGradeNoMove.Text = "";
            TxValueNoMove.Text = "";
            TxValueErrNoMove.Text = "";
            TxMaxValueErrNoMove.Text = "";
            TxTimeErrNoMove.Text = "";
            TxSDNoMove.Text = "";
            TxALRNoMove.Text = "";
        }
    }

    /// <summary>
    /// Same layout as ShowDescNoMove, filling the with-move column.
    /// </summary>
    private void ShowDescWithMove(FuelChangeDesc desc)
    {
        SetTitle(LabelWithMoveTitle, desc);

        if (desc != null)
        {
            TxGradeMove.Text = desc.Grade.ToString();
            TxValueMove.Text = desc.ChangeVal.ToString("F1");
            SetValueError(TxValueErrMove, desc);
            SetMaxValueError(TxMaxValueErrMove, desc);
            SetTxTimeErr(TxTimeErrMove, desc);
            SetSD(TxSDMove, desc);
            SetALR(TxALRMove, desc);
        }
        else
        {
            TxGradeMove.Text = "";
            TxValueMove.Text = "";
            TxValueErrMove.Text = "";
            TxMaxValueErrMove.Text = "";
            TxTimeErrMove.Text = "";
            TxSDMove.Text = "";
            TxALRMove.Text = "";
        }
    }

    /// <summary>
    /// Sets the title icon from the grade and the font weight from Best; a null desc removes the
    /// icon and resets the font to regular.
    /// </summary>
    private void SetTitle(DevComponents.DotNetBar.LabelX label, FuelChangeDesc desc)
    {
        if (desc != null)
        {
            // Grade is compared both as the Bad value and as the raw integer -1; either one gives
            // the Discard icon.
            if ((desc.Grade == AcceptFuelChange.Bad) || ((int)desc.Grade == -1))
            {
                label.Image = Properties.Resources.Discard;
            }
            else
            {
                label.Image = Properties.Resources.Accepted;
            }

            if (desc.Best == true)
            {
                label.Font = new Font(label.Font, FontStyle.Bold);
            }
            else
            {
                label.Font = new Font(label.Font, FontStyle.Regular);
            }
        }
        else
        {
            label.Image = null;
            label.Font = new Font(label.Font, FontStyle.Regular);
        }
    }

    /// <summary>
    /// Relative deviation of this description's value from the change's own value, shown as a
    /// percent against ValueError. Example: desc 45, change 50, threshold 0.05 gives err 0.1 and
    /// the red text "10.0 &gt; 5.0 %". An err equal to the threshold is also shown with "&gt;" and
    /// in red.
    /// </summary>
    private void SetValueError(Label valErr, FuelChangeDesc desc)
    {
        GradeParams grParam = mAlgParams.GreadeParameters;

        float err = Math.Abs(1 - desc.ChangeVal / mActChange.ChangeVal);

        if (err >= grParam.ValueError)
        {
            valErr.Text = String.Format("{0:F1} > {1:F1} %", err * 100, grParam.ValueError * 100);
            valErr.ForeColor = Color.Red;
        }
        else
        {
            valErr.Text = String.Format("{0:F1} < {1:F1} %", err * 100, grParam.ValueError * 100);
            valErr.ForeColor = SystemColors.ControlText;
        }
    }

    /// <summary>
    /// Same ratio as SetValueError, compared with the MaxValueError threshold instead.
    /// </summary>
    private void SetMaxValueError(Label maxValErr, FuelChangeDesc desc)
    {
        GradeParams grParam = mAlgParams.GreadeParameters;

        float err = Math.Abs(1 - desc.ChangeVal / mActChange.ChangeVal);

        if (err >= grParam.MaxValueError)
        {
            maxValErr.Text = String.Format("{0:F1} > {1:F1} %", err * 100, grParam.MaxValueError * 100);
            maxValErr.ForeColor = Color.Red;
        }
        else
        {
            maxValErr.Text = String.Format("{0:F1} < {1:F1} %", err * 100, grParam.MaxValueError * 100);
            maxValErr.ForeColor = SystemColors.ControlText;
        }
    }

    /// <summary>
    /// Ratio of this description's change time to the gap between the end of the starting level and
    /// the start of the stopping level, compared with TimeAccuracy.
    /// </summary>
    private void SetTxTimeErr(Label timeErr, FuelChangeDesc desc)
    {
        GradeParams grParam = mAlgParams.GreadeParameters;

        float err = (float)(desc.ChangeTime.TotalSeconds / (mActChange.LevelStop.Start - mActChange.LevelStart.Stop).TotalSeconds);

        // The colours run opposite to the value errors: at or above TimeAccuracy the text keeps
        // the normal colour, and below it turns red. Example: 30 s over a 60 s gap gives 50.0 %.
        if (err >= grParam.TimeAccuracy)
        {
            timeErr.Text = String.Format("{0:F1} > {1:F1} %", err * 100, grParam.TimeAccuracy * 100);
            timeErr.ForeColor = SystemColors.ControlText;
        }
        else
        {
            timeErr.Text = String.Format("{0:F1} < {1:F1} %", err * 100, grParam.TimeAccuracy * 100);
            timeErr.ForeColor = Color.Red;
        }
    }

    /// <summary>
    /// Compares SD directly with SpeedDisturbed; at or above the threshold the text is red.
    /// </summary>
    private void SetSD(Label sd, FuelChangeDesc desc)
    {
        GradeParams grParam = mAlgParams.GreadeParameters;

        if (desc.SD >= grParam.SpeedDisturbed)
        {
            sd.Text = String.Format("{0:F1} > {1:F1} %", desc.SD * 100, grParam.SpeedDisturbed * 100);
            sd.ForeColor = Color.Red;
        }
        else
        {
            sd.Text = String.Format("{0:F1} < {1:F1} %", desc.SD * 100, grParam.SpeedDisturbed * 100);
            sd.ForeColor = SystemColors.ControlText;
        }
    }

    /// <summary>
    /// Compares ALR with AcceptLinesRate; here a value below the threshold is shown in red and one
    /// at or above it in the normal colour.
    /// </summary>
    private void SetALR(Label alr, FuelChangeDesc desc)
    {
        GradeParams grParam = mAlgParams.GreadeParameters;

        if (desc.ALR >= grParam.AcceptLinesRate)
        {
            alr.Text = String.Format("{0:F1} > {1:F1} %", desc.ALR * 100, grParam.AcceptLinesRate * 100);
            alr.ForeColor = SystemColors.ControlText;
        }
        else
        {
            alr.Text = String.Format("{0:F1} < {1:F1} %", desc.ALR * 100, grParam.AcceptLinesRate * 100);
            alr.ForeColor = Color.Red;
        }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
	{
	  // Only managed disposal frees the designer's component container; the base class always runs
	  // afterwards.
	  if( disposing )
	  {
	    if(components != null)
	    {
	      components.Dispose();
	    }
	  }
	    base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
        this.LabelWithMoveTitle = new DevComponents.DotNetBar.LabelX();
        this.LabelNoMoveTitle = new DevComponents.DotNetBar.LabelX();
        this.LabelValue = new System.Windows.Forms.Label();
        this.TxValueMove = new System.Windows.Forms.Label();
        this.TxValueNoMove = new System.Windows.Forms.Label();
        this.LabelValError = new System.Windows.Forms.Label();
        this.TxValueErrMove = new System.Windows.Forms.Label();
        this.TxValueErrNoMove = new System.Windows.Forms.Label();
        this.LabelTimeErr = new System.Windows.Forms.Label();
        this.TxTimeErrMove = new System.Windows.Forms.Label();
        this.TxTimeErrNoMove = new System.Windows.Forms.Label();
        this.TxMaxValueErrMove = new System.Windows.Forms.Label();
        this.TxMaxValueErrNoMove = new System.Windows.Forms.Label();
        this.LabelALR = new System.Windows.Forms.Label();
        this.TxALRMove = new System.Windows.Forms.Label();
        this.TxALRNoMove = new System.Windows.Forms.Label();
        this.LabelSpeedDisturbed = new System.Windows.Forms.Label();
        this.TxSDMove = new System.Windows.Forms.Label();
        this.TxSDNoMove = new System.Windows.Forms.Label();
        this.LabelGrade = new System.Windows.Forms.Label();
        this.TxGradeMove = new System.Windows.Forms.Label();
        this.TxGradeNoMove = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // LabelWithMoveTitle
        // 
        this.LabelWithMoveTitle.BackColor = System.Drawing.Color.Transparent;
        // 
        // 
        // 
        this.LabelWithMoveTitle.BackgroundStyle.Class = "";
        this.LabelWithMoveTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.LabelWithMoveTitle.Location = new System.Drawing.Point(93, 8);
        this.LabelWithMoveTitle.Name = "LabelWithMoveTitle";
        this.LabelWithMoveTitle.Size = new System.Drawing.Size(88, 17);
        this.LabelWithMoveTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        this.LabelWithMoveTitle.TabIndex = 1;
        this.LabelWithMoveTitle.Text = "-Z ruchem";
        this.LabelWithMoveTitle.DoubleClick += new System.EventHandler(this.OnMoveDblClick);
        // 
        // LabelNoMoveTitle
        // 
        this.LabelNoMoveTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.LabelNoMoveTitle.BackColor = System.Drawing.Color.Transparent;
        // 
        // 
        // 
        this.LabelNoMoveTitle.BackgroundStyle.Class = "";
        this.LabelNoMoveTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.LabelNoMoveTitle.Location = new System.Drawing.Point(203, 8);
        this.LabelNoMoveTitle.Name = "LabelNoMoveTitle";
        this.LabelNoMoveTitle.Size = new System.Drawing.Size(113, 17);
        this.LabelNoMoveTitle.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        this.LabelNoMoveTitle.TabIndex = 2;
        this.LabelNoMoveTitle.Text = "-Bez ruchu";
        this.LabelNoMoveTitle.DoubleClick += new System.EventHandler(this.OnNoMoveDblClick);
        // 
        // LabelValue
        // 
        this.LabelValue.Location = new System.Drawing.Point(5, 28);
        this.LabelValue.Name = "LabelValue";
        this.LabelValue.Size = new System.Drawing.Size(79, 23);
        this.LabelValue.TabIndex = 3;
        this.LabelValue.Text = "-Wartość";
        this.LabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TxValueMove
        // 
        this.TxValueMove.AutoSize = true;
        this.TxValueMove.Location = new System.Drawing.Point(90, 33);
        this.TxValueMove.Name = "TxValueMove";
        this.TxValueMove.Size = new System.Drawing.Size(10, 13);
        this.TxValueMove.TabIndex = 4;
        this.TxValueMove.Text = " ";
        // 
        // TxValueNoMove
        // 
        this.TxValueNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxValueNoMove.AutoSize = true;
        this.TxValueNoMove.Location = new System.Drawing.Point(200, 33);
        this.TxValueNoMove.Name = "TxValueNoMove";
        this.TxValueNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxValueNoMove.TabIndex = 5;
        this.TxValueNoMove.Text = " ";
        // 
        // LabelValError
        // 
        this.LabelValError.Location = new System.Drawing.Point(5, 89);
        this.LabelValError.Name = "LabelValError";
        this.LabelValError.Size = new System.Drawing.Size(79, 23);
        this.LabelValError.TabIndex = 6;
        this.LabelValError.Text = "-Błąd";
        this.LabelValError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TxValueErrMove
        // 
        this.TxValueErrMove.AutoSize = true;
        this.TxValueErrMove.Location = new System.Drawing.Point(90, 94);
        this.TxValueErrMove.Name = "TxValueErrMove";
        this.TxValueErrMove.Size = new System.Drawing.Size(10, 13);
        this.TxValueErrMove.TabIndex = 7;
        this.TxValueErrMove.Text = " ";
        // 
        // TxValueErrNoMove
        // 
        this.TxValueErrNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxValueErrNoMove.AutoSize = true;
        this.TxValueErrNoMove.Location = new System.Drawing.Point(200, 94);
        this.TxValueErrNoMove.Name = "TxValueErrNoMove";
        this.TxValueErrNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxValueErrNoMove.TabIndex = 8;
        this.TxValueErrNoMove.Text = " ";
        // 
        // LabelTimeErr
        // 
        this.LabelTimeErr.Location = new System.Drawing.Point(5, 139);
        this.LabelTimeErr.Name = "LabelTimeErr";
        this.LabelTimeErr.Size = new System.Drawing.Size(79, 23);
        this.LabelTimeErr.TabIndex = 9;
        this.LabelTimeErr.Text = "-Błąd czasu";
        this.LabelTimeErr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TxTimeErrMove
        // 
        this.TxTimeErrMove.AutoSize = true;
        this.TxTimeErrMove.Location = new System.Drawing.Point(90, 144);
        this.TxTimeErrMove.Name = "TxTimeErrMove";
        this.TxTimeErrMove.Size = new System.Drawing.Size(10, 13);
        this.TxTimeErrMove.TabIndex = 10;
        this.TxTimeErrMove.Text = " ";
        // 
        // TxTimeErrNoMove
        // 
        this.TxTimeErrNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxTimeErrNoMove.AutoSize = true;
        this.TxTimeErrNoMove.Location = new System.Drawing.Point(200, 144);
        this.TxTimeErrNoMove.Name = "TxTimeErrNoMove";
        this.TxTimeErrNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxTimeErrNoMove.TabIndex = 11;
        this.TxTimeErrNoMove.Text = " ";
        // 
        // TxMaxValueErrMove
        // 
        this.TxMaxValueErrMove.AutoSize = true;
        this.TxMaxValueErrMove.Location = new System.Drawing.Point(90, 113);
        this.TxMaxValueErrMove.Name = "TxMaxValueErrMove";
        this.TxMaxValueErrMove.Size = new System.Drawing.Size(10, 13);
        this.TxMaxValueErrMove.TabIndex = 12;
        this.TxMaxValueErrMove.Text = " ";
        // 
        // TxMaxValueErrNoMove
        // 
        this.TxMaxValueErrNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxMaxValueErrNoMove.AutoSize = true;
        this.TxMaxValueErrNoMove.Location = new System.Drawing.Point(200, 113);
        this.TxMaxValueErrNoMove.Name = "TxMaxValueErrNoMove";
        this.TxMaxValueErrNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxMaxValueErrNoMove.TabIndex = 13;
        this.TxMaxValueErrNoMove.Text = " ";
        // 
        // LabelALR
        // 
        this.LabelALR.Location = new System.Drawing.Point(5, 175);
        this.LabelALR.Name = "LabelALR";
        this.LabelALR.Size = new System.Drawing.Size(79, 23);
        this.LabelALR.TabIndex = 14;
        this.LabelALR.Text = "-ALR";
        this.LabelALR.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TxALRMove
        // 
        this.TxALRMove.AutoSize = true;
        this.TxALRMove.Location = new System.Drawing.Point(90, 180);
        this.TxALRMove.Name = "TxALRMove";
        this.TxALRMove.Size = new System.Drawing.Size(10, 13);
        this.TxALRMove.TabIndex = 15;
        this.TxALRMove.Text = " ";
        // 
        // TxALRNoMove
        // 
        this.TxALRNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxALRNoMove.AutoSize = true;
        this.TxALRNoMove.Location = new System.Drawing.Point(200, 180);
        this.TxALRNoMove.Name = "TxALRNoMove";
        this.TxALRNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxALRNoMove.TabIndex = 16;
        this.TxALRNoMove.Text = " ";
        // 
        // LabelSpeedDisturbed
        // 
        this.LabelSpeedDisturbed.Location = new System.Drawing.Point(5, 207);
        this.LabelSpeedDisturbed.Name = "LabelSpeedDisturbed";
        this.LabelSpeedDisturbed.Size = new System.Drawing.Size(79, 23);
        this.LabelSpeedDisturbed.TabIndex = 17;
        this.LabelSpeedDisturbed.Text = "-Zakłócenia";
        this.LabelSpeedDisturbed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TxSDMove
        // 
        this.TxSDMove.AutoSize = true;
        this.TxSDMove.Location = new System.Drawing.Point(90, 212);
        this.TxSDMove.Name = "TxSDMove";
        this.TxSDMove.Size = new System.Drawing.Size(10, 13);
        this.TxSDMove.TabIndex = 18;
        this.TxSDMove.Text = " ";
        // 
        // TxSDNoMove
        // 
        this.TxSDNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxSDNoMove.AutoSize = true;
        this.TxSDNoMove.Location = new System.Drawing.Point(200, 212);
        this.TxSDNoMove.Name = "TxSDNoMove";
        this.TxSDNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxSDNoMove.TabIndex = 19;
        this.TxSDNoMove.Text = " ";
        // 
        // LabelGrade
        // 
        this.LabelGrade.Location = new System.Drawing.Point(5, 58);
        this.LabelGrade.Name = "LabelGrade";
        this.LabelGrade.Size = new System.Drawing.Size(79, 23);
        this.LabelGrade.TabIndex = 20;
        this.LabelGrade.Text = "-Ocena";
        this.LabelGrade.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // TxGradeMove
        // 
        this.TxGradeMove.AutoSize = true;
        this.TxGradeMove.Location = new System.Drawing.Point(90, 63);
        this.TxGradeMove.Name = "TxGradeMove";
        this.TxGradeMove.Size = new System.Drawing.Size(10, 13);
        this.TxGradeMove.TabIndex = 21;
        this.TxGradeMove.Text = " ";
        // 
        // TxGradeNoMove
        // 
        this.TxGradeNoMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.TxGradeNoMove.AutoSize = true;
        this.TxGradeNoMove.Location = new System.Drawing.Point(200, 63);
        this.TxGradeNoMove.Name = "TxGradeNoMove";
        this.TxGradeNoMove.Size = new System.Drawing.Size(10, 13);
        this.TxGradeNoMove.TabIndex = 22;
        this.TxGradeNoMove.Text = " ";
        // 
        // FuelChangeDescCanv
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.TxGradeNoMove);
        this.Controls.Add(this.TxGradeMove);
        this.Controls.Add(this.LabelGrade);
        this.Controls.Add(this.TxSDNoMove);
        this.Controls.Add(this.TxSDMove);
        this.Controls.Add(this.LabelSpeedDisturbed);
        this.Controls.Add(this.TxALRNoMove);
        this.Controls.Add(this.TxALRMove);
        this.Controls.Add(this.LabelALR);
        this.Controls.Add(this.TxMaxValueErrNoMove);
        this.Controls.Add(this.TxMaxValueErrMove);
        this.Controls.Add(this.TxTimeErrNoMove);
        this.Controls.Add(this.TxTimeErrMove);
        this.Controls.Add(this.LabelTimeErr);
        this.Controls.Add(this.TxValueErrNoMove);
        this.Controls.Add(this.TxValueErrMove);
        this.Controls.Add(this.LabelValError);
        this.Controls.Add(this.TxValueNoMove);
        this.Controls.Add(this.TxValueMove);
        this.Controls.Add(this.LabelValue);
        this.Controls.Add(this.LabelNoMoveTitle);
        this.Controls.Add(this.LabelWithMoveTitle);
        this.Name = "FuelChangeDescCanv";
        this.Size = new System.Drawing.Size(319, 496);
        this.ResumeLayout(false);
        this.PerformLayout();

	}
	#endregion

	#region ICanvas Members

	/// <summary>
	/// Explicit interface member that forwards to the control's own Name property in both
	/// directions.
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

	#endregion
}
}

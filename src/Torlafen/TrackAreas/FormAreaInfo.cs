/*
 * Provides an empty dockable panel that docks only at the top edge, cannot be redocked by the
 * user, shows no close button and is hidden rather than destroyed when closed. It meets the plugin
 * initialization and localization interfaces without doing any work.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.LangTools;


namespace Torlafen.TrackAreas
{
  /// <summary>
  /// Summary description for FormAreaInfo.
  /// </summary>
  public partial class FormAreaInfo : DockContent, ILocalizable, Plugins.IFormInitialize
  {

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public FormAreaInfo()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    #region IFormInitialize Members

    public bool InitContent()
    {
      // Always reports success, since the panel has no content to load.
      return true;
    }

    #endregion

    public void Localize()
    {

    }

    #region Windows Forms designer code

    protected override void Dispose(bool disposing)
    {
      if(disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // FormAreaInfo
      // 
      this.AllowEndUserDocking = false;
      this.AutoHidePortion = 0.5;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(636, 172);
      this.CloseButton = false;
      this.CloseButtonVisible = false;
      this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop;
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.HideOnClose = true;
      this.Name = "FormAreaInfo";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "FormAreaInfo";
      this.ResumeLayout(false);
    }

    #endregion


  }


}

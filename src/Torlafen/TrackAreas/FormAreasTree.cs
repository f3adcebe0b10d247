/*
 * Provides an empty dockable panel limited to the left edge, with its close button hidden, that
 * meets the plugin initialization and localization interfaces. No controls are created, so
 * InitContent simply reports success and Localize has nothing to translate.
 */
using System;
using System.ComponentModel;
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
  /// Summary description for FormAreasTree.
  /// </summary>
  public class FormAreasTree : DockContent, Plugins.IFormInitialize, ILocalizable
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public FormAreasTree()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }


    #region IFormInitialize Members

    public bool InitContent()
    {
      return true;
    }

    #endregion

    public void Localize()
    {

    }

    #region Windows Forms designer code

    /// <summary>
    /// Disposes the designer container first, then lets the base form release its own resources.
    /// </summary>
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
      // FormAreasTree
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(271, 510);
      this.CloseButtonVisible = false;
      this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft;
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
      this.Name = "FormAreasTree";
      this.Text = "FormAreasTree";
      this.ResumeLayout(false);

    }
    #endregion
  }
}

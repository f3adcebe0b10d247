/*
 * Shows the attachments stored for one vehicle in a grid and lets the user add, delete, download
 * and sort them. SetContent records the vehicle id and calls RefreshAttList, which reloads
 * mListCarAttachment through CarAttachment.GetFilesList and rebuilds the grid rows. Each row keeps
 * its CarAttachment in Tag, and the delete and save buttons read it back from there. Adding reads
 * a local file into memory and passes it to CarAttachment.AddAttFile, while saving reads the bytes
 * directly from the VehicleAttachments table. The list is reloaded after every add attempt and
 * after each successful delete, so the grid shows what GetFilesList returns rather than local
 * edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Devices;
using System.Linq;
using System.IO;
using Torlafen.DBTools;
using FentaTo.Log;
using Torlafen.ResData.Properties;
using System.Collections;
using Torlafen.LangTools;
using System.Data.SqlClient;
using DevComponents.DotNetBar.Controls;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Torlafen.CardFiles.Canvas
{
  public partial class VehicleAttCanvas : UserControl
  {
    /// <summary>
    /// Holds the attachments from the most recent GetFilesList call; RefreshAttList replaces it
    /// with a new list, and FillTableAtt adds one grid row per item.
    /// </summary>
    List<CarAttachment> mListCarAttachment = new List<CarAttachment>();
    /// <summary>
    /// Id of the vehicle whose attachments are shown; -1 until SetContent receives a vehicle, and
    /// it is stamped onto every new attachment.
    /// </summary>
    private int IdMO = -1;//dla karty nie ma znaczenia

    public VehicleAttCanvas()
    {
      InitializeComponent();
      // Replaces the button and column images set by the designer; a column found under another
      // type is left without an image.
      BtnAttAdd.Image = Resources.Add16;//dodanie zalacznika

      //przycisk skasowania zalacznika
      var btn = GridAtt.Columns["ColDeleteAttBtn"] as DataGridViewButtonXColumn;
      if (btn != null)
      {
        btn.Image = Resources.Delete16;
      }

      //przycisk zapisu załącznika
      btn = GridAtt.Columns["ColSaveAtt"] as DataGridViewButtonXColumn;
      if (btn != null)
      {
        btn.Image = Resources.SaveTemplate16;
      }
    }

    /// <summary>
    /// set content for canvas 
    /// </summary>
    /// <param name="v">nullable</param>
    public void SetContent(BaseVehicleEx v)
    {
      // IdMeasureObject is read through .Value, so a non-null vehicle must carry an id.
      if (v != null)
      {
        // When v is null, IdMO is reset to -1 so no vehicle is selected.
        this.IdMO = v.IdMeasureObject.Value;
      }
      else
      {
        this.IdMO = -1;
      }
      // Reloads immediately, so switching vehicles replaces the grid contents.
      RefreshAttList();
    }



    private void FillTableAtt(DataGridViewX grid)
      {
        grid.PerformLayout();
        // Rows are cleared before refilling, so no stale row keeps a Tag pointing at an attachment
        // from the previous list.
        grid.Rows.Clear();

        foreach (var item in mListCarAttachment)
        {
          FillDataRow(item, GridAtt);
        }

        grid.ResumeLayout();
      }

    private void FillDataRow(Torlafen.Devices.CarAttachment att, DataGridViewX grid)
    {
      // Rows.Add returns the new row index, which the following lines use to style and fill that
      // row.
      int id = grid.Rows.Add(new DataGridViewRowCar());		//dodaj wiersz

      DataGridViewRow row = grid.Rows[id];
      DataGridViewCellStyle newStyle = new DataGridViewCellStyle();

      float fSize = 8.25F;
      newStyle.Font = new Font(grid.Font.FontFamily.Name, fSize);

      newStyle.BackColor = Color.FromArgb(225, 225, 225);
      newStyle.ForeColor = Color.Black;
      row.DefaultCellStyle = newStyle;
      row.Height = 25;

      grid.Rows[id].Cells["ColIcon"].Value = Resources.attach16;
      grid.Rows[id].Cells["ColNameAtt"].Value = att.FileName;
      grid.Rows[id].Cells["ColDateAtt"].Value = att.FileAddDate.ToString();
      // Converts bytes to kilobytes with one decimal, e.g. 1536 bytes gives 1.5 and shows as "1.5
      // KB".
      grid.Rows[id].Cells["ColFilesize"].Value = String.Format("{0:F1} KB", Math.Round(((float)att.FileSize / (float)1024), 1));
      //ustawienie referencji do ojca
      grid.Rows[id].Tag = att;
      grid.Rows[id].Selected = false;//zdejmij selekcję
    }


    private void BtnAttAdd_Click(object sender, EventArgs e)
    {
      if (AttFileDlg.ShowDialog() == DialogResult.OK)
      {
        FileStream fileStream = null;
        string file = AttFileDlg.FileName;

        // The path is checked again before opening, and a missing file stops the add with a
        // message.
        if (!File.Exists(file))
        {
          TorlafenMessageBox.Show("Plik nie istnieje", LC.Localizer["TorlafenClient.AppTitle"],
                MessageBoxButtons.OK, MessageBoxIconA.Info);
          return;
        }
        try
        {
          fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);

          // Files longer than this byte limit are rejected before any content is read, and the
          // stream is closed here because the return skips the rest of the try block.
          if (fileStream.Length > 1058576)
          {
            TorlafenMessageBox.Show("Zbyt duży plik. Maksymalny rozmiar jednego pliku to 1MB.",
              LC.Localizer["Messages.Error"],
              MessageBoxButtons.OK, MessageBoxIconA.Warning);
            fileStream.Close();
            fileStream = null;
            return;
          }
          byte[] fContent = new byte[fileStream.Length];

          // The length fits in an int because of the limit checked above, and the whole file is
          // read into one buffer.
          fileStream.Read(fContent, 0, (int)fileStream.Length);

          // The buffer is copied into a MemoryStream, which is the form AddAttFile accepts.
          MemoryStream file_stream = new MemoryStream();
          var bw = new BinaryWriter(file_stream);
          bw.Write(fContent);

          // Id -1 marks the attachment as not yet stored, and its size is the length of the source
          // file.
          var att = new Torlafen.Devices.CarAttachment
          {
            Id = -1,
            IdMO = this.IdMO,
            FileAddDate = DateTime.UtcNow,
            FileName = Path.GetFileName(file),
            FileSize = fileStream.Length
          };
          att.AddAttFile(file_stream);

          fileStream.Close();
          fileStream = null;
        }
        catch (Exception ex)
        {
          // Any failure while reading or storing is logged and shown, and the method continues to
          // the refresh below.
          FentaTo.Log.Logs.Log(Logs.LogLevel.Error, ex);
          TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"],
                MessageBoxButtons.OK, MessageBoxIconA.Warning);

        }
        finally
        {
          if (fileStream != null)
          {
            fileStream.Close();
          }
        }
      }
      // Runs even when the dialog was cancelled or the add failed, so the grid is reloaded on
      // every click.
      RefreshAttList();
    }

    private void RefreshAttList()
    {
      var att = new CarAttachment();
      mListCarAttachment.Clear();
      mListCarAttachment = att.GetFilesList(IdMO);
      FillTableAtt(GridAtt);
    }

    private void GridAtt_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Only the save-button column gets single borders on all four sides, while other cells use
      // the grid's borderless style.
      if (GridAtt.Columns[e.ColumnIndex].Name.Contains("ColSaveAtt"))
      {
        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
        e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
        e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.Single;
        e.AdvancedBorderStyle.Top = DataGridViewAdvancedCellBorderStyle.Single;
      }
    }

    private void GridAtt_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      DataGridViewX sourceGrid = sender as DataGridViewX;
      if (sourceGrid == null)
      {
        return;
      }

      if (sourceGrid.Columns[e.ColumnIndex].Name.Contains("ColDeleteAttBtn"))
      {
        // A negative RowIndex means the header was clicked, which has no attachment to delete.
        if (e.RowIndex >= 0)
        {
          CarAttachment item = sourceGrid.Rows[e.RowIndex].Tag as CarAttachment;

          if (item != null)
          {
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelCarAttachmentConfirm"], LC.Localizer["Messages.Question"],
                 MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            {
              // The list is reloaded only when DelAttFile reports success, so a failed delete
              // leaves the grid unchanged.
              if (item.DelAttFile())
              {
                RefreshAttList();
              }
            }
          }
        }
      }


      if (sourceGrid.Columns[e.ColumnIndex].Name.Contains("ColSaveAtt") && e.RowIndex >= 0)
      {
        CarAttachment item = sourceGrid.Rows[e.RowIndex].Tag as CarAttachment;

        if (item != null)
        {
          // Fills the save dialog with the stored file name, trimmed of surrounding spaces.
          AttSaveDlg.FileName = item.FileName.Trim();

          if (AttSaveDlg.ShowDialog() == DialogResult.OK)
          {
            string file = AttSaveDlg.FileName;
            if (SaveAttToHDD(file, item))
            {
              TorlafenMessageBox.Show("Plik został zapisany", LC.Localizer["Messages.Info"],
                MessageBoxButtons.OK, MessageBoxIconA.Info);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns true only when the bytes were found and written to f. A missing row or a NULL
    /// fileData value shows "Brak pliku" and returns false. Database errors are logged without a
    /// message, file errors are logged and shown, and other exceptions pass to the caller.
    /// </summary>
    private bool SaveAttToHDD(string f, CarAttachment item)
    {
      SqlStmt q = null;
      bool bOK = false;
      // The connection comes from AGS and is released through SqlConnMgr.Unlock in the finally
      // block on every exit path.
      SqlConnection conn = AGS.SqlConn;
      try
      {
        q = new SqlStmt(conn);

        q.InitQuery();
        q.Append(" SELECT fileData FROM VehicleAttachments  ");
        // The attachment id is placed directly into the SQL text as a number.
        q.AppendFormat("  WHERE idAttachment = {0} ", item.Id);
        q.PrepareQuery();
        var tmp = q.ExecuteScalar() as byte[];

        if (tmp != null)
        {
          // FileMode.Create overwrites an existing file at the chosen path.
          using (FileStream attFile = new FileStream(f, FileMode.Create))
          {
            attFile.Write(tmp, 0, tmp.Length);
          }
          bOK = true;
        }
        else
        {
          TorlafenMessageBox.Show("Brak pliku",
                LC.Localizer["Messages.Error"],
                MessageBoxButtons.OK, MessageBoxIconA.Warning);
          bOK = false;
        }

        q.Close();
      }
      catch (SqlException ex)
      {
        q.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        return false;
      }
      catch (IOException ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"],
              MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      catch (UnauthorizedAccessException ex)
      {
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"],
              MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      finally
      {
        if (q != null)
        {
          q.Close();
        }
        AGS.SqlConnMgr.Unlock(conn);
      }
      return bOK;
    }

    private void GridAtt_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      GridAtt.AllowUserToAddRows = true;
      DataGridViewColumn newColumn = GridAtt.Columns[e.ColumnIndex];

      // Sort the contents of the GridView using the IComparer we defined 
      SortOrder sortOrder = newColumn.HeaderCell.SortGlyphDirection;

      // Clicking cycles the column through None, then Ascending, then Descending, then Ascending
      // again; it never returns to None by clicking.
      switch (sortOrder)
      {
        case SortOrder.None:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
        case SortOrder.Ascending:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
          break;
        case SortOrder.Descending:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
        default:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
      }
      // All other columns lose their sort glyph, so only the clicked column shows a direction.
      foreach (DataGridViewColumn item in GridAtt.Columns)
      {
        if (!item.Name.Equals(newColumn.Name))
        {
          item.HeaderCell.SortGlyphDirection = SortOrder.None;
        }
      }
      // The comparer receives the new direction and the clicked column and decides how rows are
      // ordered.
      GridAtt.Sort(new RowComparerCarsAttachments(newColumn.HeaderCell.SortGlyphDirection, newColumn));
      //musi być na końcu
      GridAtt.AllowUserToAddRows = false;
    }

  }

}

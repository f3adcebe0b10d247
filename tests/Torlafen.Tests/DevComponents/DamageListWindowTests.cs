using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp;
using Torlafen.FleetMgr;
using Xunit;

namespace Torlafen.Tests.DotNetBarWindows
{
    /// <summary>
    /// 022's damage list window, built on DotNetBar controls (a DataGridViewX and the ButtonX pair of
    /// 015's OkCancelLogo), opened as FPropDocs.BtnAddDamage_Click opens it: the damage types with the
    /// current notes, one line each; OK hands back one description per row.
    /// </summary>
    public class DamageListWindowTests
    {
        private static readonly List<string> Damages = new List<string> { "Scratch", "Dent", "Broken mirror" };

        [Fact]
        public void DamageListShowsNotesPerTypeAndOkHandsBackTheEditedRows()
        {
            string[][] shown = null;
            using (var form = new FDamageList(Damages, "left door\nrear bumper"))
            {
                DataGridViewX grid = All(form).OfType<DataGridViewX>().Single();
                OkCancelLogo logo = All(form).OfType<OkCancelLogo>().Single();
                form.Shown += (s, e) =>
                {
                    shown = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                        .Select(r => new[] { (string)r.Cells[0].Value, (string)r.Cells[1].Value }).ToArray();
                    // The user types a description for the third type, then clicks OK.
                    grid.CurrentCell = grid.Rows[2].Cells[1];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "cracked glass";
                    grid.EndEdit();
                    logo.ButtonOK.PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());

                // Lines beyond the notes give empty descriptions.
                Assert.Equal(new[] { new[] { "Scratch", "left door" }, new[] { "Dent", "rear bumper" }, new[] { "Broken mirror", "" } }, shown);
                // One description per damage row, in row order (not the grid's empty row for new entries).
                Assert.Equal(new[] { "left door", "rear bumper", "cracked glass" }, form.DescList);
            }
        }

        [Fact]
        public void CancelClosesTheDamageListWithoutDescriptions()
        {
            using (var form = new FDamageList(Damages, "left door"))
            {
                OkCancelLogo logo = All(form).OfType<OkCancelLogo>().Single();
                form.Shown += (s, e) => logo.ButtonCancel.PerformClick();
                Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                Assert.Empty(form.DescList);
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}

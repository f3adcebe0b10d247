using System;
using System.Threading;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.TrackAreas;
using Xunit;

namespace Torlafen.Tests.Areas
{
    /// <summary>
    /// A polygon drawn on the areas map (FormClientAreasMap), refused without a name, then saved.
    /// </summary>
    public partial class AreaWizardTests
    {
        [Fact]
        public void PolygonDrawnOnTheAreasMapIsSavedOnlyWithAName()
        {
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            FormInfo fi = TrackAreas.MInf.ModInfo.Forms.Find(f => f.UniqName == "FormClientAreasMap");
            bool isNew;
            var form = (FormClientAreasMap)TrackAreas.MInf.ModInfo.FormFactory(fi, out isNew);
            try
            {
                Assert.True(form.InitContent());
                form.Show();
                var ctrl = Field<MapCtrl>(form, "MapCtrl1");
                for (int i = 0; i < 200 && ctrl.MapBitmap == null; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // The polygon tool starts from a rectangle of four points around the map's middle.
                Call(form, "BtnsToolBar_Click", Field<object>(form, "BtnAreaEditorPolygon"), EventArgs.Empty);
                Assert.IsType<PolygonEditor>(ctrl.EditorObj);

                bool refusedWithoutName = false;
                WhenShown<FAddArea>(props =>
                {
                    Field<TextBox>(props, "TBoxName").Text = " ";
                    Field<TextBox>(props, "TBoxDesc").Text = "Plac manewrowy";
                    Call(props, "BtnOK_Click", null, EventArgs.Empty);
                    refusedWithoutName = props.DialogResult != DialogResult.OK;
                    Field<TextBox>(props, "TBoxName").Text = "Plac";
                    Call(props, "BtnOK_Click", null, EventArgs.Empty);
                });
                // The editor's Accept button.
                ctrl.AcceptEdit();

                Assert.True(refusedWithoutName);
                int id = Convert.ToInt32(Scalar("SELECT idArea FROM Areas WHERE name LIKE 'Plac%'"));
                Assert.Equal((int)AreaTypes.Polygon, Convert.ToInt32(Scalar("SELECT idAreaType FROM Areas WHERE idArea = @id", id)));
                Assert.Equal(4, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AreaPoints WHERE idArea = @id", id)));
                Assert.NotNull(Field<AreasTreeView>(form, "AreasTree").FindNode(id));
                Assert.Equal(MapCtrl.EMoveMouseMapMode.Default, ctrl.MapMoveMode);
            }
            finally
            {
                form.Dispose();
                TrackAreas.MInf.ModInfo.RemoveForm(fi);
                AGS.CliConn = null;
            }
        }

    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.Plugins;
using Xunit;
using static Torlafen.Tests.RoutePlanning.RoutePlanningWindowsTests;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// Privibex orders imported through the wizard of its planner (FImportOrders), the
    /// addresses geocoded by the MapCenter stand-in (the map tests' setup).
    /// </summary>
    public partial class RoutePlanningMapTests
    {
        [Fact]
        public void PrivibexImportsOrdersFromACsvFileAndSavesThem()
        {
            string cs = mSql.ConnectionString();
            InitMapSource();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            Directory.CreateDirectory(mCacheDir);
            string csv = Path.Combine(mCacheDir, "orders.csv");
            // The header, then the order's row (its address and dates) and its item rows (the
            // category in the address-note column, the count in the date column).
            File.WriteAllText(csv, string.Join("\r\n",
                "Nr;X;Miejsce;Tel;Kod;Miasto;Ulica;Dom;Lokal;Uwagi;Wprowadzono;Odbior;Rola;Opis",
                "ZIO/77;;Sklep Rynek;123456789;31-001;Kraków;Rynek Główny;1;;;2033-05-01;2033-05-02;Kierowca;Pilne",
                "ZIO/77;;;;31-001;Kraków;Rynek Główny;1;;RTV;2;;;",
                "ZIO/77;;;;31-001;Kraków;Rynek Główny;1;;RTV;3;;;") + "\r\n", System.Text.Encoding.Default);

            Form form = Open(module, "FPrivibexRoutePlanning");
            try
            {
                WhenShown<Torlafen.RoutePlanning.Privibex.FImportOrders>(f =>
                {
                    var wizard = (DevComponents.DotNetBar.Wizard)Member(f, "WizardImport");
                    wizard.NavigateNext();
                    // The file chosen as the Add button hands it over, the files as the source.
                    object source = Member(f, "SourceCanv");
                    source.GetType().GetMethod("LoadFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(source, new object[] { new[] { csv } });
                    ((ComboBox)Member(source, "CBoxSorce")).SelectedIndex = 1;
                    // Source, filter (the default columns), then the preview: its first Next
                    // geocodes, the second goes on to the finish page.
                    for (int i = 0; i < 4; i++)
                        wizard.NavigateNext();
                    Assert.Same(Member(f, "FinishPage"), wizard.SelectedPage);
                    f.GetType().GetMethod("OnBtnFinishClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(f, new object[] { wizard, new System.ComponentModel.CancelEventArgs() });
                });
                Click(form, "buttonItem1_Click");
                Check();

                // A new contractor of the address, its area where the map found it, the order of
                // five items on it.
                int contr = Scalar(cs, "SELECT idContractor FROM Contractors WHERE postCode = '31-001' AND streetAddr = @p0", "Rynek Główny");
                int area = Scalar(cs, "SELECT idArea FROM RelContractors WHERE idContractor = @p0 AND idContrAreaType = 1", contr);
                Assert.Equal(19937, Scalar(cs, "SELECT CAST(ROUND(lon * 1000, 0) AS INT) FROM AreaPoints WHERE idArea = @p0 AND idPoint = 1", area));
                Assert.Equal(5, Scalar(cs, "SELECT boxesCnt FROM DeliveryDocuments WHERE idContractor = @p0 AND idArea = @p1 AND number = 'ZIO/77'", contr, area));
            }
            finally
            {
                Close(module, form);
            }
        }

        /// <summary>The map source as the program holds it once its licence has passed (its Init
        /// after the check: the default degeocoding layers).</summary>
        static void InitMapSource()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            object service = typeof(Torlafen.Maps.ModuleInfo).GetField("MapCenterDataService", field).GetValue(Torlafen.Maps.MInf.ModInfo);
            ((Torlafen.MapCenter.MapCenterDataSource)typeof(Torlafen.Maps.MapCenterDataService).GetField("DataSource", field).GetValue(service)).Init();
        }
    }
}

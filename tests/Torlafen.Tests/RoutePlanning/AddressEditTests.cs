using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;
using Xunit;
using static Torlafen.Tests.RoutePlanning.RoutePlanningWindowsTests;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// A contractor's area moved to its geocoded address: Lorranex's wrongly located contractor
    /// (EditContrAreaForm) and a Privibex order's address edited (FPrivibexEditRecord), with the
    /// MapCenter stand-in geocoding (the map tests' setup).
    /// </summary>
    public partial class RoutePlanningMapTests
    {
        [Fact]
        public void LorranexMovesAWronglyLocatedContractorsAreaToItsAddress()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module("LorranexInfo");
            // The contractor's area stands far from the address and has the error colour.
            int area = AddArea(cs, "Klient bledny", 21.50, 52.50);
            Scalar(cs, "UPDATE Areas SET color = @p0 WHERE idArea = @p1; SELECT 0", AGS.Const.ErrAreaColor, area);
            int contr = Scalar(cs, "INSERT INTO Contractors (idClientForeignDB, nameP1, nameP2, city, postCode, streetAddr, streetNumber) " +
                "VALUES (610, 'Klient', 'bledny', 'Warszawa', '00-002', 'Nowy Świat', '10'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar(cs, "INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            // The areas as the running client holds them.
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Areas);

            Form form = Open(module, "FLorranexRoutePlanning");
            Form dialog = null;
            try
            {
                form.Show();
                // The wrongly located contractors listed, ours chosen.
                ((CheckBox)Member(form, "CHBErrLocalize")).Checked = true;
                var docs = (Table)Member(form, "TableDocuments");
                Row row = docs.TableModel.Rows.Cast<Row>().Single(r => Member(r.Tag, "IdContractor").ToString() == contr.ToString());
                docs.TableModel.Selections.SelectCell(row.Index, 0);

                string[] address = null;
                WhenShown("Torlafen.RoutePlanning.Lorranex.EditContrAreaForm", f =>
                {
                    dialog = f;
                    address = new[] { "TBoxPostCode", "TBoxCity", "TBoxStreet", "TBoxStreetNumber" }.Select(n => ((Control)Member(f, n)).Text).ToArray();
                    // Located by the address, then accepted.
                    Click(f, "OnBtnLocalizeClick");
                    var ok = (Button)Member(Member(f, "okCancelLogo1"), "Button_OK");
                    ok.PerformClick();
                });
                Click(form, "OnMISetAreaClick");
                Check();

                Assert.Equal(new[] { "00-002", "Warszawa", "Nowy Świat", "10" }, address);
                // The area's centre is where the map found the address, its colour cleared.
                Assert.Equal(21019, Scalar(cs, "SELECT CAST(ROUND(lon * 1000, 0) AS INT) FROM AreaPoints WHERE idArea = @p0 AND idPoint = 1", area));
                Assert.Equal(52233, Scalar(cs, "SELECT CAST(ROUND(lat * 1000, 0) AS INT) FROM AreaPoints WHERE idArea = @p0 AND idPoint = 1", area));
                Assert.Equal(0, Scalar(cs, "SELECT COUNT(*) FROM Areas WHERE idArea = @p0 AND color IS NOT NULL", area));
            }
            finally
            {
                // The planner leaves its closed dialog (and its map) to the collector.
                dialog?.Dispose();
                Close(module, form);
            }
        }

        [Fact]
        public void PrivibexEditsAnOrdersAddressAndMovesItsArea()
        {
            string cs = mSql.ConnectionString();
            InitMapSource();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int area = AddArea(cs, "Punkt ZSEE", 21.50, 52.50);
            int contr = Scalar(cs, "INSERT INTO Contractors (idClientForeignDB, nameP1, nameP2, city, postCode, streetAddr, streetNumber, phone) " +
                "VALUES (620, 'Punkt ZSEE', 'Punkt', 'Warszawa', '00-001', 'Marszałkowska', '1', '600700800'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar(cs, "INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            // The areas as the running client holds them; a new order of three days ago (the
            // planner lists new orders dated up to the period's end, two days back) with every
            // annotation field the import writes.
            AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.Areas);
            int doc = Scalar(cs, "INSERT INTO DeliveryDocuments (idContractor, idArea, date, number, boxesCnt, idSendState, annotation) VALUES (@p0, @p1, @p2, 'ZIO/88', 2, 1, " +
                "'<annotation><typeList><type count=\"2\">RTV</type></typeList><addressAnnotation>brama</addressAnnotation><receptDate>2033-05-02</receptDate><receptDateInfo>rano</receptDateInfo>" +
                "<role>Kierowca</role><orderAnnotation>Pilne</orderAnnotation><placeZSEE>Punkt ZSEE</placeZSEE></annotation>'); SELECT CAST(SCOPE_IDENTITY() AS INT)", contr, area, DateTime.Today.AddDays(-3));

            Form form = Open(module, "FPrivibexRoutePlanning");
            Form dialog = null;
            try
            {
                var docs = (Table)Member(form, "TableDocuments");
                Row row = docs.TableModel.Rows.Cast<Row>().Single(r => ((string)Member(r.Tag, "Number")).Trim() == "ZIO/88");
                docs.TableModel.Selections.SelectCell(row.Index, 0);

                string[] shown = null;
                WhenShown("Torlafen.RoutePlanning.Privibex.FPrivibexEditRecord", f =>
                {
                    dialog = f;
                    shown = new[] { "TBoxNumberZIO", "TBoxPlaceZSEE", "TBoxPhone" }.Select(n => ((Control)Member(f, n)).Text).ToArray();
                    // The address corrected, located again, then accepted.
                    object input = Member(f, "AddrInp");
                    input.GetType().GetProperty("PostCode").SetValue(input, "00-002");
                    input.GetType().GetProperty("Street").SetValue(input, "Nowy Świat");
                    input.GetType().GetProperty("StreetNumber").SetValue(input, "10");
                    Click(f, "OnBtnLocalizeClick");
                    Click(f, "OnOkClick");
                });
                Click(form, "OnMIDocDetailsClick");
                Check();

                Assert.Equal(new[] { "ZIO/88", "Punkt ZSEE", "600700800" }, shown);
                // The contractor has the new address, the order's area stands where the map found it.
                Assert.Equal(1, Scalar(cs, "SELECT COUNT(*) FROM Contractors WHERE idContractor = @p0 AND postCode = '00-002' AND streetAddr = @p1 AND streetNumber = '10'", contr, "Nowy Świat"));
                Assert.Equal(21019, Scalar(cs, "SELECT CAST(ROUND(lon * 1000, 0) AS INT) FROM AreaPoints WHERE idArea = @p0 AND idPoint = 1", area));
                Assert.Equal(2, Scalar(cs, "SELECT boxesCnt FROM DeliveryDocuments WHERE idDeliveryDocument = @p0", doc));
            }
            finally
            {
                // The planner leaves its closed dialog (and its map) to the collector.
                dialog?.Dispose();
                Close(module, form);
            }
        }
    }
}

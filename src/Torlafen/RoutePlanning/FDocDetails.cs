/*
 * Shows one delivery document and its contractor in a read-only dialog. The constructor stores the
 * document, builds the controls, then calls Localize and SetContent in that order, so SetContent
 * fills controls that already exist. SetContent copies the document's fields first, then loads the
 * contractor record by its id and fills the contractor fields from that record.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.MapControl;

using Torlafen.LangTools;


namespace Torlafen.RoutePlanning
{
    public partial class FDocDetails : Form, ILocalizable
    {
        private BaseDelivDoc mDeliveryDoc;

        public FDocDetails(BaseDelivDoc doc)
        {
            mDeliveryDoc = doc;
            InitializeComponent();

            Localize();
            SetContent();
        }

        public void Localize()
        {
        }

        /// <summary>
        /// Null fields leave their boxes empty. If the contractor record cannot be read, only the
        /// document fields and the contractor ID are shown.
        /// </summary>
        public void SetContent()
        {
            if (mDeliveryDoc == null)
                return;

            // The "D8" format pads to eight digits, so 42 becomes 00000042.
            if (!mDeliveryDoc.IdDocumentForeignDB.IsNull)
                TBID.Text = mDeliveryDoc.IdDocumentForeignDB.Value.ToString("D8");

            if (!mDeliveryDoc.Value.IsNull)
                TBValue.Text = mDeliveryDoc.Value.Value.ToString();

            TBNr.Text = mDeliveryDoc.Number.Trim();

            if (!mDeliveryDoc.IdSendState.IsNull)
            {
                string stateText = "";
                // A send state missing from the dictionary leaves the state box empty.
                if (DDSendStates.Dict.TryGetValue((DeliveryDocSendStates)mDeliveryDoc.IdSendState.Value, out stateText))
                    TBState.Text = stateText;
            }

            if (!mDeliveryDoc.Date.IsNull) 
                TBDoDate.Text = mDeliveryDoc.Date.Value.Date.ToString();
            if (!mDeliveryDoc.SendDate.IsNull)
                TBSendDate.Text = mDeliveryDoc.SendDate.Value.ToString("yyyy-MM-dd");
            TBDestText.Text = mDeliveryDoc.Destination;
            if (!mDeliveryDoc.IdArea.IsNull)
                TBDestArea.Text = MapTools.GetArea(mDeliveryDoc.IdArea);

            if (!mDeliveryDoc.Contractor.IdClientForeignDB.IsNull)
                TBIDC.Text = mDeliveryDoc.Contractor.IdClientForeignDB.Value.ToString("D8");

            BaseContractor contr = new BaseContractor();
            if (!contr.Read(mDeliveryDoc.Contractor.IdContractor))
                return;

            TBName1C.Text = contr.NameP1.Trim();
            TBName2C.Text = contr.NameP2.Trim();
            TBCityC.Text = contr.City.Trim();
            TBPostCodeC.Text = contr.PostCode.Trim();
            TBStreetC.Text = contr.StreetAdr.Trim();
            TBPhoneC.Text = contr.Phone.Trim();

            // Opening hours and remarks come from the OpenTime and Other entries of the
            // contractor's Info text. A missing entry gives an empty box.
            Xml xml = new Xml(contr.Info.Trim(), "Info");
            TBFromToC.Text =  xml.GetValue("Info/OpenTime", "");
            TBWarningsC.Text = xml.GetValue("Info/Other", "");

            foreach(BaseArea area in contr.AreasLst)
            {
                ListViewItem item = new ListViewItem(area.Name);
                item.SubItems.Add(area.Info);
                // Each area row holds the name, the info and the id as "#" plus five digits, so 7
                // shows as #00007.
                item.SubItems.Add(String.Format("#{0:D5}", area.IdArea.Value));
                LVAreasC.Items.Add(item);
            }  
        }
    }
}

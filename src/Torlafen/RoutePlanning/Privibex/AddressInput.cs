/*
 * A user control for entering a postal address in six text boxes (post code, city, district,
 * street, building number, flat number), each paired with a label that can show a coloured status
 * icon. The text properties return the trimmed box contents and store assigned values as given.
 * The state properties map an EAddressStat value straight onto the label's image index in the
 * shared StateImgList. The constructor builds the controls, replaces the label texts with
 * localized ones when a localizer exists, loads three circle images into the list, and then sets
 * every field's state to Unknow.
 */
using System;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;

namespace Torlafen.RoutePlanning.Privibex
{
    /// <summary>
    /// Komponent wejściowy danych adresowych
    /// </summary>
    public partial class AddressInput : UserControl, ILocalizable
    {
        /// <summary>
        /// Kod pocztowy
        /// </summary>
        public string PostCode
        {
            // Reading trims leading and trailing spaces but writing does not, so a value set as "
            // 00-950 " reads back as "00-950".
            get { return TBoxPostCode.Text.Trim(); }
            set { TBoxPostCode.Text = value; }
        }

        /// <summary>
        /// Stan pola kodu pocztowego
        /// </summary>
        public EAddressStat PostCodeState
        {
            // The enum value is used directly as an index into StateImgList, so the enum's
            // numbering must match the order in which the constructor adds images.
            get { return (EAddressStat)this.LPostCode.ImageIndex; }
            // Only the number is stored here; the label looks up the image in StateImgList when it
            // paints.
            set { this.LPostCode.ImageIndex = (int)value; }
        }

        /// <summary>
        /// Miasto
        /// </summary>
        public string City
        {
            get { return TBoxCity.Text.Trim(); }
            set { TBoxCity.Text = value; }
        }

        /// <summary>
        /// Stan pola miasta
        /// </summary>
        public EAddressStat CityState
        {
            get { return (EAddressStat)this.LCity.ImageIndex; }
            set { this.LCity.ImageIndex = (int)value; }
        }

        /// <summary>
        /// Dzielnica
        /// </summary>
        public string District
        {
            get { return TBoxDistrict.Text.Trim(); }
            set { TBoxDistrict.Text = value; }
        }

        /// <summary>
        /// Stan pola dzielnicy
        /// </summary>
        public EAddressStat DistrictState
        {
            get { return (EAddressStat)this.LDistrict.ImageIndex; }
            set { this.LDistrict.ImageIndex = (int)value; }
        }

        /// <summary>
        /// Ulica
        /// </summary>
        public string Street
        {
            get { return TBoxStreet.Text.Trim(); }
            set { TBoxStreet.Text = value; }
        }

        /// <summary>
        /// Stan pola ulicy
        /// </summary>
        public EAddressStat StreetState
        {
            get { return (EAddressStat)this.LStreet.ImageIndex; }
            set { this.LStreet.ImageIndex = (int)value; }
        }

        /// <summary>
        /// Numer domu
        /// </summary>
        public string StreetNumber
        {
            get { return TBoxStreetNumber.Text.Trim(); }
            set { TBoxStreetNumber.Text = value; }
        }

        /// <summary>
        /// Stan numeru domu
        /// </summary>
        public EAddressStat StreetNumberState
        {
            get { return (EAddressStat)this.LStreetNumber.ImageIndex; }
            set { this.LStreetNumber.ImageIndex = (int)value; }
        }

        /// <summary>
        /// Numer lokalu
        /// </summary>
        public string FlatNumber
        {
            get { return TBoxFlatNumber.Text.Trim(); }
            set { TBoxFlatNumber.Text = value; }
        }

        /// <summary>
        /// Stan pola numeru lokalu
        /// </summary>
        public EAddressStat FlatNumberState
        {
            get { return (EAddressStat)this.LFlatNumber.ImageIndex; }
            set { this.LFlatNumber.ImageIndex = (int)value; }
        }

        public AddressInput()
        {
            // This must run first, because it creates the labels and the image list that Localize
            // and the following lines use.
            InitializeComponent();
            // When a localizer is present, this overwrites the label texts set in
            // InitializeComponent.
            Localize();

            // The designer creates StateImgList empty, so these three images are its only entries,
            // at indexes 0 (green), 1 (yellow) and 2 (red).
            this.StateImgList.Images.Add(Resources.BackCircleGreen16);
            this.StateImgList.Images.Add(Resources.BackCircleYellow16);
            this.StateImgList.Images.Add(Resources.BackCircleRed16);
            // Each field's state is set explicitly so every label shows a defined icon from the
            // start.
            this.PostCodeState = EAddressStat.Unknow;
            this.CityState = EAddressStat.Unknow;
            this.DistrictState = EAddressStat.Unknow;
            this.StreetState = EAddressStat.Unknow;
            this.StreetNumberState = EAddressStat.Unknow;
            this.FlatNumberState = EAddressStat.Unknow;
        }

        public void Localize()
        {
            // With no localizer, the labels keep the texts assigned in InitializeComponent.
            if (LC.Localizer == null)
                return;
            this.LPostCode.Text = LC.Localizer["Common.Zip"];
            this.LCity.Text = LC.Localizer["Maps.City"];
            this.LDistrict.Text = LC.Localizer["RoutePlan.LDistrict"];
            this.LStreet.Text = LC.Localizer["Common.Street"];
            this.LStreetNumber.Text = LC.Localizer["Common.BuildingNumber"];
            this.LFlatNumber.Text = LC.Localizer["Common.FlatNumber"];
        }
    }
}

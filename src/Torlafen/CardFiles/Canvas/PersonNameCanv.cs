/*
 * Edits a person's name, acronym, identity numbers, birth date and photo. Typing in the name or
 * surname box rebuilds the acronym. The photo buttons either load a chosen file, shrunk to fit
 * 480×640, or restore a default image, and UserPhoto records which one is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Canvas
{
	public partial class PersonNameCanv : UserControl, ILocalizable, ICanvas
	{
		private bool mUserPhoto;

		public PersonNameCanv()
		{
			InitializeComponent();
			PBoxPhoto.Image = ResData.Properties.Resources.man128;
			BtnDelPhoto.Image = ResData.Properties.Resources.Delete16;
			// Rejects future birth dates; the limit is fixed when the control is constructed.
			BirthDatePicker.MaxDate = DateTime.Now;

		}

		#region ICanvas Members

		public void Init()
		{
		}

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				CheckBoxAddress.Text = LC.Localizer["CardFiles.CheckBoxAddress"];
				LabelAcronym.Text = LC.Localizer["CardFiles.LabelAcronym"];
				LabelSurname.Text = LC.Localizer["CardFiles.LabelSurname"];
				LabelName.Text = LC.Localizer["CardFiles.LabelNameUser"];
				LabelIdentityCard.Text = LC.Localizer["CardFiles.LabelIdentityCard"];
				LabelDriverLicense.Text = LC.Localizer["CardFiles.LabelDriverLicense"];
				LabelPesel.Text = LC.Localizer["CardFiles.LabelPesel"];
			}
		}

		string ICanvas.Name
		{
			get { return Name; }
			set { Name = value; }
		}
		
		#endregion

		private void OnNameChange(object sender, EventArgs e)
		{
			string acronym = TextBoxName.Text.Trim();
			string surname = TextBoxSurname.Text.Trim();
			if (surname.Length > 0)
			{
				// The acronym is the trimmed first name plus the surname's first letter, e.g.
				// "Jan" and "Kowalski" give "JanK".
				acronym = acronym + surname[0].ToString();
			}
			// Cut to 29 characters, below the box's MaxLength of 30.
			if (acronym.Length > 29)
			{
				acronym = acronym.Remove(29);
			}
			TextBoxAcronym.Text = acronym;
		}

		private void BtnEditPhoto_Click(object sender, EventArgs e)
		{
			if (PhotoFileDlg.ShowDialog() == DialogResult.OK)
			{
                Image img = new Bitmap(PhotoFileDlg.FileName);
                if (img.Width > 480 || img.Height > 640)
                {
                    // Takes the smaller of the two ratios so both sides fit, e.g. 960×960: 0.5
                    // versus 0.667 gives 0.5, so 480×480.
                    double scale = 480.0 / (double)img.Width;
                    if (640.0 / img.Height < scale)
                    {
                        scale = 640.0 / img.Height;
                    }
                    Size newSize = new Size((int)(scale * (double)img.Width), (int)(scale * (double)img.Height));
                    img = new Bitmap(img, newSize);
                }
                
                PBoxPhoto.Image = img;
				if (PBoxPhoto.Image == null)
				{
					PBoxPhoto.SizeMode = PictureBoxSizeMode.Normal;
				}
				else
				{
					// Zoom only when the image exceeds the 120×160 box; smaller images show at
					// their own size.
					if ((PBoxPhoto.Width < PBoxPhoto.Image.Width) || (PBoxPhoto.Height < PBoxPhoto.Image.Height))
					{
						PBoxPhoto.SizeMode = PictureBoxSizeMode.Zoom;
					}
					else
					{
						PBoxPhoto.SizeMode = PictureBoxSizeMode.Normal;
					}
					mUserPhoto = true;
				}
			}
		}
		
		public bool UserPhoto
		{
			get { return mUserPhoto; }
			set { mUserPhoto = value; }
		}

		private void OnBtnDelPhotoClick(object sender, EventArgs e)
		{
			mUserPhoto = false;
			PBoxPhoto.SizeMode = PictureBoxSizeMode.Normal;
			// The default image comes from FEditPerson, chosen by the current first name.
			PBoxPhoto.Image = (Image)FEditPerson.GetDefaultImg(TextBoxName.Text);
		}

		private void OnBirthDatePickerValueChange(object sender, EventArgs e)
		{
			if (BirthDatePicker.IsEmpty)
			{
				// A single space makes an empty picker show no date text.
				BirthDatePicker.CustomFormat = " ";
			}
			else
			{
				BirthDatePicker.CustomFormat = "yyyy-MM-dd";
			}
		}
	}
}

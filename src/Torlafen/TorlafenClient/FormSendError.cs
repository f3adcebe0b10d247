/*
 * Collects a user's error report and emails it with diagnostics. Choosing a notification type
 * fills the contact labels from a contacts XML configuration that is cached in mConf. On OK,
 * CheckData validates the input, SendMail builds and sends the report with logs and attached
 * files, and only then does SendConfirm mail the sender a copy that quotes the report number
 * PrepareErrorMessage stored in mNumber. Vehicles picked in a separate dialog are appended to the
 * description, and their list string is kept in mDevices for the INI attachment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;
using System.Xml;
using Torlafen.Utils;
using System.IO;
using Torlafen.DataTypes;
using System.Net.Mail;
using DevComponents.DotNetBar.Controls;
using System.Drawing;
using Torlafen.CommonComp;

namespace Torlafen.TorlafenClient
{
	/// <summary>
	/// The dialog is used modally. OkCancelLogo1_ClickOk sets DialogResult, and after a successful
	/// send the caller can read Number.
	/// </summary>
	public class FormSendError : Form, ILocalizable
	{
		/// <summary>
		/// Stays null until a type is first selected. Its Config string holds Contact elements with
		/// Type, Order, Name, Telephone, Mobile and Mail children, and both OnNotifiTypeChange and
		/// GetContact parse it.
		/// </summary>
		private BaseGlobalConfig mConf;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox RichTBoxDesc;
		private System.Windows.Forms.Label LabelSender;
		private System.Windows.Forms.TextBox TBoxSender;
		private System.Windows.Forms.Label LabelRecepient;
		private System.Windows.Forms.TextBox TBoxRecepient;
		private BevelLine BLineInfo;
		private BevelLine BLineErrorDesc;
		private BevelLine BLineContact;
		private System.Windows.Forms.Label LabelInfo;
		private System.Windows.Forms.Label LabelMobile;
		private System.Windows.Forms.TextBox TBoxMobile;
		private System.Windows.Forms.Label LabelPhone;
		private System.Windows.Forms.TextBox TBoxPhone;
		private OkCancelLogo OkCancelLogo1;
		private BevelLine BLineErrType;
		private BevelLine BLineCars;
		private ComboCliNotifiType ComboCliNotifiType1;
		private DevComponents.DotNetBar.ButtonX BtnSelectCars;
		private System.Windows.Forms.CheckBox ChBoxScreeAccept;
		private BevelLine bevelLine1;

		public FormSendError()
		{
			// The controls must exist before RefreshCombo and Localize touch them, so this call
			// comes first.
			InitializeComponent();
			// The notification types the user picks from (CheckData refuses a report without one).
			ComboCliNotifiType1.RefreshCombo();
			Localize();
			CLocaliz.TxT(this);
		}

		/// <summary>
		/// Replaces the designer placeholder texts, which start with "---", by key. The contact
		/// labels are left alone because OnNotifiTypeChange fills them.
		/// </summary>
		public void Localize()
		{
			// With no localizer, the designer texts are kept.
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["TorlafenClient.FormSendError"];
				BLineInfo.Text = LC.Localizer["Messages.Info"];
				LabelInfo.Text = LC.Localizer["TorlafenClient.LabelInfo"];	
				BLineErrorDesc.Text = LC.Localizer["TorlafenClient.ErrorDesc"];	
				BLineContact.Text = LC.Localizer["TorlafenClient.Contact"];	
				LabelSender.Text = LC.Localizer["TorlafenClient.LabelSender"];
				LabelRecepient.Text = LC.Localizer["TorlafenClient.LabelRecepient"];
				LabelMobile.Text = LC.Localizer["TorlafenClient.LabelMobile"];
				LabelPhone.Text = LC.Localizer["TorlafenClient.LabelPhone"];
				OkCancelLogo1.ButtonOK.Text = LC.Localizer["Common.Send"];
				BLineErrType.Text = LC.Localizer["TorlafenClient.ErrorType"];
				BLineCars.Text = LC.Localizer["TorlafenClient.Cars"];
				ChBoxScreeAccept.Text = LC.Localizer["TorlafenClient.LabelScreenAccept"];
			}
		}

		/// <summary>
		/// Handles the OK button of OkCancelLogo1. Validation, the report mail and the confirmation
		/// run strictly in that order, and each step runs only if the one before it succeeded.
		/// </summary>
		private void OkCancelLogo1_ClickOk(object sender, EventArgs e)
		{
			if (CheckData())
			{
				if (SendMail())
				{
					// This must follow SendMail, because the report number that the confirmation
					// quotes is only created while the report is being built.
					SendConfirm();
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					// When the form is shown modally, any result other than None closes it, so a
					// failed send closes the dialog without sending the confirmation.
					this.DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				// None keeps the dialog open so the user can correct the input.
				this.DialogResult = DialogResult.None;
			}				
		}

		/// <summary>
		/// The labels and recipient boxes are reset first, so a type with no matching contact
		/// leaves the defaults in place.
		/// </summary>
		private void OnNotifiTypeChange(object sender, EventArgs e)
		{
			LabelContact.Text = "";
			labelContact2.Text = "";
			TBoxRecepient.Text = "service_desk@support.example";
			TBoxRecepient2.Text = "";
			// With no type selected, the labels stay cleared and the configuration is not read.
			if (ComboCliNotifiType1.SelectedType.HasValue == false)
				return;
			// The contact configuration is read once and cached in mConf. GetContact only sees
			// contacts after this handler has run.
			if (mConf == null)
			{
				mConf = new BaseGlobalConfig();
				mConf.Read(GlobalConfigTypes.ContactsInfo);
			}
			// The built-in contact list is used only when the stored configuration is empty.
			if (string.IsNullOrEmpty(mConf.Config))
			{
				//wpisanie domyślnych treści	
				mConf.Config = @"<Contacts>
          <Contact><Type>0</Type><Order>1</Order><Name>Biuro obsługi klienta</Name><Telephone>(00) 000-00-00 wew 3</Telephone><Mobile>600 000 000 wew. 3</Mobile><Mail>service@support.example</Mail></Contact>
          <Contact><Type>1</Type><Order>1</Order><Name>Biuro obsługi klienta</Name><Telephone>(00) 000 00 00 wew 3</Telephone><Mobile>600 000 000 wew. 3</Mobile><Mail>service@support.example</Mail></Contact>
          <Contact><Type>2</Type><Order>1</Order><Name>Biuro obsługi klienta</Name><Telephone>(00) 000-00-00 wew 3</Telephone><Mobile>600 000 000 wew. 3</Mobile><Mail>service@support.example</Mail></Contact>
          <Contact><Type>4</Type><Order>1</Order><Name>Produkt Manager - Jan Nowak</Name><Telephone>(00) 000-00-00 wew 80</Telephone><Mobile>600 000 001</Mobile><Mail>product.manager@support.example</Mail></Contact>
          <Contact><Type>5</Type><Order>1</Order><Name>Faktury</Name><Telephone>(00) 000-00-00</Telephone><Mobile>600 000 000</Mobile><Mail>invoices@support.example</Mail></Contact>
          </Contacts>";
			}

			// typy zapisane w defaultowym konfigu
			// 0-app
			// 1-service
			// 2-fuel
			// 4-plusy

			XMLDocSupport doc = new XMLDocSupport("Contacts");
			// Each Contact node is then reloaded into its own document so that its fields can be
			// read with the same short paths.
			doc.LoadXML(mConf.Config);
			foreach (XmlNode node in doc.SelectNodes("/Contact"))
			{
				XMLDocSupport docResult = new XMLDocSupport("Contact");
				docResult.LoadXML(node.OuterXml);
                // The type is compared by its numeric enum value. The built-in list has types 0,
                // 1, 2, 4 and 5, so a type whose value is 3 matches nothing and leaves the cleared
                // labels and the default recipient.
                if (docResult.GetInt("/Type") == (int)ComboCliNotifiType1.SelectedType.Value)
                {
                    // A missing Order counts as 1. Order 1 fills the main contact, and any other
                    // order fills the second one. If several contacts share a slot, the last one
                    // wins.
                    if (docResult.GetValue("/Order", 1) == 1) 
                    {
                        // Placeholder {4} takes the phrase from GetFunctionName, which is empty
                        // for Ideas and for any type without a case, so the sentence then ends
                        // after "do".
                        string str = string.Format(@"<p>Zgłoszenie zostanie wysłane do {4}<br/><br/><font size='10'><b>{0}</b><br/>tel. {1}<br/>kom. {2}<br/><u><font color='#0078af'>{3}</font></u></font></p>",
                        docResult.GetString("/Name"),
                        docResult.GetString("/Telephone"),
                        docResult.GetString("/Mobile"),
                        docResult.GetString("/Mail"),
                        GetFunctionName(ComboCliNotifiType1.SelectedType.Value));
                        LabelContact.Text = str;
                        // The recipient boxes are display only. The report's actual recipients are
                        // chosen in PrepareErrorMessage.
                        TBoxRecepient.Text = docResult.GetString("/Mail");
                    }
                    else
                    {
                        // This template has no {4}. string.Format ignores the extra fifth
                        // argument, so the second contact shows no "sent to" sentence.
                        string str = string.Format(@"<p><font size='10'><b>{0}</b><br/>tel. {1}<br/>kom. {2}<br/><u><font color='#0078af'>{3}</font></u></font></p>",
                                                    docResult.GetString("/Name"),
                                                    docResult.GetString("/Telephone"),
                                                    docResult.GetString("/Mobile"),
                                                    docResult.GetString("/Mail"),
                                                    GetFunctionName(ComboCliNotifiType1.SelectedType.Value));
                        labelContact2.Text = str;
                        TBoxRecepient2.Text = docResult.GetString("/Mail");
                    }
                }
			}
		}
		/// <summary>
		/// Pobranie nazwy funkcji ze względu na typ komunikatu
		/// </summary>
		/// <param name="type"></param>
		private object GetFunctionName(CliNotifiType type)
		{
			// The returned phrase is used both in the on-screen label and in the confirmation text
			// from GetContact.
			switch (type)
			{
				case CliNotifiType.Application:
					return "specjalisty ds. aplikacji";
				case CliNotifiType.Device:
					return "specjalisty ds. serwisu";
				case CliNotifiType.Fuel:
					return "specjalisty ds. pomiaru paliwa";
				case CliNotifiType.Ideas:
					return "";
				default:
					return "";
			}
		}

		/// <summary>
		/// Every contact of the selected type is listed, whatever its Order. SelectedType.Value
		/// requires a selected type, which CheckData guarantees before any send.
		/// </summary>
		private string GetContact()
		{
			// mConf is still null only if the type-change handler has never run with a type
			// selected. An empty result drops the contact section from the confirmation.
			if (mConf == null)
				return "";
			if (string.IsNullOrEmpty(mConf.Config))
				return "";

			XMLDocSupport doc = new XMLDocSupport("Contacts");
			doc.LoadXML(mConf.Config);
			XmlNodeList nodeList = doc.SelectNodes("/Contact"); // obsługa jednego typu			
			int findCount = 0;
			StringBuilder sb = new StringBuilder();
			foreach (XmlNode node in nodeList)
			{
				XMLDocSupport docResult = new XMLDocSupport("Contact");
				docResult.LoadXML(node.OuterXml);
				if (docResult.GetInt("/Type") == (int)ComboCliNotifiType1.SelectedType.Value)
				{					
					findCount++;
					// AppendFormat returns the same builder, so the assignment changes nothing.
					// Each match adds a block that starts with a blank line, and unlike the label,
					// every Order value is included.
					sb = sb.AppendFormat("\n{0}:\n{1}\ntel. {2}\nkom. {3}\n{4}\n",
						GetFunctionName(ComboCliNotifiType1.SelectedType.Value),
						docResult.GetString("/Name"),
						docResult.GetString("/Telephone"),
						docResult.GetString("/Mobile"),
						docResult.GetString("/Mail"));
				}
			}
			// With the built-in list, each listed type has exactly one contact, so this gives the
			// prefix sentence followed by one block.
			if (findCount > 0)
                return string.Format("\nZgłoszenie zostanie wysłane do {0}", sb.ToString());
			else
				return "";
		}

		/// <summary>
		/// Checks run in a fixed order: type, description, phones, then sender address. The first
		/// failure shows a warning, and returning false keeps the dialog open.
		/// </summary>
		private bool CheckData()
		{
			if (!ComboCliNotifiType1.SelectedType.HasValue)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.ErrorTypeError"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// Trim means a description of only spaces or line breaks counts as empty.
			if (RichTBoxDesc.Text.Trim().Length < 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.ErrorDescError"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// At least one of the two phone fields must normalize. The raw field text, not the
			// normalized number, is what gets sent.
			if (NormalizePhone(TBoxMobile.Text.Trim()) == null && NormalizePhone(TBoxPhone.Text.Trim()) == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.ErrorContactPhones"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			// A short or malformed sender address is not blocking. If the user answers Yes, the
			// report is sent anyway, and SendConfirm then skips the confirmation.
			if (TBoxSender.Text.Trim().Length < 8 || IsCorrect(TBoxSender.Text.Trim()) == false)
			{
				if (TorlafenMessageBox.Show(LC.Localizer["Messages.ErrorSenderMail"], LC.Localizer["Messages.Warning"],
					MessageBoxButtons.YesNo, MessageBoxIconA.Warning) == DialogResult.Yes)
					return true;
				else
					return false;
			}
			return true;
		}

		/// <summary>
		/// Keeps only digits and drops one leading '0'. The result must have 9 digits, or 11 digits
		/// starting with "48", in which case that prefix is removed. For example, "+48 600-000-000"
		/// gives "48600000000" and then "600000000", and "0 600 000 000" gives "600000000". Empty
		/// or other input gives null.
		/// </summary>
		private string NormalizePhone(String phone)
		{
			// The digits are collected one character at a time, so spaces, dashes, brackets and
			// '+' are all dropped.
			string result = "";
			for (int i = 0; i < phone.Length; i++)
			{
				char c = phone[i];
				if (c >= '0' && c <= '9')
					result += c.ToString();
			}
			if (result.Length > 0)
			{
				// Only one zero is removed. For example, "0048 600 000 000" gives 13 digits, then
				// 12, and so it returns null.
				if (result[0] == '0')
					result = result.Substring(1); //usunięcie 1 znaku
			}

			if (result.Length == 9)
				return result;
			else if (result.Length == 11 && result.IndexOf("48") == 0)
				return result.Substring(2);
			else
				return null;
		}

		private bool IsCorrect(string email)
		{
			int ind = email.IndexOf('@');
			int indPoint = email.LastIndexOf('.');

			if (ind == -1 || ind >= indPoint - 1 || indPoint >= email.Length - 2)
				return false;
			return true;
		}

		/// <summary>
		/// The dialog closes with OK whether or not this succeeds. Failures are only logged and are
		/// not shown to the user.
		/// </summary>
		private bool SendConfirm()
		{
			// This repeats the sender check from CheckData. A report the user chose to send with a
			// bad address gets no confirmation.
			if (TBoxSender.Text.Trim().Length < 8 || IsCorrect(TBoxSender.Text.Trim()) == false)
				return false;
			MailMessage message = null;

			try
			{			
				// Building the message is inside the try block, so an exception from it (for
				// example from the address constructors) is logged too.
				message = PrepareConfirmationMessage();
				MailSender.Send(message);
			}
			catch (Exception exc)
			{
				Logs.Log(Logs.LogLevel.Error, exc);
				return false;
			}
			finally
			{
				if (message != null)
					message.Dispose();
			}
			return true;
		}

		/// <summary>
		/// Depends on mNumber, so it must run after PrepareErrorMessage. Otherwise the subject and
		/// body carry an empty number.
		/// </summary>
		private MailMessage PrepareConfirmationMessage()
		{
			//nadawca
			MailMessage message = new MailMessage()
			{
				From = new MailAddress(AGS.Config.SMTPServer.ReplyAddress),
				To = { TBoxSender.Text.Trim() },
				Subject = String.Format("Zgłoszenie błędu w programie BradeZa. Nr zgłoszenia: {0}", mNumber),
				IsBodyHtml = false
			};
			StringBuilder body = new StringBuilder();
			body.AppendFormat("Zgłoszenie zostało przyjęte.\nNumer zgłoszenia: {0}.\n", mNumber);

			// An empty result adds nothing, so the body goes straight from the number to the error
			// type.
			String consigneeInfo = GetContact();
			if (consigneeInfo.Length > 0)
				body.AppendFormat("{0}", consigneeInfo);
			string ErrorType = "";
			if (ComboCliNotifiType1.SelectedType.HasValue)
				ErrorType = DictNotifiType.Dict[ComboCliNotifiType1.SelectedType.Value].Name;
			body.AppendFormat("\n\nTyp błędu: {0}\n", ErrorType); 
			body.AppendFormat("Opis błędu\n----------------------------\n{0}\n----------------------------\n\n\n", RichTBoxDesc.Text);
			// A fixed footer with the vendor's contact block ends every confirmation.
			String contact = "Example Technologia\nSp z o.o.\nul. Przykładowa 1\n00-000 Miasto\ntel. / fax. (0 00) 000 00 00\nwww.support.example";
			body.Append(contact);
			message.Body = body.ToString();
			return message;
		}

		private bool SendMail()
		{			
			MailMessage message = null;
			// The wait cursor covers building the message, writing the INI file and sending, which
			// all run on the UI thread.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				message = PrepareErrorMessage();
				MailSender.Send(message);
			}
			catch (Exception exc)
			{
				// The cursor is reset here and after the try block, so it is restored on both
				// paths.
				this.Cursor = System.Windows.Forms.Cursors.Default;
				// This is the only path where a send failure is shown to the user. The caller then
				// sets DialogResult Cancel.
				TorlafenMessageBox.Show(LC.Localizer["StdReports.SendMailError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				Logs.Log(Logs.LogLevel.Error, exc);
				return false;
			}
			finally
			{
				// Disposing the message also disposes its attachments, which releases the attached
				// files.
				if (message != null)
					message.Dispose();
			}
			this.Cursor = System.Windows.Forms.Cursors.Default;
			return true;
		}

		/// <summary>
		/// The result carries up to three attachments (the screenshot, the configuration file and
		/// the INI file). The caller owns it and must dispose it to release those files.
		/// </summary>
		private MailMessage PrepareErrorMessage()
		{
			MailMessage message = new MailMessage();
			message.From = new MailAddress(Torlafen.Kernel.AGS.Config.SMTPServer.ReplyAddress);			
			// The main recipient always receives the report, and the mailbox of the selected type
			// is added to it.
			message.To.Add(Torlafen.Kernel.AGS.Config.NotifyMainRecipient);
			string errorType = "";
			if (ComboCliNotifiType1.SelectedType.HasValue)
			{
				CliNotifiObj obj = DictNotifiType.Dict[ComboCliNotifiType1.SelectedType.Value];
				// If the type's mailbox is the same as the main recipient, the address is simply
				// added a second time.
				message.To.Add(obj.EmailAdres);
				errorType = obj.Name;
			}

            // The first nine characters ("Torlafen_") of the base name are dropped for the subject and the body.
            String dbName = Torlafen.Kernel.AGS.LicenseKey.BaseName.Substring(9);
            // With an "AllBases" license, the current database name is reported instead, also with
            // its first nine characters removed.
            if (dbName == "AllBases" && AGS.CurrentDBName != "") {
                dbName = AGS.CurrentDBName.Substring(9);
            }

			// The number is kept in mNumber for Number and for the confirmation mail, so it is
			// only set once the report has been built.
			mNumber = MakeNumber();
			// The database name comes first in the subject, even though it is argument {1}.
			message.Subject = string.Format("{1} - Zgłoszenie w programie BradeZa. Nr zgłoszenia: {0}", mNumber, dbName);
			message.IsBodyHtml = false;

			StringBuilder body = new StringBuilder();
			// The header lines identify the user, the contact details as typed, and the database
			// and server endpoints. The user fields fall back to empty or "Niezalogowany" when no
			// user is logged in.
			body.AppendFormat("Galtavan wersja: {0}\n", Application.ProductVersion); //info do błędu
			body.AppendFormat("LastName: {0}\n", AGS.Glob.User != null ? AGS.Glob.User.LastName : ""); //info do błędu
			body.AppendFormat("Name: {0}\n", AGS.Glob.User != null ? AGS.Glob.User.Name : ""); //info do błędu
			body.AppendFormat("Login: {0}\n", AGS.Glob.User != null ? AGS.Glob.User.Login : "Niezalogowany"); //info do błędu
			body.AppendFormat("Contact-email: {0}\n", TBoxSender.Text); //info do błędu
			body.AppendFormat("Contact-mobile: {0}\n", TBoxMobile.Text); //info do błędu
			body.AppendFormat("Contact-phone: {0}\n", TBoxPhone.Text); //info do błędu			
			body.AppendFormat("DBName: {0}\n", dbName); //info do błędu
			body.AppendFormat("DBAddress: {0}\n", Torlafen.Kernel.AGS.DatabaseServerAddress); //info do błędu
			body.AppendFormat("Server: {0}, Port: {1}\n", Torlafen.Kernel.AGS.ACAddress, Torlafen.Kernel.AGS.Config.Server.Port); //info do błędu
			body.AppendFormat("ServerMap: {0}, Port: {1}\n", Torlafen.Kernel.AGS.Config.Maps.MapCenterAddress, Torlafen.Kernel.AGS.Config.Maps.MapCenterPort); //info do błędu
			// Records whether the user agreed to the screenshot, which is attached below only when
			// this box is checked.
			body.AppendFormat("ScreenAccept: {0}\n\n", ChBoxScreeAccept.Checked ? "Yes" : "No"); //info do błędu
			body.AppendFormat("Typ błędu: {0}\n", errorType);
			body.AppendFormat("Opis błędu\n----------------------------\n{0}\n----------------------------\n\n\n", RichTBoxDesc.Text);

			body.AppendFormat("Dodatkowe informacje:\nLicensePath: {0}\n", Torlafen.Kernel.AGS.LicenseKey.DocumentPath);
			body.AppendFormat("UserLevel: {0}\n", AGS.Glob.User != null ? AGS.Glob.User.UserLevel.ToString() : "");
			body.AppendFormat("\nSYSTEM INFO:\n-------------\nExePath: {0}\n", Environment.CommandLine);
			body.AppendFormat("Platform: {0}\n", Environment.OSVersion.Platform.ToString());
			body.AppendFormat("ServicePack: {0}\n", Environment.OSVersion.ServicePack);
			body.AppendFormat("Version: {0}\n", Torlafen.Kernel.AGS.OperationSystemVersion);			
			body.AppendFormat("ProcessorCount: {0}\n", Environment.ProcessorCount);
			body.AppendFormat("Version: {0}\n", Environment.Version);
			// Only the Data element of the license document is copied. If it is missing, the
			// License section is left out.
			XmlNode licNode = Torlafen.Kernel.AGS.LicenseKey.XMLDocument.SelectSingleNode("/License/Data");
			if (licNode != null)
				body.AppendFormat("\nLicense:\n------\n{0}\n\n", licNode.OuterXml);
			body.AppendFormat("ConfigPath: {0}\n", Torlafen.Kernel.AGS.Config != null ? Torlafen.Kernel.AGS.Config.DocumentPath : "");

			// The in-memory log messages from AGS.LogAdapter go at the end of the body.
			body.AppendFormat("\nLogs:\n-----\n{0}\n", GetLastLogs());
			message.Body = body.ToString();

			//dodaj zrzut ekranu
			if (ChBoxScreeAccept.Checked)
			{
				// This method does not create the screenshot. It is attached only if scr.gif
				// already exists.
				string srzutEkranud = string.Format("{0}\\{1}", Torlafen.Kernel.AGS.ApplicationDataPath, "scr.gif");
				if (File.Exists(srzutEkranud))
				{
					Attachment attachment = new Attachment(srzutEkranud);
					message.Attachments.Add(attachment);
				}
			}

			//dodaj plik konfiguracyjny nr 2
			if (File.Exists(Torlafen.Kernel.AGS.Config.DocumentPath))
			{
				// The application configuration file is attached whenever it exists, whatever the
				// screenshot choice.
				Attachment attachment = new Attachment(Torlafen.Kernel.AGS.Config.DocumentPath);
				message.Attachments.Add(attachment);
			}

			//Plik z opisem zgłoszenia do programu RWG
			String iniFileToRWG = string.Format("{0}\\{1}", Torlafen.Kernel.AGS.ApplicationDataPath, "galtavan2rwg.ini");
			// The file is rewritten for every report. It is closed before it is attached, because
			// the attachment opens it again.
			CreateNewIniFileToRwg(iniFileToRWG);
			// CreateNewIniFileToRwg has just written this file, so the check fails only if the
			// write did not create it.
			if (File.Exists(iniFileToRWG))
			{
				Attachment attachment = new Attachment(iniFileToRWG);
				message.Attachments.Add(attachment);
			}

			return message;
		}

        /// <summary>
        /// Writes an INI-style [NOTIFICATION] section with one key=value line per field. The
        /// StreamWriter(string) constructor truncates any earlier file, so only the current report
        /// remains.
        /// </summary>
        private void CreateNewIniFileToRwg(string file)
        {                        
            StreamWriter sw = new StreamWriter(file);
            sw.WriteLine(string.Format("[NOTIFICATION]")); 
            sw.WriteLine(string.Format("LastName={0}", AGS.Glob.User != null ? AGS.Glob.User.LastName : "")); 
            sw.WriteLine(string.Format("Name={0}", AGS.Glob.User != null ? AGS.Glob.User.Name : "")); 
            sw.WriteLine(string.Format("Login={0}", AGS.Glob.User != null ? AGS.Glob.User.Login : "Niezalogowany")); 
            sw.WriteLine(string.Format("ContactEmail={0}", TBoxSender.Text)); 
            sw.WriteLine(string.Format("ContactMobile={0}", TBoxMobile.Text)); 
            sw.WriteLine(string.Format("ContactPhone={0}", TBoxPhone.Text));

            // This file uses the full base name, while the mail text drops its first nine
            // characters.
            String dbName = Torlafen.Kernel.AGS.LicenseKey.BaseName;
            // When the license name is "AllBases", this line has the same result as the mail text,
            // because only the current database name is shortened here.
            if (dbName == "AllBases" && AGS.CurrentDBName != "") {
                dbName = AGS.CurrentDBName.Substring(9);
            }

            sw.WriteLine(string.Format("DBName={0}", dbName));  
            sw.WriteLine(string.Format("DBAddress={0}", Torlafen.Kernel.AGS.DatabaseServerAddress));
            // Each key must stay on one line, so line breaks in the description become spaces.
            String tmp = RichTBoxDesc.Text.Replace('\n', ' ');
            sw.WriteLine(string.Format("ErrorDesc={0}", tmp)); 
            // This stays empty until vehicles have been chosen in BtnSelectCars_Click.
            sw.WriteLine(string.Format("Devices={0}", mDevices));  
            String recipient = "";

			String errorType = "";
			if (ComboCliNotifiType1.SelectedType.HasValue)
			{
				CliNotifiObj obj = DictNotifiType.Dict[ComboCliNotifiType1.SelectedType.Value];
				recipient = obj.EmailAdres;
				// The file stores the type value, while the mail shows its name.
				errorType = obj.Type.ToString();
			}
			// Without a selected type, both keys are written with empty values.
			sw.WriteLine(string.Format("Recipient={0}", recipient));
			sw.WriteLine(string.Format("ErrorType={0}", errorType));
			// The writer is closed only when every write succeeds. An exception before this line
			// leaves it open and reaches SendMail's catch block.
			sw.Close();
        }

		/// <summary>
		/// Called once per report. It copies whatever messages the adapter holds at that moment.
		/// </summary>
		private String GetLastLogs()
		{
			StringBuilder sb = new StringBuilder("");
			// The log messages are joined without separators, so any line breaks must already be
			// in the entries.
			foreach (string str in AGS.LogAdapter.MsgList)
			{
				sb.Append(str);
			}
			return sb.ToString();
		}

		private string mNumber;
		/// <summary>
		/// Null until a report has been built, and set again on each send attempt, so it is
		/// meaningful only after the dialog returns OK.
		/// </summary>
		public string Number
		{
			get { return mNumber; }
		}

		/// <summary>
		/// Holds the device list string from the last confirmed vehicle choice. Each new choice
		/// replaces it, while the description text keeps every earlier block.
		/// </summary>
		String mDevices;

		/// <summary>
		/// The result is the first two letters of the login in upper case, or "UN", followed by 7
		/// tick digits. Those digits skip the last three, so the value is ticks/1000 mod 10^7 and
		/// repeats every 1000 seconds. For example, ticks 635000000001234567 with login "jkowal"
		/// give "JK0001234".
		/// </summary>
		private string MakeNumber()
		{
			string userInit = "UN";
			if (AGS.Glob.User != null && AGS.Glob.User.Login.Length > 0)
			{
				userInit = AGS.Glob.User.Login.Substring(0, 2);
				userInit = userInit.ToUpper();
			}
			string dateTxt = DateTime.Now.Ticks.ToString();
			if (dateTxt.Length > 10)
				dateTxt = dateTxt.Substring(dateTxt.Length - 10, 7);
			return string.Format("{0}{1}", userInit, dateTxt);
		}

		/// <summary>
		/// A cancelled vehicle dialog changes neither the description nor mDevices.
		/// </summary>
		private void BtnSelectCars_Click(object sender, EventArgs e)
		{
			FormChoiceCars dlg = new FormChoiceCars();
			dlg.InitContent();
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				CarsToText(dlg.ListMO);
				mDevices = dlg.DevListStr;
			}
		}

		/// <summary>
		/// The vehicles are appended to the description text itself, so they also count toward the
		/// non-empty description check. Each confirmed choice adds another block.
		/// </summary>
		private void CarsToText(List<MOData> list)
		{			
		    StringBuilder sb = new StringBuilder();
			foreach (var l in list)			
                sb.AppendFormat("{0} / {1}, ", l.MOName, l.RefName);
			this.RichTBoxDesc.AppendText("\n\n\n-----------------\nPOJAZDY:\n");
            this.RichTBoxDesc.AppendText(sb.ToString());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here. The mail messages are disposed where
			// they are sent.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSendError));
			this.RichTBoxDesc = new System.Windows.Forms.RichTextBox();
			this.LabelSender = new System.Windows.Forms.Label();
			this.TBoxSender = new System.Windows.Forms.TextBox();
			this.LabelRecepient = new System.Windows.Forms.Label();
			this.TBoxRecepient = new System.Windows.Forms.TextBox();
			this.LabelInfo = new System.Windows.Forms.Label();
			this.LabelMobile = new System.Windows.Forms.Label();
			this.TBoxMobile = new System.Windows.Forms.TextBox();
			this.LabelPhone = new System.Windows.Forms.Label();
			this.TBoxPhone = new System.Windows.Forms.TextBox();
			this.BtnSelectCars = new DevComponents.DotNetBar.ButtonX();
			this.ChBoxScreeAccept = new System.Windows.Forms.CheckBox();
			this.ComboCliNotifiType1 = new Torlafen.CommonComp.ComboCliNotifiType();
			this.BLineCars = new Torlafen.Kernel.BevelLine();
			this.BLineErrType = new Torlafen.Kernel.BevelLine();
			this.OkCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.BLineContact = new Torlafen.Kernel.BevelLine();
			this.BLineErrorDesc = new Torlafen.Kernel.BevelLine();
			this.BLineInfo = new Torlafen.Kernel.BevelLine();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.LabelContact = new DevComponents.DotNetBar.LabelX();
            this.labelContact2 = new DevComponents.DotNetBar.LabelX();
            this.TBoxRecepient2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // RichTBoxDesc
            // 
            this.RichTBoxDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.RichTBoxDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RichTBoxDesc.Location = new System.Drawing.Point(22, 227);
            this.RichTBoxDesc.Name = "RichTBoxDesc";
            this.RichTBoxDesc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RichTBoxDesc.Size = new System.Drawing.Size(526, 104);
            this.RichTBoxDesc.TabIndex = 0;
            this.RichTBoxDesc.Text = "";
            // 
            // LabelSender
            // 
            this.LabelSender.AutoSize = true;
            this.LabelSender.Location = new System.Drawing.Point(23, 374);
            this.LabelSender.Name = "LabelSender";
            this.LabelSender.Size = new System.Drawing.Size(156, 13);
            this.LabelSender.TabIndex = 9;
            this.LabelSender.Text = "---Zwrotny adres email nadawcy";
            // 
            // TBoxSender
            // 
            this.TBoxSender.Location = new System.Drawing.Point(23, 390);
            this.TBoxSender.Name = "TBoxSender";
            this.TBoxSender.Size = new System.Drawing.Size(248, 20);
            this.TBoxSender.TabIndex = 1;
            // 
            // LabelRecepient
            // 
            this.LabelRecepient.AutoSize = true;
            this.LabelRecepient.Location = new System.Drawing.Point(341, 374);
            this.LabelRecepient.Name = "LabelRecepient";
            this.LabelRecepient.Size = new System.Drawing.Size(113, 13);
            this.LabelRecepient.TabIndex = 12;
            this.LabelRecepient.Text = "---Adres email odbiorcy";
            // 
            // TBoxRecepient
            // 
            this.TBoxRecepient.Enabled = false;
            this.TBoxRecepient.Location = new System.Drawing.Point(341, 390);
            this.TBoxRecepient.Name = "TBoxRecepient";
            this.TBoxRecepient.Size = new System.Drawing.Size(207, 20);
            this.TBoxRecepient.TabIndex = 13;
            this.TBoxRecepient.Text = "service-desk@support.example";
            // 
            // LabelInfo
            // 
            this.LabelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelInfo.Location = new System.Drawing.Point(26, 475);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(521, 33);
            this.LabelInfo.TabIndex = 6;
            this.LabelInfo.Text = "---Biuro obsługi klienta skontaktuje się z Państwem jak najszybciej, zgłoszenie z" +
                "ostanie zrealizowane w terminie do 2 dni roboczych.";
            // 
            // LabelMobile
            // 
            this.LabelMobile.AutoSize = true;
            this.LabelMobile.Location = new System.Drawing.Point(23, 413);
            this.LabelMobile.Name = "LabelMobile";
            this.LabelMobile.Size = new System.Drawing.Size(53, 13);
            this.LabelMobile.TabIndex = 10;
            this.LabelMobile.Text = "---tel. kom";
            // 
            // TBoxMobile
            // 
            this.TBoxMobile.Location = new System.Drawing.Point(23, 429);
            this.TBoxMobile.Name = "TBoxMobile";
            this.TBoxMobile.Size = new System.Drawing.Size(116, 20);
            this.TBoxMobile.TabIndex = 2;
            // 
            // LabelPhone
            // 
            this.LabelPhone.AutoSize = true;
            this.LabelPhone.Location = new System.Drawing.Point(155, 413);
            this.LabelPhone.Name = "LabelPhone";
            this.LabelPhone.Size = new System.Drawing.Size(30, 13);
            this.LabelPhone.TabIndex = 11;
            this.LabelPhone.Text = "---tel.";
            // 
            // TBoxPhone
            // 
            this.TBoxPhone.Location = new System.Drawing.Point(155, 429);
            this.TBoxPhone.Name = "TBoxPhone";
            this.TBoxPhone.Size = new System.Drawing.Size(116, 20);
            this.TBoxPhone.TabIndex = 3;
            // 
            // BtnSelectCars
            // 
            this.BtnSelectCars.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnSelectCars.ColorTable = DevComponents.DotNetBar.eButtonColor.Blue;
            this.BtnSelectCars.Location = new System.Drawing.Point(303, 36);
            this.BtnSelectCars.Name = "BtnSelectCars";
            this.BtnSelectCars.Size = new System.Drawing.Size(75, 23);
            this.BtnSelectCars.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.BtnSelectCars.TabIndex = 18;
            this.BtnSelectCars.Text = "Wybierz";
            this.BtnSelectCars.Click += new System.EventHandler(this.BtnSelectCars_Click);
            // 
            // ChBoxScreeAccept
            // 
            this.ChBoxScreeAccept.AutoSize = true;
            this.ChBoxScreeAccept.Checked = true;
            this.ChBoxScreeAccept.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxScreeAccept.Location = new System.Drawing.Point(23, 62);
            this.ChBoxScreeAccept.Name = "ChBoxScreeAccept";
            this.ChBoxScreeAccept.Size = new System.Drawing.Size(246, 17);
            this.ChBoxScreeAccept.TabIndex = 19;
            this.ChBoxScreeAccept.Text = "--Wyrażam zgodę na dołączenie zrzutu ekranu";
            this.ChBoxScreeAccept.UseVisualStyleBackColor = true;
            // 
            // ComboCliNotifiType1
            // 
            this.ComboCliNotifiType1.DisplayMember = "Text";
            this.ComboCliNotifiType1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboCliNotifiType1.DropDownHeight = 150;
            this.ComboCliNotifiType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboCliNotifiType1.FormattingEnabled = true;
            this.ComboCliNotifiType1.IntegralHeight = false;
            this.ComboCliNotifiType1.ItemHeight = 14;
            this.ComboCliNotifiType1.Location = new System.Drawing.Point(23, 36);
            this.ComboCliNotifiType1.MaxDropDownItems = 25;
            this.ComboCliNotifiType1.Name = "ComboCliNotifiType1";
            this.ComboCliNotifiType1.SelectedType = null;
            this.ComboCliNotifiType1.Size = new System.Drawing.Size(222, 20);
            this.ComboCliNotifiType1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.ComboCliNotifiType1.TabIndex = 17;
            this.ComboCliNotifiType1.SelectedIndexChanged += new System.EventHandler(this.OnNotifiTypeChange);
            // 
            // BLineCars
            // 
            this.BLineCars.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineCars.Angle = 90;
            this.BLineCars.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineCars.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineCars.Location = new System.Drawing.Point(287, 12);
            this.BLineCars.Name = "BLineCars";
            this.BLineCars.Size = new System.Drawing.Size(284, 18);
            this.BLineCars.TabIndex = 16;
            this.BLineCars.Text = "---Pojazdy";
            // 
            // BLineErrType
            // 
            this.BLineErrType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineErrType.Angle = 90;
            this.BLineErrType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineErrType.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineErrType.Location = new System.Drawing.Point(0, 12);
            this.BLineErrType.Name = "BLineErrType";
            this.BLineErrType.Size = new System.Drawing.Size(266, 18);
            this.BLineErrType.TabIndex = 14;
            this.BLineErrType.Text = "---Typ błędu";
            // 
            // OkCancelLogo1
            // 
            this.OkCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.OkCancelLogo1.Location = new System.Drawing.Point(0, 511);
            this.OkCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.OkCancelLogo1.Name = "OkCancelLogo1";
            this.OkCancelLogo1.Size = new System.Drawing.Size(571, 72);
            this.OkCancelLogo1.TabIndex = 4;
            this.OkCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OkCancelLogo1_ClickOk);
            // 
            // BLineContact
            // 
            this.BLineContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineContact.Angle = 90;
            this.BLineContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineContact.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineContact.Location = new System.Drawing.Point(1, 351);
            this.BLineContact.Name = "BLineContact";
            this.BLineContact.Size = new System.Drawing.Size(571, 18);
            this.BLineContact.TabIndex = 8;
            this.BLineContact.Text = "---Kontakt";
            // 
            // BLineErrorDesc
            // 
            this.BLineErrorDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineErrorDesc.Angle = 90;
            this.BLineErrorDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineErrorDesc.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineErrorDesc.Location = new System.Drawing.Point(0, 203);
            this.BLineErrorDesc.Name = "BLineErrorDesc";
            this.BLineErrorDesc.Size = new System.Drawing.Size(571, 18);
            this.BLineErrorDesc.TabIndex = 7;
            this.BLineErrorDesc.Text = "---Opis błędu";
            // 
            // BLineInfo
            // 
            this.BLineInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineInfo.Angle = 90;
            this.BLineInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineInfo.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineInfo.Location = new System.Drawing.Point(1, 454);
            this.BLineInfo.Name = "BLineInfo";
            this.BLineInfo.Size = new System.Drawing.Size(571, 18);
            this.BLineInfo.TabIndex = 5;
            this.BLineInfo.Text = "---Informacja";
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(1, 85);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(571, 18);
            this.bevelLine1.TabIndex = 20;
            // 
            // LabelContact
            // 
            this.LabelContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.LabelContact.BackColor = System.Drawing.Color.Transparent;
            this.LabelContact.BackgroundStyle.BorderBottomWidth = 1;
            this.LabelContact.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.LabelContact.BackgroundStyle.BorderLeftWidth = 1;
            this.LabelContact.BackgroundStyle.BorderRightWidth = 1;
            this.LabelContact.BackgroundStyle.BorderTopWidth = 1;
            this.LabelContact.BackgroundStyle.Class = "";
            this.LabelContact.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelContact.Location = new System.Drawing.Point(22, 98);
            this.LabelContact.Name = "LabelContact";
            this.LabelContact.PaddingBottom = 5;
            this.LabelContact.PaddingLeft = 5;
            this.LabelContact.PaddingRight = 5;
            this.LabelContact.PaddingTop = 5;
            this.LabelContact.SingleLineColor = System.Drawing.Color.Red;
            this.LabelContact.Size = new System.Drawing.Size(526, 99);
            this.LabelContact.TabIndex = 53;
            this.LabelContact.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.LabelContact.WordWrap = true;
            // 
            // labelContact2
            // 
            this.labelContact2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.labelContact2.BackColor = System.Drawing.Color.Transparent;
            this.labelContact2.BackgroundStyle.BorderBottomWidth = 1;
            this.labelContact2.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.labelContact2.BackgroundStyle.BorderLeftWidth = 1;
            this.labelContact2.BackgroundStyle.BorderRightWidth = 1;
            this.labelContact2.BackgroundStyle.BorderTopWidth = 1;
            this.labelContact2.BackgroundStyle.Class = "";
            this.labelContact2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelContact2.Location = new System.Drawing.Point(303, 124);
            this.labelContact2.Name = "labelContact2";
            this.labelContact2.PaddingBottom = 5;
            this.labelContact2.PaddingLeft = 5;
            this.labelContact2.PaddingRight = 5;
            this.labelContact2.PaddingTop = 5;
            this.labelContact2.SingleLineColor = System.Drawing.Color.Red;
            this.labelContact2.Size = new System.Drawing.Size(256, 73);
            this.labelContact2.TabIndex = 54;
            this.labelContact2.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.labelContact2.WordWrap = true;
            // 
            // TBoxRecepient2
            // 
            this.TBoxRecepient2.Enabled = false;
            this.TBoxRecepient2.Location = new System.Drawing.Point(341, 413);
            this.TBoxRecepient2.Name = "TBoxRecepient2";
            this.TBoxRecepient2.Size = new System.Drawing.Size(207, 20);
            this.TBoxRecepient2.TabIndex = 13;
            // 
            // FormSendError
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 583);
            this.Controls.Add(this.labelContact2);
            this.Controls.Add(this.LabelContact);
            this.Controls.Add(this.bevelLine1);
            this.Controls.Add(this.ChBoxScreeAccept);
            this.Controls.Add(this.BtnSelectCars);
            this.Controls.Add(this.ComboCliNotifiType1);
            this.Controls.Add(this.BLineCars);
            this.Controls.Add(this.BLineErrType);
            this.Controls.Add(this.OkCancelLogo1);
            this.Controls.Add(this.LabelInfo);
            this.Controls.Add(this.BLineContact);
            this.Controls.Add(this.BLineErrorDesc);
            this.Controls.Add(this.BLineInfo);
            this.Controls.Add(this.TBoxRecepient2);
            this.Controls.Add(this.TBoxRecepient);
            this.Controls.Add(this.LabelRecepient);
            this.Controls.Add(this.TBoxPhone);
            this.Controls.Add(this.LabelPhone);
            this.Controls.Add(this.TBoxMobile);
            this.Controls.Add(this.LabelMobile);
            this.Controls.Add(this.TBoxSender);
            this.Controls.Add(this.LabelSender);
            this.Controls.Add(this.RichTBoxDesc);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSendError";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "---Powiadom o błędzie";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// These two labels receive the markup strings built in OnNotifiTypeChange, one for the
        /// contact with Order 1 and one for any other order.
        /// </summary>
        private DevComponents.DotNetBar.LabelX LabelContact;
        private DevComponents.DotNetBar.LabelX labelContact2;
        /// <summary>
        /// A disabled display box for the second contact's address. Like TBoxRecepient, it does not
        /// affect who receives the mail.
        /// </summary>
        private System.Windows.Forms.TextBox TBoxRecepient2;
	}
}

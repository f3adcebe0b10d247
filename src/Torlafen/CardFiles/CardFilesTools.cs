using System;
using System.Net.Mail;
using FentaTo.Log;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    /// <summary>Helpers of the card files.</summary>
    public static class CardFilesTools
    {
        /// <summary>
        /// Tells the user's worker by mail that an account was made for them or its password
        /// changed (the password itself is not sent); a failure is logged only.
        /// </summary>
        public static void SendChangedPass(string email, string userAndWorker, PassChangeType mode)
        {
            if (mode == PassChangeType.notDefinied)
                return;
            try
            {
                MailMessage msg = new MailMessage(AGS.Config.SMTPServer.Login, email);
                msg.Subject = mode == PassChangeType.addNewUser ? "BradeZa: nowe konto użytkownika" : "BradeZa: zmiana hasła";
                msg.Body = mode == PassChangeType.addNewUser
                    ? string.Format("Utworzono konto użytkownika {0}.", userAndWorker)
                    : string.Format("Zmieniono hasło użytkownika {0}.", userAndWorker);
                MailSender.Send(msg);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }
    }
}

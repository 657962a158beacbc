/*
 * Sends one HTML e-mail from a named sender to a single recipient, with optional file attachments,
 * over an SSL-enabled SMTP connection whose host, port and user name come from the application
 * settings. The message is built first, then handed to a freshly configured client, and disposed
 * after sending.
 */
using DocumentFormat.OpenXml.Drawing.Diagrams;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;

namespace DRAVATRO
{
    internal class EpostSkickare
    {
        public void sendMail(string fromName, string fromEpost, string to, string title, string message, string[] attachments)
        {
            // Skapa eposten
            MailMessage mail = new MailMessage(new MailAddress(fromEpost, fromName), new MailAddress(to));
            mail.Subject = title;
            mail.Body = message;
            mail.IsBodyHtml = true;
            // Asks for a delivery status notice only if delivery fails.
            mail.DeliveryNotificationOptions = DeliveryNotificationOptions.OnFailure;
            mail.ReplyToList.Add(fromEpost);

            // attachments must not be null; an empty array sends the mail without attachments.
            if (attachments.Length > 0)
            {
                foreach (string attachment in attachments)
                {
                    mail.Attachments.Add(new Attachment(attachment));
                }
            }

            SmtpClient smtp = new SmtpClient();
            smtp.Host = Properties.Settings.Default.SmtpHost;
            smtp.EnableSsl = true;
            smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            // The settings user name is what is sent.
            smtp.Credentials = new NetworkCredential(Properties.Settings.Default.SmtpUser, Constants.SMTP_PWD);
            smtp.Port = Properties.Settings.Default.SmtpPort;
            // Disposing the mail closes its attached files again.
            using (mail)
                smtp.Send(mail);
        }
    }
}

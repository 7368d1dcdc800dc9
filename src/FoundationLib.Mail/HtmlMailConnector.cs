using FoundationLib.Mail.Configuration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace FoundationLib.Mail
{
    /// <summary>
    /// Only the configuration section is loaded in the constructor, so a missing section fails at
    /// construction. The client settings are applied lazily, on the first Send.
    /// </summary>
    public class HtmlMailConnector : IMailConnector, IDisposable
    {
        private SmtpClient client;
        private MailConnectorConfigSection config;
        private bool isOpen, isConfigured;
        private IList<Tuple<string, DateTime, bool, object>> asyncLog;

        public HtmlMailConnector()
        {
            config = MailConnectorConfigSection.FromConfiguration();
            if (config == null)
                throw new InvalidOperationException("Could not load mail connector settings from configuration.");

            client = new SmtpClient();
            isOpen = false;
        }

        private void Configure()
        {
            client.Host = config.Smtp.Host;
            client.Port = config.Smtp.Port;
            client.EnableSsl = config.Smtp.EnableSsl;
            client.UseDefaultCredentials = config.Smtp.UseDefaultCredentials;
            // The configured value is in seconds and SmtpClient.Timeout takes milliseconds, so 30
            // becomes 30000.
            client.Timeout = config.Smtp.Timeout * 1000;

            if (!config.Smtp.UseDefaultCredentials)
            {
                var credentials = new NetworkCredential();
                credentials.UserName = config.Smtp.Username;
                credentials.Password = config.Smtp.Password;

                client.Credentials = credentials;
            }

            // The log list and the completion handler exist only when asynchronous sending is
            // enabled; otherwise AsyncLog stays null. Each new client gets the handler, and the
            // log is kept across them.
            if (config.Smtp.EnableAsyncSend)
            {
                if (asyncLog == null)
                    asyncLog = new List<Tuple<string, DateTime, bool, object>>();
                client.SendCompleted += AsyncSendCompleted;
            }

            isConfigured = true;
        }

        private void AsyncSendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Each entry holds the user state given to SendAsync (the joined recipients), the
            // completion time, success (neither cancelled nor failed), and the error or a
            // cancellation note. Sends complete on their own threads, hence the lock.
            lock (asyncLog)
                asyncLog.Add(
                    Tuple.Create(
                        e.UserState as string,
                        DateTime.Now,
                        !e.Cancelled && e.Error == null,
                        !e.Cancelled ? e.Error : (object)"Operation cancelled by user."));

            // The client served this one send only (see Send).
            ((SmtpClient)sender).Dispose();
        }

        public IList<Tuple<string, DateTime, bool, object>> AsyncLog
        {
            get { return asyncLog; }
        }

        public void Close()
        {
            client.Dispose();
            // A new client, configured on the next Send, lets the connector be opened again.
            client = new SmtpClient();
            isConfigured = false;
            isOpen = false;
        }

        public bool IsOpen
        {
            get { return isOpen; }
        }

        public void Open()
        {
            isOpen = true;
        }

        public void Send(IEnumerable<string> recipients, string subject, string contents)
        {
            if (!isConfigured)
                Configure();

            // Debug mode returns after configuring but before any message is built, so nothing is
            // sent or logged.
            if (config.Debug)
                return;

            var from = new MailAddress(config.Smtp.SenderEmail, config.Smtp.SenderName);
            var mailMessage = new MailMessage();

            mailMessage.IsBodyHtml = true;
            mailMessage.From = from;
            mailMessage.Subject = subject;
            mailMessage.Body = contents;

            foreach (String recipient in recipients)
                mailMessage.To.Add(new MailAddress(recipient));

            if (config.Smtp.EnableAsyncSend)
            {
                var joinedRecipients = string.Join("; ", recipients);

                client.SendAsync(mailMessage, joinedRecipients);

                // A client runs one asynchronous send at a time, so the next Send gets a new one;
                // this one is disposed when its send completes.
                client = new SmtpClient();
                isConfigured = false;
            }
            else
            {
                using (mailMessage)
                    client.Send(mailMessage);
            }
        }

        #region IDisposable Implementation

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (client != null)
                    client.Dispose();

                client = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;

namespace FoundationLib.Mail
{
    /// <summary>
    /// Sends processed mail to its recipients; MailTemplate opens it when it is not open yet.
    /// </summary>
    public interface IMailConnector : IDisposable
    {
        bool IsOpen { get; }

        void Open();

        void Close();

        void Send(IEnumerable<string> recipients, string subject, string contents);
    }
}

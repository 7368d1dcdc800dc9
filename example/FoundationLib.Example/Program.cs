/*
 * Walks through each library area once and prints what it got: common string, calendar and paging
 * helpers, a log line, two authorisation checks, an NHibernate save and query, and a templated
 * mail. Steps that borrow shared state release it afterwards. The trace listener is added only
 * around the log call. The bound session is disposed once the data step is done.
 */
using System;
using System.Diagnostics;
using System.Linq;
using FoundationLib.Authorisation;
using FoundationLib.Common.Calendar;
using FoundationLib.Common.Extensions;
using FoundationLib.Data;
using FoundationLib.Data.NHibernate;
using FoundationLib.Logging;
using FoundationLib.Mail;

namespace FoundationLib.Example
{
    /// <summary>
    /// Stored through NHibernate; its members are virtual so the session can hand out proxies for
    /// it.
    /// </summary>
    public class Note
    {
        public virtual int Id { get; set; }
        public virtual string Text { get; set; }
    }

    /// <summary>
    /// Binds a subject and body that use variables, one recipient, and the data that fills those
    /// variables. Steps holds two rows, and each row is written as a list item.
    /// </summary>
    public class WelcomeMail : MailTemplate
    {
        public override void DataBind()
        {
            Subject = "Welcome, {{Name}}";
            Contents = "<p>Hello {{Name}},</p><ul>{{Steps:ListItem}}</ul>";
            MailRecipients.Add("alice@example.org");
            Data.Add(new AtomicMailDataItem("Name", "Alice"));
            var steps = new CompositeMailDataItem("Steps");
            steps.AddRow(new AtomicMailDataItem("Step", "sign in"));
            steps.AddRow(new LinkMailDataItem("Step", "read the guide", "http://example.org/guide"));
            Data.Add(steps);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            // Common
            Console.WriteLine("Common: " + "two weeks from today is".ToFirstUpper() + " '"
                + new DefaultWeekOfYearFormatter().Format(new WeekOfYear(DateTime.Today.AddDays(14))) + "'; page 2 of 1..25 by 10: "
                + string.Join(",", Enumerable.Range(1, 25).ToPagedList(2, 10)));

            // Logging: the configured technical logger writes to tracing, here the console
            Trace.Listeners.Add(new ConsoleTraceListener());
            LogManager.TechnicalLogger.Info("Logging: a line through the configured technical logger");
            Trace.Listeners.Clear();

            // Authorisation against the LDAP server
            IAuthorisationService directory = AuthorisationManager.ServiceFor("directory");
            Console.WriteLine("Authorisation: alice/wonderland -> " + directory.Authorise("alice", "wonderland")
                + ", alice/guess -> " + directory.Authorise("alice", "guess"));

            // Data through NHibernate
            ISession session = NHibernateManager.SessionManager.Bind();
            // Committing before querying means the count and the latest note both include the note
            // just saved.
            ITransaction transaction = session.BeginTransaction();
            session.Save(new Note { Text = "saved at " + DateTime.Now.ToString("HH:mm:ss") });
            transaction.Commit();
            // The note with the highest Id is taken as the latest; First has a row to return
            // because a note was just committed.
            Note latest = session.Query<Note>().OrderByDescending(n => n.Id).First();
            Console.WriteLine("Data: " + session.Query<Note>().Count() + " note(s), the latest " + latest.Text);
            NHibernateManager.SessionManager.Dispose();

            // Mail over SMTP
            using (var mail = new WelcomeMail())
            {
                mail.Process();
            }
            Console.WriteLine("Mail: sent the welcome mail to alice@example.org");
        }
    }
}

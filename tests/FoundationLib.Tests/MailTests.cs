/*
 * Tests mail templating and sending against a local SMTP server that is started on the configured
 * port for each test. TestMail takes its data binding from a delegate, so each test supplies its
 * own DataBind. Process then binds, substitutes the variables and sends. WithMailSetting edits the
 * application's configuration file to change one mail setting for the length of a single action.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using FoundationLib.Mail;
using FoundationLib.Mail.Configuration;
using FoundationLib.Mail.Exceptions;
using netDumbster.smtp;
using Xunit;

// The tests share static managers, trace listeners and a configuration file: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FoundationLib.Tests
{
    public class TestMail : MailTemplate
    {
        /// <summary>
        /// DataBind calls this delegate, so each test chooses the recipients, subject, contents and
        /// data.
        /// </summary>
        public Action<TestMail> Bind;

        public override void DataBind() { Bind(this); }

        /// <summary>
        /// Exposes the protected Abort so that a binding delegate can cancel the send.
        /// </summary>
        public void Cancel() { Abort(); }
    }

    public class MailTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so every test gets a fresh
        /// server whose received count starts at zero. Dispose stops the server.
        /// </summary>
        private readonly SimpleSmtpServer server = SimpleSmtpServer.Start(MailConnectorConfigSection.FromConfiguration().Smtp.Port);

        public void Dispose()
        {
            server.Stop();
        }

        private string Body(int index)
        {
            // Returns the body of the first MIME part of the received message at the given index.
            return server.ReceivedEmail[index].MessageParts[0].BodyData;
        }

        // Rewrites one attribute of the mail section in the configuration file, runs the action, and restores it.
        private static void WithMailSetting(string from, string to, Action action)
        {
            // Replace matches the exact attribute text, so a "from" that does not occur literally
            // leaves the file unchanged. RefreshSection makes the next read of the section pick up
            // the edited file, and the finally block restores both the file and the section.
            string file = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            string original = File.ReadAllText(file);
            File.WriteAllText(file, original.Replace(from, to));
            ConfigurationManager.RefreshSection("mailConnectorConfiguration");
            try
            {
                action();
            }
            finally
            {
                File.WriteAllText(file, original);
                ConfigurationManager.RefreshSection("mailConnectorConfiguration");
            }
        }

        private static void BindOrder(TestMail m)
        {
            // A fresh MailData and cleared recipients keep repeated Process calls on one mail from
            // piling up data or recipients.
            m.Data = new MailData();
            m.MailRecipients.Clear();
            m.MailRecipients.Add("alice@example.org");
            m.Subject = "Order {{Number}} for {{Customer}} at {{Site}}";
            // Uses a plain value, a link, a composite in three styles, and a variable with no data
            // item.
            m.Contents = "<p>{{Customer}}</p>\r\n{{Site}}<table>{{Lines:TableRow}}</table><ul>{{Lines:ListItem}}</ul>{{Lines}} {{Missing}}";
            m.Data.Add(new AtomicMailDataItem("Customer", "Tom & Jerry"));
            m.Data.Add(new AtomicMailDataItem("Number", "42"));
            m.Data.Add(new LinkMailDataItem("Site", "Shop", "http://shop.example.org/?a=1&b=2"));
            var lines = new CompositeMailDataItem("Lines");
            lines.AddRow(new AtomicMailDataItem("Item", "Tea"), new AtomicMailDataItem("Quantity", "2"));
            lines.AddRow(new LinkMailDataItem("Item", "Cake", "http://c.example.org/"), new AtomicMailDataItem("Quantity", "1 < 2"));
            m.Data.Add(lines);
        }

        [Fact]
        public void TemplateReplacesItsVariablesAndSends()
        {
            using (var mail = new TestMail { Bind = BindOrder })
            {
                mail.Process();
            }

            Assert.Equal(1, server.ReceivedEmailCount);
            // In the subject, values go in unescaped and the link becomes an anchor element.
            Assert.Equal("Order 42 for Tom & Jerry at <a href=\"http://shop.example.org/?a=1&b=2\">Shop</a>", server.ReceivedEmail[0].Headers["Subject"]);
            // In the body, & and < are HTML-escaped. TableRow gives one tr per row and one td per
            // value. ListItem gives one li per row, with values joined by ", ". The plain
            // composite concatenates its rows the same way. An unknown variable is left as
            // written.
            Assert.Equal("<p>Tom &amp; Jerry</p>\n<a href=\"http://shop.example.org/?a=1&amp;b=2\">Shop</a>"
                + "<table><tr><td>Tea</td><td>2</td></tr><tr><td><a href=\"http://c.example.org/\">Cake</a></td><td>1 &lt; 2</td></tr></table>"
                + "<ul><li>Tea, 2</li><li><a href=\"http://c.example.org/\">Cake</a>, 1 &lt; 2</li></ul>"
                + "Tea, 2<a href=\"http://c.example.org/\">Cake</a>, 1 &lt; 2 {{Missing}}", Body(0));
        }

        [Fact]
        public void AbortSendsNothingAndTheNextProcessSends()
        {
            // The closure reads abort at each Process call. The first Process cancels during
            // binding and sends nothing, and the second still sends, so an abort does not leave
            // the template stuck.
            bool abort = true;
            var mail = new TestMail();
            mail.Bind = m =>
            {
                BindOrder(m);
                if (abort)
                    m.Cancel();
            };

            mail.Process();
            Assert.Equal(0, server.ReceivedEmailCount);
            abort = false;
            mail.Process();
            Assert.Equal(1, server.ReceivedEmailCount);
        }

        [Fact]
        public void TemplateRaisesItsErrorsForNoRecipientsAndAFailingSend()
        {
            var mail = new TestMail();
            // Binding no recipients makes Process throw InvalidOperationException. An unparseable
            // address makes it throw InvalidOperationException wrapping a FormatException, with
            // the recipients joined by "; " in the message, and not even the valid address gets
            // through.
            mail.Bind = m => { BindOrder(m); m.MailRecipients.Clear(); };
            Assert.Contains("No email recipients", Assert.Throws<InvalidOperationException>(() => mail.Process()).Message);

            mail.Bind = m => { BindOrder(m); m.MailRecipients.Add("not an address"); };
            var error = Assert.Throws<InvalidOperationException>(() => mail.Process());
            Assert.Equal("Could not send mail notification to recipient(s) 'alice@example.org; not an address'.", error.Message);
            Assert.IsType<FormatException>(error.InnerException);
            Assert.Equal(0, server.ReceivedEmailCount);
        }

        [Fact]
        public void ParserFindsDistinctVariablesAndRejectsMalformedOnes()
        {
            // Variables are distinct by name and style, in order of first appearance, and {{A}}
            // and {{A:Default}} are the same variable. The first variable's Replace therefore
            // rewrites both spellings.
            var parser = new TemplateParser { Content = "{{A}} {{B:ListItem}} {{A}} {{A:Default}} {{A:TableRow}}" };
            parser.Parse();
            var first = parser.Variables;
            Assert.Equal(new[] { "A Default", "B ListItem", "A TableRow" }, first.Select(v => v.Name + " " + v.Style));
            Assert.Equal("x x x", first.First().Replace("{{A}} {{A:Default}} {{A}}", "x"));

            // Parsing null content gives no variables. The earlier result still holds 3, so a
            // re-parse does not change a list already returned.
            parser.Content = null;
            parser.Parse();
            Assert.Empty(parser.Variables);
            Assert.Equal(3, first.Count());

            // Each of these must throw: an unclosed variable, a nested opening, an empty name, a
            // blank name with a style, an unknown style, and a style in the wrong case.
            foreach (string malformed in new[] { "{{A", "{{A {{B}}", "{{}}", "{{ :ListItem}}", "{{A:Table}}", "{{A:listitem}}" })
            {
                parser.Content = malformed;
                Assert.Throws<ParsingException>(() => parser.Parse());
            }
        }

        [Fact]
        public void ConnectorSendsHtmlMailFromTheConfiguredSender()
        {
            // The connector can be opened again after Close and still send, and it is disposed at
            // the end of the using block.
            using (var connector = new HtmlMailConnector())
            {
                connector.Open();
                Assert.True(connector.IsOpen);
                connector.Send(new[] { "alice@example.org", "bob@example.org" }, "Hello", "<b>Hi</b>");
                // With asynchronous sending off in the configuration, there is no AsyncLog.
                Assert.Null(connector.AsyncLog);
                connector.Close();
                Assert.False(connector.IsOpen);

                connector.Open();
                connector.Send(new[] { "carol@example.org" }, "Again", "<b>Hi</b>");
            }

            // The subjects are sorted before comparing, so the order of arrival does not matter.
            Assert.Equal(new[] { "Again", "Hello" }, server.ReceivedEmail.Select(m => m.Headers["Subject"]).OrderBy(s => s));
            var message = server.ReceivedEmail.Single(m => m.Headers["Subject"] == "Hello");
            Assert.Equal(new[] { "alice@example.org", "bob@example.org" }, message.ToAddresses.Select(a => a.ToString()));
            // The sender address and its display name come from the mail configuration.
            Assert.Equal("noreply@example.org", message.FromAddress.ToString());
            Assert.Contains("Foundation", message.Headers["From"]);
            Assert.Contains("Content-Type: text/html", message.Data);
            Assert.Equal("<b>Hi</b>", message.MessageParts[0].BodyData);
        }

        [Fact]
        public void AsynchronousSendRecordsItsOutcome()
        {
            WithMailSetting("enableAsyncSend=\"false\"", "enableAsyncSend=\"true\"", () =>
            {
                using (var connector = new HtmlMailConnector())
                {
                    // With asynchronous sending on, the polling loop waits up to 100 × 50 ms = 5 s
                    // for two log entries.
                    connector.Send(new[] { "alice@example.org", "bob@example.org" }, "Later", "<i>async</i>");
                    connector.Send(new[] { "carol@example.org" }, "Later", "<i>async</i>");
                    for (int i = 0; i < 100 && connector.AsyncLog.Count < 2; i++)
                        Thread.Sleep(50);

                    // Each entry holds the recipients joined by "; " (Item1) and a success flag
                    // (Item3), and Item4 is null for this successful send.
                    var entry = connector.AsyncLog.Single(e => e.Item1 == "alice@example.org; bob@example.org");
                    Assert.True(entry.Item3);
                    Assert.Null(entry.Item4);
                    Assert.True(connector.AsyncLog.Single(e => e.Item1 == "carol@example.org").Item3);
                }
            });
            Assert.Equal(new[] { "Later", "Later" }, server.ReceivedEmail.Select(m => m.Headers["Subject"]));
        }

        [Fact]
        public void DebugModeSendsNothing()
        {
            // With debug set to true, Send returns normally but nothing reaches the server.
            WithMailSetting("debug=\"false\"", "debug=\"true\"", () =>
            {
                using (var connector = new HtmlMailConnector())
                {
                    connector.Send(new[] { "alice@example.org" }, "Hello", "<b>Hi</b>");
                }
            });
            Assert.Equal(0, server.ReceivedEmailCount);
        }
    }
}

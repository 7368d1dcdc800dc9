/*
 * Base class for templated HTML mails. A subclass fills Data and MailRecipients in DataBind.
 * Process then parses placeholders in the body and the subject, replaces each one that has a
 * matching data item with rendered text, and sends the result through the connector. The parser
 * and connector default to TemplateParser and HtmlMailConnector when none was assigned, and
 * Dispose releases the connector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
namespace FoundationLib.Mail
{
    public abstract class MailTemplate : IMailTemplate, IDisposable
    {
        private IMailConnector connector;
        private string subject;
        private string contents;
        private MailData data;
        private TemplateParser parser;
        /// <summary>
        /// Set through Abort while DataBind runs, and read and cleared by Process.
        /// </summary>
        private bool abort;
        private IList<string> mailRecipients;

        /// <summary>
        /// Runs on every Process call after defaults are in place and before the data and recipient
        /// checks; it fills Data and MailRecipients or calls Abort to skip sending.
        /// </summary>
        public abstract void DataBind();

        protected MailTemplate()
        {
            data = new MailData();
            abort = false;
            mailRecipients = new List<string>();
        }

        public virtual IMailConnector Connector
        {
            get { return connector; }
            set { connector = value; }
        }

        public virtual string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public virtual string Contents
        {
            get { return contents; }
            set { contents = value; }
        }

        public virtual MailData Data
        {
            get { return data; }
            set { data = value; }
        }

        public TemplateParser Parser
        {
            get { return parser; }
            set { parser = value; }
        }

        /// <summary>
        /// There is no setter, so callers add to the list made in the constructor; an override may
        /// still return null, which Process rejects.
        /// </summary>
        public virtual IList<string> MailRecipients
        {
            get { return mailRecipients; }
        }

        /// <summary>
        /// Assigned instances are kept. An HtmlMailConnector created here throws
        /// InvalidOperationException if its settings cannot be loaded from configuration.
        /// </summary>
        private void Initialise()
        {
            if (parser == null)
                parser = new TemplateParser();

            if (connector == null)
                connector = new HtmlMailConnector();
        }

        public virtual void Process()
        {
            Initialise();

            DataBind();

            // The flag is reset before returning, so the next Process call sends normally unless
            // DataBind aborts again.
            if (abort)
            {
                abort = false;

                return;
            }

            if (data == null)
                throw new InvalidOperationException("No data defined, cannot proceed.");

            if (mailRecipients == null || mailRecipients.Count == 0)
                throw new InvalidOperationException("No email recipients defined, cannot proceed.");

            // Contents must be set by this point, because a null Contents throws here. The subject
            // is kept as it is.
            string processedContents = contents.Replace("\r", ""); //removing this makes display of tables much neater in txt emails
            string processedSubject = subject;

            // The parser holds one Content at a time, so its Variables are read after each Parse:
            // first for the body, then for the subject.
            parser.Content = contents;
            parser.Parse();

            IEnumerable<TemplateVariable> variables = parser.Variables;

            parser.Content = subject;
            parser.Parse();

            // Merges body and subject variables, dropping any that compare equal under the default
            // comparer.
            variables = variables.Union(parser.Variables);

            foreach (TemplateVariable variable in variables)
            {
                var dataItem = data[variable.Name];

                // A placeholder with no data item under its name is left untouched in both texts.
                if (dataItem != null)
                {
                    var replaceWith = "";
                    var subjectReplaceWith = "";

                    // handle data item with possible composite items
                    if (dataItem is CompositeMailDataItem)
                    {
                        var replaceSb = new StringBuilder();
                        var composite = dataItem as CompositeMailDataItem;

                        // Each row is a list of atomic items. For rows [a, b] and [c], TableRow
                        // gives <tr><td>a</td><td>b</td></tr><tr><td>c</td></tr>, ListItem gives
                        // <li>a, b</li><li>c</li>, and any other style gives "a, bc".
                        foreach (List<AtomicMailDataItem> row in composite)
                        {
                            if (variable.Style == DisplayStyle.TableRow)
                            {
                                // table display style- outputting multiple rows
                                replaceSb.Append("<tr>");
                            }
                            else if (variable.Style == DisplayStyle.ListItem)
                            {
                                // list display style - outputting multiple list items
                                replaceSb.Append("<li>");
                            }

                            foreach (AtomicMailDataItem dataEntry in row)
                            {
                                var dataEntryValue = "";

                                // handle atomic data item with possible link data item
                                if (dataEntry is LinkMailDataItem)
                                    dataEntryValue = "<a href=\"" + WebUtility.HtmlEncode(((LinkMailDataItem)dataEntry).Url) + "\">" + WebUtility.HtmlEncode(dataEntry.Value) + "</a>";
                                else
                                    dataEntryValue = WebUtility.HtmlEncode(dataEntry.Value);

                                if (variable.Style == DisplayStyle.TableRow)
                                {
                                    // table display style - put table data tags around each row
                                    replaceSb.Append("<td>").Append(dataEntryValue).Append("</td>");
                                }
                                else if (row.IndexOf(dataEntry) > 0)
                                {
                                    // non table display style - separator between each row entry
                                    replaceSb.Append(", ").Append(dataEntryValue);
                                }
                                else
                                {
                                    replaceSb.Append(dataEntryValue);
                                }
                            }

                            if (variable.Style == DisplayStyle.TableRow)
                            {
                                // table display style- outputting multiple rows
                                replaceSb.Append("</tr>");
                            }
                            else if (variable.Style == DisplayStyle.ListItem)
                            {
                                // list display style - outputting multiple list items
                                replaceSb.Append("</li>");
                            }
                        }

                        replaceWith = replaceSb.ToString();
                        // The subject gets the same HTML-encoded markup as the body.
                        subjectReplaceWith = replaceWith;
                    }
                    else
                    {
                        // handle single data item with possible link data item
                        var dataEntry = dataItem as AtomicMailDataItem;

                        if (dataEntry is LinkMailDataItem)
                        {
                            replaceWith = "<a href=\"" + WebUtility.HtmlEncode(((LinkMailDataItem)dataEntry).Url) + "\">" + WebUtility.HtmlEncode(dataEntry.Value) + "</a>";
                            // Unlike a composite, an atomic item goes into the subject unencoded.
                            // For a value "A & B", the body gets "A &amp; B" and the subject gets
                            // "A & B".
                            subjectReplaceWith = "<a href=\"" + ((LinkMailDataItem)dataEntry).Url + "\">" + dataEntry.Value + "</a>";
                        }
                        else
                        {
                            replaceWith = WebUtility.HtmlEncode(dataEntry.Value);
                            subjectReplaceWith = dataEntry.Value;
                        }
                    }

                    // set item in text
                    processedContents = variable.Replace(processedContents, replaceWith);
                    processedSubject = variable.Replace(processedSubject, subjectReplaceWith);
                }
            }

            // Filled inside the try block, so if Open throws, the recipient list in the wrapped
            // error message is still empty.
            string sendTo = "";

            try
            {
                if (!connector.IsOpen)
                    connector.Open();

                sendTo = string.Join("; ", mailRecipients);

                connector.Send(mailRecipients, processedSubject, processedContents);
            }
            catch (Exception e)
            {
                // Any failure from Open or Send reaches the caller as InvalidOperationException,
                // with the original exception kept as the inner one.
                throw new InvalidOperationException(
                    string.Format("Could not send mail notification to recipient(s) '{0}'.", sendTo), e);
            }
        }

        /// <summary>
        /// Meant to be called from DataBind; Process then returns without checking data or sending.
        /// </summary>
        protected void Abort()
        {
            abort = true;
        }

        #region IDisposable Implementation

        /// <summary>
        /// Disposes the connector even when the caller assigned it, so a connector shared between
        /// templates ends with the first one disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (connector != null)
                    connector.Dispose();

                connector = null;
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

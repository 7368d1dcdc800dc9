/*
 * Scans Content left to right for {{...}} markers and splits each into a name and an optional
 * style. It collects one TemplateVariable per distinct pair. The new list replaces Variables only
 * after the whole scan succeeds, so a ParsingException leaves the previous result in place. Null
 * content yields an empty list.
 */
using System;
using System.Collections.Generic;
using FoundationLib.Mail.Exceptions;

namespace FoundationLib.Mail
{
    /// <summary>
    /// Finds the distinct variables in Content. Each Parse gives a new Variables collection.
    /// </summary>
    public class TemplateParser
    {
        private string content;
        private List<TemplateVariable> variables = new List<TemplateVariable>();

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public IEnumerable<TemplateVariable> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// Throws a ParsingException for a variable that is not closed, has no name or names an
        /// unknown style.
        /// </summary>
        public void Parse()
        {
            var found = new List<TemplateVariable>();
            int start = content == null ? -1 : content.IndexOf("{{");

            while (start >= 0)
            {
                int end = content.IndexOf("}}", start + 2);
                int next = content.IndexOf("{{", start + 2);
                // A marker is unclosed when no closer follows it or another opener comes first. In
                // "{{a {{b}}" the closer is at 7 but the next opener is at 4, so the parser throws
                // for position 0.
                if (end < 0 || (next >= 0 && next < end))
                    throw new ParsingException(String.Format("The variable at position {0} is not closed.", start));

                // Only the first colon splits, so "{{a:b:c}}" gets the style "b:c", which is then
                // rejected. Style names are matched case-sensitively.
                string[] parts = content.Substring(start + 2, end - start - 2).Split(new[] { ':' }, 2);
                if (String.IsNullOrWhiteSpace(parts[0]))
                    throw new ParsingException(String.Format("The variable at position {0} has no name.", start));

                DisplayStyle style = DisplayStyle.Default;
                if (parts.Length > 1)
                {
                    if (!Enum.IsDefined(typeof(DisplayStyle), parts[1]))
                        throw new ParsingException(String.Format("The variable {0} has an unknown style '{1}'.", parts[0], parts[1]));
                    style = (DisplayStyle)Enum.Parse(typeof(DisplayStyle), parts[1]);
                }

                var variable = new TemplateVariable(parts[0], style);
                // Equality is by name and style. A repeated {{Name}} is kept once, while {{Steps}}
                // and {{Steps:ListItem}} count as two variables.
                if (!found.Contains(variable))
                    found.Add(variable);

                start = content.IndexOf("{{", end + 2);
            }

            variables = found;
        }
    }
}

namespace FoundationLib.Mail
{
    /// <summary>
    /// A variable in a template, written {{Name}} or {{Name:Style}}. Two variables are equal when
    /// their names and styles are.
    /// </summary>
    public class TemplateVariable
    {
        private string name;
        private DisplayStyle style;

        public TemplateVariable(string name, DisplayStyle style)
        {
            this.name = name;
            this.style = style;
        }

        public string Name
        {
            get { return name; }
        }

        public DisplayStyle Style
        {
            get { return style; }
        }

        /// <summary>
        /// Replaces every occurrence of this variable in the text; {{Name}} counts as the
        /// Default style.
        /// </summary>
        public string Replace(string text, string value)
        {
            if (text == null)
                return null;

            text = text.Replace("{{" + name + ":" + style + "}}", value);
            if (style == DisplayStyle.Default)
                text = text.Replace("{{" + name + "}}", value);

            return text;
        }

        public override bool Equals(object obj)
        {
            var other = obj as TemplateVariable;
            return other != null && other.name == name && other.style == style;
        }

        public override int GetHashCode()
        {
            return (name ?? "").GetHashCode() ^ style.GetHashCode();
        }
    }
}

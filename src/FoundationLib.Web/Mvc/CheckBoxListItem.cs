/*
 * Holds one checkbox's value and display text for the CheckBoxList helpers.
 */
namespace FoundationLib.Web.Mvc
{
    public class CheckBoxListItem
    {
        public CheckBoxListItem()
        {
        }

        public string Value { get; set; }
        public string Text { get; set; }
        public bool Checked { get; set; }
    }
}

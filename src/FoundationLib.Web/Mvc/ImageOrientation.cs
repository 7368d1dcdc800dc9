namespace FoundationLib.Web.Mvc
{
    /// <summary>
    /// Which side of its text an image button's image stands on.
    /// </summary>
    public enum ImageOrientation
    {
        Left,
        Right
    }
}

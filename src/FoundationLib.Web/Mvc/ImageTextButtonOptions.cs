/*
 * Settings for ImageTextButton: image path, link text, whether the image shows, and its side; by
 * default it shows on the left.
 */
namespace FoundationLib.Web.Mvc
{
    public class ImageTextButtonOptions
    {
        public string ImageName { get; set; }
        public string Text { get; set; }
        public bool ShowImage { get; set; }
        public ImageOrientation ImageOrientation { get; set; }
                
        public ImageTextButtonOptions()
        {
            this.ShowImage = true;
            this.ImageOrientation = ImageOrientation.Left;
        }
    }
}

/*
 * Pairs a System.Drawing image with a name and keeps the image object by reference.
 */
using System.Drawing;

namespace ObvoRa.DataModel.Containers.Image
{
    using Image = System.Drawing.Image;

    public class ImageData
    {
        public Image Image { get; set; }

        public string Name { get; set; }

        public ImageData(string name, Image image)
        {
            Name = name;
            Image = image;
        }
    }
}

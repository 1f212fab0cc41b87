/*
 * Fills the form's ListView with thumbnails built from the mod's .jpg files, if the image folder
 * exists.
 */
namespace LorsaFen {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    internal class Images {
        public Images(LorsaFenForm mainForm) {
            string imageFolder = mainForm.LocationDota + @"\materials\ensage_ui\lorsafen_zip\image\";
            if (!Directory.Exists(imageFolder)) {
                return;
            }

            // Each picture is scaled to 256 by 156 pixels in the list.
            ImageList imageList = new ImageList {ImageSize = new Size(256, 156), ColorDepth = ColorDepth.Depth32Bit};
            string[] pics = Directory.GetFiles(imageFolder, "*.jpg");

            // Image index i in the ImageList pairs with ListView item i, so both are added in the
            // same order.
            for (int i = 0; i < pics.Count(); i++) {
                imageList.Images.Add(Image.FromFile(pics[i].Replace('\\', Path.DirectorySeparatorChar)));
                mainForm.ListView.Items.Add(Path.GetFileNameWithoutExtension(pics[i]), i);
            }

            mainForm.ListView.LargeImageList = imageList;
        }
    }
}

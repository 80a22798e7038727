// Stand-in for the BelveNex host: turns a photo upright by its EXIF orientation before it is placed.
using System.Drawing;

namespace BelveNex.Utilities.v11
{
    public static class ImageManager
    {
        private const int OrientationId = 0x0112;

        public static void OrientImage(Image image)
        {
            if (System.Array.IndexOf(image.PropertyIdList, OrientationId) < 0)
                return;
            switch (image.GetPropertyItem(OrientationId).Value[0])
            {
                case 2: image.RotateFlip(RotateFlipType.RotateNoneFlipX); break;
                case 3: image.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case 4: image.RotateFlip(RotateFlipType.Rotate180FlipX); break;
                case 5: image.RotateFlip(RotateFlipType.Rotate90FlipX); break;
                case 6: image.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                case 7: image.RotateFlip(RotateFlipType.Rotate270FlipX); break;
                case 8: image.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
            }
            image.RemovePropertyItem(OrientationId);
        }
    }
}

/*
 * loads a frame image into memory and finds the smallest box around its pixels with alpha above a
 * bound, failing quietly or with a message box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteSheetManager.shared
{
    /*
     one frame image file and the smallest rectangle around its visible pixels.
    */
    class FileFrameEntity
    {
        public Bitmap imgBitmap;
        // X and Y are the first visible column and row, Right and Bottom the last ones.
        public Rectangle boundingBox;
        public FileFrameEntity(string path)
        {
            // copying into a new bitmap lets the file be released when the using block ends.
            using (Image file = Bitmap.FromFile(path))
                imgBitmap = new Bitmap(file);
        }
        /*
         a pixel is visible when its alpha is above the bound. returns false when no pixel is visible.
        */
        public bool calculateMinimalBoundingBox(int alphaSensitivityLowBound, bool showMessageOnFailure)
        {
            int minX = int.MaxValue, minY = int.MaxValue, maxX = -1, maxY = -1;
            for (int j = 0; j < imgBitmap.Height; j++)
            {
                for (int i = 0; i < imgBitmap.Width; i++)
                {
                    if (imgBitmap.GetPixel(i, j).A > alphaSensitivityLowBound)
                    {
                        if (i < minX) minX = i;
                        if (i > maxX) maxX = i;
                        if (j < minY) minY = j;
                        // rows are scanned top down, so the latest visible row is always the
                        // bottom one.
                        maxY = j;
                    }
                }
            }
            // a bound of 255 always ends here, as no alpha exceeds it.
            if (maxX < 0)
            {
                if (showMessageOnFailure)
                    MessageBox.Show("The image has no pixel above the alpha sensitivity lower bound", "fatal error");
                return false;
            }
            // one visible pixel at (3, 4) gives X 3, Y 4, width 0 and height 0.
            boundingBox = Rectangle.FromLTRB(minX, minY, maxX, maxY);
            return true;
        }
    }
}

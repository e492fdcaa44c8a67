using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace SpriteSheetManager.shared
{
    class Functions
    {
        /*
         returns minimal x and minimal y value at which there is any actualy colored pixel.
        */
        static Point getMinXY(Bitmap b)
        {
            // Both values stay int.MaxValue when every pixel is transparent.
            int iMinRet = int.MaxValue;
            int jMinRet = int.MaxValue;
            for (int j = 0; j < b.Height; j++)
            {
                for (int i = 0; i < b.Width; i++)
                {
                    Color c = b.GetPixel(i, j);
                    if (!isColorTransparent(c))
                    {
                        if (i < iMinRet) iMinRet = i;
                        if (j < jMinRet) jMinRet = j;
                        // Only the first colored pixel of each row can lower the minimum, so the
                        // rest of the row is skipped.
                        break;
                    }
                }
            }
            return new Point(iMinRet, jMinRet);
        }
        /*
        finds a rectangle around visible image parts
        compared to getMinimalBoundingBox, this one commands a few more internal checks: occurrence check.
        skipping a certain amount of transparent pixels is allowed.
        */
        public static Rectangle getRectangleAround(Bitmap b,int maxTransparentSpaceInPixels = 0, Nullable<Point> start = null)
        {
            Rectangle rRet = new Rectangle();

            Point pSearchStart = start ?? Functions.getMinXY(b);//searching zero is not smart, as bad coded sprites likely will have some extra pixels one at top left
            // Last column and row of the rectangle, which starts as the start pixel alone.
            int maxX = pSearchStart.X, maxY = pSearchStart.Y;
            rRet.X = pSearchStart.X;
            rRet.Y = pSearchStart.Y;
            // A visible pixel this far outside the rectangle, or nearer, is part of the frame.
            int reach = maxTransparentSpaceInPixels + 1;
            bool grown;

            #region search ended, compute x
            scan:
            grown = false;
            for (int j = Math.Max(0, rRet.Y - reach); j < b.Height && j <= maxY + reach; j++)
            {
                for (int i = Math.Max(0, rRet.X - reach); i < b.Width && i <= maxX + reach; i++)
                {

                    Color c = b.GetPixel(i, j);
                    if (!Functions.isColorTransparent(c))
                    {
                        if (i < rRet.X || i > maxX || j < rRet.Y || j > maxY)//visible pixel near the rectangle, outside it
                        {
                            if (i > maxX) maxX = i;
                            if (j > maxY) maxY = j;
                            if (i < rRet.X) rRet.X = i;
                            if (j < rRet.Y) rRet.Y = j;
                            grown = true;
                        }
                    }
                }
            }
            // A grown rectangle may reach pixels that this pass went by.
            if (grown) goto scan;
            #endregion

            //compose result
            // The width and height count both edge pixels.
            rRet.Width = maxX-rRet.X+1;
            rRet.Height = maxY-rRet.Y+1;

            return rRet;
        }
        //checks if a color is "meant to be transparent", as it does not store a real color.
        public static bool isColorTransparent(Color c)
        {
            //alpha = 0 and R,G,B are equal and either all 255 or all 0
            return (c.R == c.G && c.G == c.B && c.A == 0 &&
                (c.R == 255 || c.B == 0));
        }

        public static void printNoSuchFileDir(string p)
        {
            MessageBox.Show(p + " no such file or directory");
        }
    }
}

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
        public static Rectangle getRectangleAround(Bitmap b,int maxTransparentSpaceInPixels = 0)
        {
            Rectangle rRet = new Rectangle();

            // The counter carries over between rows, so a gap at the end of one row and the start
            // of the next add up.
            int tpxCount = 0;
            Point pSearchStart = Functions.getMinXY(b);//searching zero is not smart, as bad coded sprites likely will have some extra pixels one at top left
            // These stay int.MinValue if no transparent run longer than the allowed gap is found.
            int mydx = int.MinValue, mydy = int.MinValue;

            #region search ended, compute x
            for (int j = pSearchStart.Y; j < b.Height; j++)
            {
                for (int i = pSearchStart.X; i < b.Width; i++)
                {

                    Color c = b.GetPixel(i, j);
                    if (Functions.isColorTransparent(c))
                    {
                        tpxCount++;
                        // Every transparent run longer than the allowed gap pushes the right and
                        // bottom edges out to its position.
                        if (tpxCount > maxTransparentSpaceInPixels)//found transparent space, end of any actual color possibly reached there
                        {
                            if (i > mydx) mydx = i;
                            if (j > mydy) mydy = j;
                            tpxCount = 0;
                        }
                    }
                }
            }
            #endregion

            //compose result
            rRet.X = pSearchStart.X;
            rRet.Y = pSearchStart.Y;
            // The width and height are distances from the start point to the farthest edges,
            // without adding one.
            rRet.Width = mydx-rRet.X;
            rRet.Height = mydy-rRet.Y;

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

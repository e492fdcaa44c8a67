using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SpriteSheetManager.shared;


namespace SpriteSheetManager
{
    class SpriteSheetToFrames
    {
        /// <summary>
        /// Shows the help text for this mode in a message box.
        /// </summary>
        public static void printHelp()
        {
            MessageBox.Show("Used for managing incorrectly created spritesheets." + Environment.NewLine +
                "It tries to find probable frames, and saves them all one by one as images to target folder for further processsion.");
        }
        /*
        Attempts to find animation frames in image.
        searches for them successively, row by row, and stops searching a row once a frame was found there.
        Tries to be most stupid way, since we cannot determine which sprite was intended to be drawn at which location.
        additional check are thus necessary. Or really careful spritesheet creation.
        */
        public static bool process(string spritePath, string outputDir)
        {
            //check if paths exist at all
            if( !File.Exists( spritePath ) )
            {
                // A missing input file is reported to the user and nothing is cut.
                Functions.printNoSuchFileDir(spritePath);
                return false;
            }
            if( !Directory.Exists(outputDir ) )
            {
                // A missing output directory is created, but the call still returns false, so
                // nothing is cut on this run.
                Directory.CreateDirectory(outputDir);
                return false;
            }

            //start with search now
            Bitmap img_input = new Bitmap( Bitmap.FromFile(spritePath) );
            // Scans the sheet row by row, left to right, for the first pixel that is not treated
            // as transparent.
            for (int top = 0; top < img_input.Height; top++)
            {
                for (int left = 0; left < img_input.Width; left++)
                {
                    Color cur = img_input.GetPixel(left, top);
                    if (!Functions.isColorTransparent(cur))
                    {
                        #region pixel realizes a frame start
                        // The rectangle is measured over the whole sheet from its top-left colored
                        // pixel, with no transparent gap tolerated inside a frame.
                        Rectangle rFound = Functions.getRectangleAround(img_input,0);
                        if( rFound.Width < 1 || rFound.Height < 1 )
                            continue;

                        // Skips the columns covered by the found frame so its own pixels do not
                        // start another frame.
                        left += rFound.Width;

                        //write out resulting image
                        Bitmap imgRet = new Bitmap(rFound.Width, rFound.Height);
                        Graphics g = Graphics.FromImage(imgRet);
                        g.Clear(Color.Transparent);
                        // Copies the region at the sheet's origin, sized to the found rectangle,
                        // onto a transparent canvas.
                        g.DrawImage(img_input,
                                    new Rectangle(0,0,rFound.Width,rFound.Height),
                                    new Rectangle(0,0,rFound.Width,rFound.Height),
                                    GraphicsUnit.Pixel
                        );
                        imgRet.Save(Path.Combine(outputDir,"1.png"));
                        // Only one frame is taken per row, as the header comment describes.
                        break;
                        #endregion
                    }
                }
            }
            return true;
        }
        
    }
}

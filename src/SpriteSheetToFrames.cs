using System;
using System.Collections.Generic;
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
                // A missing output directory is created.
                Directory.CreateDirectory(outputDir);
            }

            //start with search now
            // The loaded file is copied and released, so the file is not kept locked.
            Image img_file = Bitmap.FromFile(spritePath);
            Bitmap img_input = new Bitmap( img_file );
            img_file.Dispose();
            // The frames already cut.
            List<Rectangle> found = new List<Rectangle>();
            // Scans the sheet row by row, left to right, for the first pixel that is not treated
            // as transparent.
            for (int top = 0; top < img_input.Height; top++)
            {
                for (int left = 0; left < img_input.Width; left++)
                {
                    Color cur = img_input.GetPixel(left, top);
                    if (!Functions.isColorTransparent(cur) && !found.Exists(r => r.Contains(left, top)))
                    {
                        #region pixel realizes a frame start
                        // The rectangle is measured around this colored
                        // pixel, with no transparent gap tolerated inside a frame.
                        Rectangle rFound = Functions.getRectangleAround(img_input,0,new Point(left,top));
                        if( rFound.Width < 1 || rFound.Height < 1 )
                            continue;

                        // Keeps the found frame so its own pixels do not
                        // start another frame.
                        found.Add(rFound);

                        //write out resulting image
                        Bitmap imgRet = new Bitmap(rFound.Width, rFound.Height);
                        Graphics g = Graphics.FromImage(imgRet);
                        g.Clear(Color.Transparent);
                        // Copies the found rectangle, from its place on the sheet,
                        // onto a transparent canvas.
                        g.DrawImage(img_input,
                                    new Rectangle(0,0,rFound.Width,rFound.Height),
                                    rFound,
                                    GraphicsUnit.Pixel
                        );
                        imgRet.Save(Path.Combine(outputDir,found.Count+".png"));
                        g.Dispose();
                        imgRet.Dispose();
                        // Only one frame is taken per row, as the header comment describes.
                        break;
                        #endregion
                    }
                }
            }
            img_input.Dispose();
            return true;
        }
        
    }
}

using System;
using System.Linq;

using SpriteSheetManager.shared;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteSheetManager.framesToSpriteSheet
{
    /*
    Comes handy if whole sprite packs must be rebuilt, since they were possibly organized by hand..
    modifies frames to create the spritesheet. accomplishes this by finding the minimum bounding rectangle so that all resulting images will be equal in size as well.
    A reference point can be selected, which is used for importing the spritepack to the game later. e.g. if a hover-image should be resized by the hand cursor position, or if you like: just a mean anchor point for the sprite.
    */
    class FramesToSpriteSheetProcessor : ImageInputProcessorBase
    {
        /// <summary>
        /// Frames placed per sheet row. Values below one are refused by
        /// setMaxAmountOfFramesPerLine.
        /// </summary>
        int framesperLine = 10;
        public FramesToSpriteSheetProcessor() : base() { }
        /// <summary>
        /// Returns null when there are no frames or when a frame has no bounding box at the given
        /// alpha bound.
        /// </summary>
        public AnimationJsonStruct createSpriteSheet(string spriteSheetName,int alphaSensitivityLowBound,string referencePointImagePath=null)
        {
            if (files.Count == 0)
            {
                MessageBox.Show("There are no files to create sprite sheet from!", "fatal error");
                return null;
            }
            // Limits the row to the number of frames. The lowered value stays on the instance for
            // later calls.
            if (framesperLine > files.Count) framesperLine = files.Count;
            // Until the loop ends, Width and Height hold the largest Right and Bottom, not sizes.
            Rectangle boundingBox = new Rectangle(int.MaxValue, int.MaxValue, 0, 0);
            foreach (FileFrameEntity ffi in files)
            {
               if (!ffi.calculateMinimalBoundingBox(alphaSensitivityLowBound,false))
               {
                   MessageBox.Show("No bounding box could be calculated. Please, make sure that the alpha sensitivity lower bound value is not so high, and that the input image does not contain only transparent pixels", "fatal error");
                   return null;
               }
                if (ffi.boundingBox.X < boundingBox.X) boundingBox.X = ffi.boundingBox.X;
                if (ffi.boundingBox.Y < boundingBox.Y) boundingBox.Y = ffi.boundingBox.Y;
                if (ffi.boundingBox.Right > boundingBox.Width) boundingBox.Width = ffi.boundingBox.Right;
                if (ffi.boundingBox.Bottom > boundingBox.Height) boundingBox.Height = ffi.boundingBox.Bottom;
            }
            // Turns the extents into an inclusive size. For example, X 2 and largest Right 10 give
            // a width of 9.
            boundingBox.Width = boundingBox.Width - boundingBox.X + 1;
            boundingBox.Height = boundingBox.Height - boundingBox.Y + 1;

            // Rounds the row count up. For example, 23 frames at 10 per line give 3 lines.
            int lines = files.Count / framesperLine;
            if (files.Count % framesperLine > 0) lines++;

            Bitmap img = new Bitmap(boundingBox.Width * framesperLine, boundingBox.Height * lines);
            Graphics g = Graphics.FromImage(img);
            g.Clear(Color.Transparent);
            Point posInArray = new Point();
            foreach (FileFrameEntity ffi in files)
            {

                // Each frame gives the same shared rectangle, so every cell has the same size and
                // the frames stay aligned to each other.
                g.DrawImage(ffi.imgBitmap, new Rectangle(posInArray.X * boundingBox.Width, posInArray.Y * boundingBox.Height, boundingBox.Width, boundingBox.Height), boundingBox, GraphicsUnit.Pixel);
                posInArray.X++;
                if (posInArray.X >= framesperLine)
                {
                    posInArray.X = 0;
                    posInArray.Y++;
                }
            }
            g.Flush();
            g.Dispose();
            img.Save(spriteSheetName);
            img.Dispose();
            GC.Collect();
            AnimationJsonStruct json = new AnimationJsonStruct(boundingBox.Width,boundingBox.Height,framesperLine,files.Count);
            #region optional: calculate reference point
            if (referencePointImagePath != null)
            {
                bool success = false;
                // The origin is stored whether or not success is set, and both branches return the
                // same object.
                json.originPoint = calculateOriginPoint(referencePointImagePath, boundingBox, alphaSensitivityLowBound, out success);
                if (success)
                    return json;
            }
            #endregion
            return json;
        }
    

        public void printHelp()
        {
                MessageBox.Show("Let A be input image, which may contain transparent images. For all input images A, the minimum common bounding box is computed. (finds smallest rectangle to cut off the redundant transparent pixels). Then, the frame images are put to one image sprite sheet.");
        }
        /// <summary>
        /// Ignores zero and negative counts.
        /// </summary>
        public void setMaxAmountOfFramesPerLine(int n)
        {
            if (n > 0)
                this.framesperLine = n;
        }
    }
}

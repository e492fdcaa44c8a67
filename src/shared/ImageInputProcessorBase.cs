/*
 * collects the frames a processor works on and turns a marked pixel of a reference image into an
 * offset from a bounding box. frames are only ever appended to the protected list, so two calls to
 * addFramesFromDirectory concatenate both folders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace SpriteSheetManager.shared
{
    /*
     holds the input frames of a processor, in the order the sheet lays them out.
    */
    class ImageInputProcessorBase
    {
        protected List<FileFrameEntity> files = new List<FileFrameEntity>();
        /*
         adds every .png of the directory, in name order.
        */
        public void addFramesFromDirectory(string dir)
        {
            // a missing folder is reported and adds nothing.
            if (!Directory.Exists(dir))
            {
                Functions.printNoSuchFileDir(dir);
                return;
            }
            string[] paths = Directory.GetFiles(dir, "*.png");
            // ordinal order compares character codes, so 10.png comes before 2.png.
            Array.Sort(paths, StringComparer.Ordinal);
            foreach (string p in paths)
                files.Add(new FileFrameEntity(p));
        }
        /*
         the reference image has the frames' size and marks the reference point with a visible pixel.
         the first visible pixel, row by row, is returned relative to the bounding box, where it stands in every cell of the sheet.
        */
        protected Nullable<Point> calculateOriginPoint(string referencePointImagePath, Rectangle boundingBox, int alphaSensitivityLowBound, out bool success)
        {
            success = false;
            if (!File.Exists(referencePointImagePath))
            {
                Functions.printNoSuchFileDir(referencePointImagePath);
                return null;
            }
            Bitmap reference;
            using (Image file = Bitmap.FromFile(referencePointImagePath))
                reference = new Bitmap(file);
            for (int j = 0; j < reference.Height; j++)
            {
                for (int i = 0; i < reference.Width; i++)
                {
                    if (reference.GetPixel(i, j).A > alphaSensitivityLowBound)
                    {
                        success = true;
                        // for a pixel at (4, 3) and a box at (2, 2) this gives (2, 1); a pixel
                        // left of or above the box gives negative values.
                        return new Point(i - boundingBox.X, j - boundingBox.Y);
                    }
                }
            }
            // no visible pixel returns null with success false but, unlike a missing file, shows
            // no message.
            return null;
        }
    }
}

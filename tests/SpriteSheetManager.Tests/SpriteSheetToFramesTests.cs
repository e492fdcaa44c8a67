/*
 * checks that a sheet is cut into one file per sprite, numbered from 1.png and sized to the
 * sprite's box, and that a missing sheet gives one message box and false.
 */
using System.Drawing;
using System.IO;
using Xunit;

namespace SpriteSheetManager.Tests
{
    public class SpriteSheetToFramesTests
    {
        [Fact]
        public void sheetIsCutIntoNumberedFrames()
        {
            string dir = TestImages.newDir();
            Bitmap sheet = TestImages.image(30, 20, Color.Red, new Rectangle(2, 2, 5, 4), new Rectangle(2, 10, 3, 3));
            for (int k = 0; k < 4; k++)
            {
                // a V whose right arm only a second pass reaches, and a triangle
                sheet.SetPixel(10 + k, 1 + k, Color.Blue);
                // starting at the V's bottom pixel (13, 4), each arm pixel touches the next only
                // at a corner, so the V stays one sprite only if diagonal neighbours join.
                sheet.SetPixel(13 + k, 4 - k, Color.Blue);
                for (int i = 0; i <= k; i++)
                    sheet.SetPixel(20 + i, 3 + k, Color.Lime);
            }
            string sheetPath = Path.Combine(dir, "sheet.png");
            sheet.Save(sheetPath);
            string output = Path.Combine(dir, "frames");

            Assert.True(SpriteSheetToFrames.process(sheetPath, output));

            // the V spans x 10 to 16 and y 1 to 4, so 7 by 4; the order follows each sprite's top
            // row, 1, 2, 3 and 10, not its left edge.
            Rectangle[] expected = { new Rectangle(10, 1, 7, 4), new Rectangle(2, 2, 5, 4), new Rectangle(20, 3, 4, 4), new Rectangle(2, 10, 3, 3) };
            Assert.Equal(expected.Length, Directory.GetFiles(output).Length);
            for (int n = 0; n < expected.Length; n++)
            {
                Bitmap frame = new Bitmap(Path.Combine(output, (n + 1) + ".png"));
                Assert.Equal(expected[n].Size, frame.Size);
                for (int y = 0; y < frame.Height; y++)
                    for (int x = 0; x < frame.Width; x++)
                        Assert.Equal(sheet.GetPixel(expected[n].X + x, expected[n].Y + y).ToArgb(), frame.GetPixel(x, y).ToArgb());
            }
        }

        [Fact]
        public void missingSheetIsReported()
        {
            string dir = TestImages.newDir();
            bool result = true;
            Assert.Single(TestImages.answeringMessageBoxes(() => result = SpriteSheetToFrames.process(Path.Combine(dir, "none.png"), dir)));
            Assert.False(result);
        }
    }
}

/*
 * checks the frames to sprite sheet job end to end: three frames are packed two per line, every
 * cell is compared pixel by pixel with its frame, and the JSON is written whole and as appended
 * angles. the second test checks that each failure shows one message box and yields either no
 * result or no origin.
 */
using System.Drawing;
using System.IO;
using SpriteSheetManager.framesToSpriteSheet;
using Xunit;

namespace SpriteSheetManager.Tests
{
    public class FramesToSpriteSheetTests
    {
        [Fact]
        public void framesBecomeSheetWithOriginAndJson()
        {
            string dir = TestImages.newDir();
            Bitmap[] frames = TestImages.writeFrames(dir);
            string reference = Path.Combine(dir, "reference.bmp");
            // its one visible pixel at (4, 3), less the frames' box corner at (2, 2), gives the
            // expected origin (2, 1).
            TestImages.image(10, 10, Color.Black, new Rectangle(4, 3, 1, 1)).Save(reference);
            FramesToSpriteSheetProcessor p = new FramesToSpriteSheetProcessor();
            p.setMaxAmountOfFramesPerLine(2);
            p.addFramesFromDirectory(dir);
            string sheetPath = Path.Combine(dir, "sheet.png");

            AnimationJsonStruct json = p.createSpriteSheet(sheetPath, 20, reference);

            Bitmap sheet = new Bitmap(sheetPath);
            // three 5 by 5 cells at two per line need two columns and two rows; frame k sits at (k
            // % 2 * 5, k / 2 * 5), so frame 2 is at (0, 5).
            Assert.Equal(new Size(10, 10), sheet.Size);
            for (int k = 0; k < 3; k++)
                for (int y = 0; y < 5; y++)
                    for (int x = 0; x < 5; x++)
                        Assert.Equal(frames[k].GetPixel(2 + x, 2 + y).ToArgb(), sheet.GetPixel(k % 2 * 5 + x, k / 2 * 5 + y).ToArgb());
            Assert.Equal(new Point(2, 1), json.originPoint);

            // .json is appended to the given path.
            json.saveAsJSON(Path.Combine(dir, "new"));
            Assert.Equal("{\n\"framesTotal\":3,\n\"frameSize\": [5, 5],\n\"framesPerLine\":2\n,\n\"origin\":[2,1]\n}\n",
                File.ReadAllText(Path.Combine(dir, "new.json")).Replace("\r", ""));
            string animation = Path.Combine(dir, "animation.json");
            // without an origin the appended angles carry no origin key.
            json.originPoint = null;
            json.appendToJSON(animation, "north", false);
            json.appendToJSON(animation, "south", true);
            Assert.Equal("{\n\"animationSpeed\": 100,\n" +
                "\"north\": {\n\"framesTotal\": 3,\n\"frameSize\": [5, 5],\n\"framesPerLine\" :2\n},\n" +
                "\"south\": {\n\"framesTotal\": 3,\n\"frameSize\": [5, 5],\n\"framesPerLine\" :2\n}\n}\n",
                File.ReadAllText(animation).Replace("\r", ""));
        }

        [Fact]
        public void failuresAreReported()
        {
            string empty = TestImages.newDir();
            FramesToSpriteSheetProcessor none = new FramesToSpriteSheetProcessor();
            none.addFramesFromDirectory(empty);
            // starting non-null shows the call itself returned null.
            AnimationJsonStruct json = new AnimationJsonStruct(0, 0, 0, 0);
            Assert.Equal(new[] { "fatal error" }, TestImages.answeringMessageBoxes(() => json = none.createSpriteSheet(Path.Combine(empty, "s.png"), 0)));
            Assert.Null(json);

            string dir = TestImages.newDir();
            TestImages.writeFrames(dir);
            FramesToSpriteSheetProcessor p = new FramesToSpriteSheetProcessor();
            p.addFramesFromDirectory(dir);
            Assert.Equal(new[] { "fatal error" }, TestImages.answeringMessageBoxes(() => json = p.createSpriteSheet(Path.Combine(dir, "s.png"), 255)));
            Assert.Null(json);

            // the missing reference is reported once, yet a result still comes back, just without
            // an origin.
            Assert.Single(TestImages.answeringMessageBoxes(() => json = p.createSpriteSheet(Path.Combine(dir, "s.png"), 0, Path.Combine(dir, "missing.png"))));
            Assert.Null(json.originPoint);
        }
    }
}

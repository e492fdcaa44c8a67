using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpriteSheetManager.Tests
{
    // Test data and the closing of the MessageBoxes that a call shows.
    static class TestImages
    {
        public static string newDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ssm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static Bitmap image(int w, int h, Color c, params Rectangle[] filled)
        {
            Bitmap b = new Bitmap(w, h);
            foreach (Rectangle r in filled)
                for (int j = r.Top; j < r.Bottom; j++)
                    for (int i = r.Left; i < r.Right; i++)
                        b.SetPixel(i, j, c);
            return b;
        }

        // Three 10x10 frames whose 3x3 sprites span x 2..6 and y 2..6 together, and a faint
        // pixel (alpha 10) in the first one that a bound of 20 leaves out.
        public static Bitmap[] writeFrames(string dir)
        {
            Bitmap[] frames = {
                image(10, 10, Color.Red, new Rectangle(2, 3, 3, 3)),
                image(10, 10, Color.Lime, new Rectangle(3, 2, 3, 3)),
                image(10, 10, Color.Blue, new Rectangle(4, 4, 3, 3)),
            };
            frames[0].SetPixel(9, 9, Color.FromArgb(10, 0, 0, 0));
            for (int k = 0; k < frames.Length; k++)
                frames[k].Save(Path.Combine(dir, "f" + k + ".png"));
            return frames;
        }

        // Runs the call, closes each MessageBox it shows and returns their captions.
        public static List<string> answeringMessageBoxes(Action call)
        {
            List<Form> seen = new List<Form>();
            bool done = false;
            Thread closer = new Thread(() =>
            {
                while (!done)
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && !seen.Contains(f))
                        {
                            seen.Add(f);
                            f.BeginInvoke((Action)f.Close);
                        }
                    Thread.Sleep(50);
                }
            });
            closer.Start();
            try { call(); }
            finally { done = true; closer.Join(); }
            return seen.Select(f => f.Text).ToList();
        }
    }
}

/*
 * drives the real window: one test starts the entry point on its own thread and closes the window
 * it opens, the other fills the fields and clicks every button, checking the files and message
 * boxes produced.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SpriteSheetManager.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void programOpensMainWindow()
        {
            // Main is private and blocks in Application.Run, so it runs by reflection on a
            // separate STA thread.
            Thread program = new Thread(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            MainForm form = null;
            // up to 200 polls 50 ms apart, about 10 seconds.
            for (int i = 0; i < 200 && form == null; i++)
            {
                Thread.Sleep(50);
                form = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible);
            }
            Assert.NotNull(form);
            // the form belongs to the program thread, so Close goes through Invoke; Join then
            // shows Run returned.
            form.Invoke((Action)form.Close);
            Assert.True(program.Join(10000));
        }

        [Fact]
        public void windowRunsEachJob()
        {
            string dir = TestImages.newDir();
            string frames = Path.Combine(dir, "in");
            Directory.CreateDirectory(frames);
            TestImages.writeFrames(frames);
            using (MainForm form = new MainForm())
            {
                // PerformClick raises no Click on a hidden button.
                form.Show();
                form.framesFolder.Text = frames;
                form.spriteSheet.Text = Path.Combine(dir, "sheet.png");
                form.alphaLowBound.Value = 20;
                form.animationJson.Text = Path.Combine(dir, "animation");
                form.framesToSheet.PerformClick();
                Assert.Contains("\"framesTotal\":3", File.ReadAllText(Path.Combine(dir, "animation.json")));

                // this field now names the output folder, while the sheet field still names the
                // sheet just written.
                form.framesFolder.Text = Path.Combine(dir, "out");
                form.sheetToFrames.PerformClick();
                Assert.Equal(3, Directory.GetFiles(form.framesFolder.Text).Length);

                Assert.Equal(2, TestImages.answeringMessageBoxes(() =>
                {
                    form.framesToSheetHelp.PerformClick();
                    form.sheetToFramesHelp.PerformClick();
                }).Count);
            }
        }
    }
}

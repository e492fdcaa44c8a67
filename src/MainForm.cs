/*
 * builds the window both conversions run from: the constructor stacks labelled inputs and then
 * button rows down the form through the shared row counter, and each button reads the current
 * field values when clicked. the sprite sheet and frames folder fields serve both jobs with their
 * roles swapped: frames to sheet reads the folder and writes the sheet, sheet to frames reads the
 * sheet and writes into the folder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpriteSheetManager.framesToSpriteSheet;

namespace SpriteSheetManager
{
    /*
     the main window: the fields of both modes, and a button for each job.
    */
    class MainForm : Form
    {
        internal TextBox framesFolder, spriteSheet, referenceImage, animationJson, angleIdentifier;
        internal NumericUpDown alphaLowBound, framesPerLine;
        internal CheckBox lastAngle;
        internal Button framesToSheet, framesToSheetHelp, sheetToFrames, sheetToFramesHelp;
        /// <summary>
        /// rows are 30 pixels apart from y 10, so the eight fields take rows 0 to 7 and the button
        /// rows sit at y 250 and 280, inside the 310 pixel client height.
        /// </summary>
        int row = 0;

        public MainForm()
        {
            Text = "SpriteSheetManager";
            ClientSize = new Size(480, 310);
            framesFolder = addField("Frames folder", new TextBox());
            spriteSheet = addField("Sprite sheet", new TextBox());
            alphaLowBound = addField("Alpha lower bound", new NumericUpDown { Maximum = 255 });
            framesPerLine = addField("Frames per line", new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 10 });
            referenceImage = addField("Reference point image", new TextBox());
            animationJson = addField("Animation JSON", new TextBox());
            angleIdentifier = addField("Angle identifier", new TextBox());
            lastAngle = addField("Last angle", new CheckBox());
            framesToSheet = addButton("Frames to sprite sheet", 10, createSpriteSheet);
            framesToSheetHelp = addButton("Help", 170, (s, e) => new FramesToSpriteSheetProcessor().printHelp());
            // addButton never advances row, so each job's button and its help button share a row.
            row++;
            sheetToFrames = addButton("Sprite sheet to frames", 10, (s, e) => SpriteSheetToFrames.process(spriteSheet.Text, framesFolder.Text));
            sheetToFramesHelp = addButton("Help", 170, (s, e) => SpriteSheetToFrames.printHelp());
        }

        T addField<T>(string label, T field) where T : Control
        {
            // the label is drawn 3 pixels lower than its field, and row is incremented only once
            // both are placed on it.
            Controls.Add(new Label { Text = label, Location = new Point(10, 13 + row * 30), AutoSize = true });
            field.Location = new Point(170, 10 + row++ * 30);
            field.Width = 300;
            Controls.Add(field);
            return field;
        }

        Button addButton(string text, int x, EventHandler click)
        {
            Button b = new Button { Text = text, Location = new Point(x, 10 + row * 30), Width = 150 };
            b.Click += click;
            Controls.Add(b);
            return b;
        }

        void createSpriteSheet(object sender, EventArgs e)
        {
            FramesToSpriteSheetProcessor processor = new FramesToSpriteSheetProcessor();
            processor.setMaxAmountOfFramesPerLine((int)framesPerLine.Value);
            processor.addFramesFromDirectory(framesFolder.Text);
            // an empty reference field becomes null; a null result ends the job with nothing
            // written.
            AnimationJsonStruct json = processor.createSpriteSheet(spriteSheet.Text, (int)alphaLowBound.Value, referenceImage.Text == "" ? null : referenceImage.Text);
            if (json == null)
                return;
            if (angleIdentifier.Text == "")
                json.saveAsJSON(animationJson.Text);
            else
                json.appendToJSON(animationJson.Text, angleIdentifier.Text, lastAngle.Checked);
        }
    }
}

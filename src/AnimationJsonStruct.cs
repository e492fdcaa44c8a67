using System;
using System.IO;
using System.Drawing;

namespace SpriteSheetManager
{
    class AnimationJsonStruct
    {
        public int frameW;
        public int frameH;
        public int framesPerLine;
        public int framesTotal;
        public Nullable<Point> originPoint = null;
        public AnimationJsonStruct(int W, int H, int framesPerLine, int framesTotal)
        {
            this.frameW = W;
            this.frameH = H;
            this.framesTotal = framesTotal;
            this.framesPerLine = framesPerLine;
        }
        /*
         writes a new json file, replacing any existing one. use only when wanting to create a new one, do not allow appending here (not enough information)
         */
        public void saveAsJSON(string jsonName)
        {
            // The extension is added only when missing, so "a" and "a.json" write the same file.
            if (!jsonName.EndsWith(".json"))
                jsonName += ".json";
            StreamWriter sw = new StreamWriter(jsonName);
            sw.WriteLine("{");
            sw.WriteLine("\"framesTotal\":" + framesTotal + ",");
            sw.WriteLine("\"frameSize\": [" + frameW + ", " + frameH + "],");
            // No trailing comma here. One is written on its own line only when an origin follows,
            // so the object stays valid JSON.
            sw.WriteLine("\"framesPerLine\":" + framesPerLine);
            if(originPoint.HasValue)
            {
                sw.WriteLine(",");
                sw.WriteLine("\"origin\":[" + originPoint.Value.X + "," + originPoint.Value.Y + "]");
            }
            sw.WriteLine("}");
            sw.Close();
        }
        /*
        appends this animation description to an otherwise preexisting, self-made animation json. 
        animation speed is set to default always. can be changed manually (nothing else required).
        */
        public void appendToJSON(string jsonName, string angleIdentifier,bool isLast)
        {
            if (!jsonName.EndsWith(".json"))
                jsonName += ".json";
            // Checked before opening, because the append writer creates the file and the check
            // would then always be true.
            bool doesFileAlreadyExist = (new FileInfo(jsonName)).Exists;
            StreamWriter sw = new StreamWriter(jsonName,true);
            // The opening brace and the default speed of 100 are written only when the file is
            // new.
            if (!doesFileAlreadyExist)
            {
                sw.WriteLine("{");
                sw.WriteLine("\"animationSpeed\": " + 100 + ",");
            }
            sw.WriteLine("\""+angleIdentifier+"\": {");
            sw.WriteLine("\"framesTotal\": " + framesTotal + ",");
            sw.WriteLine("\"frameSize\": [" + frameW + ", " + frameH + "],");
            sw.WriteLine("\"framesPerLine\" :" + framesPerLine);
            if (originPoint.HasValue)
            {
                sw.WriteLine(",");
                sw.WriteLine("\"origin\":["+originPoint.Value.X+","+originPoint.Value.Y+"]");
            }
            // The last entry closes both its own object and the outer one. Any other entry leaves
            // a comma for the next append.
            if (!isLast) sw.WriteLine("},");
            else
            {
                sw.WriteLine("}");
                sw.WriteLine("}");
            }
            sw.Close();
        }
    }
}

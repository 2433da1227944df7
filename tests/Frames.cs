using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LeapMotionTest.Tests
{
    /// <summary>
    /// Writes a frames file for the Leap stand-in, 20 ms a frame, each with one hand whose one
    /// finger is aimed at a screen pixel through the file's screen line. The hand comes 0.2 s after
    /// the first, empty frame, once the window has settled on the screen.
    /// </summary>
    class Frames
    {
        readonly StringBuilder text = new StringBuilder("screen -250 50 -300 500 0 0 0 300 0\nframe 10000\n");
        public long time = 210000;

        /// <summary>
        /// A frame whose finger, 300 mm in front of the screen, points at pixel (x, y), or the
        /// other way when away; speed in mm/s.
        /// </summary>
        public Frames Point(int x, int y, float speed = 100, bool away = false, string gesture = null)
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            float u = (x + 0.5f) / screen.Width, v = (screen.Height - y - 0.5f) / screen.Height;
            text.AppendFormat(CultureInfo.InvariantCulture, "frame {0}\nhand 1 0 150 60\nfinger 1 {1} {2} 0 0 0 {3} {4} 0 0\n",
                time, -250 + 500 * u, 50 + 300 * v, away ? 1 : -1, speed);
            if (gesture != null)
            {
                text.Append("gesture " + gesture + "\n");
            }
            time += 20000;
            return this;
        }

        public string Save()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text.ToString());
            return path;
        }
    }
}

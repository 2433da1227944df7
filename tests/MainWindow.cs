using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LeapMotionTest.Tests
{
    /// <summary>
    /// Opens the program's main window on a frames file and pumps its messages on the test's
    /// thread, as Application.Run would.
    /// </summary>
    static class MainWindow
    {
        /// <summary>
        /// Opens the window with the pointer out of its way; without a frames file there is no
        /// device.
        /// </summary>
        public static Form1 Open(string frames = null)
        {
            MouseCursor.MoveCursor(0, 0);
            Environment.SetEnvironmentVariable("LEAP_FRAMES", frames);
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Opens the window on the frames and pumps until the last one has been handled.
        /// </summary>
        public static Form1 Replay(Frames frames, bool thumbAndIndex = false)
        {
            string path = frames.Save();
            Form1 form = Open(path);
            form.radioButtonThumbAndIndex.Checked = thumbAndIndex;
            Pump(() => form.textBoxStatus.Text.Contains("Disconnected"), 20);
            File.Delete(path);
            return form;
        }

        static readonly Lazy<Rectangle> sketchArea = new Lazy<Rectangle>(() =>
        {
            using (Form1 form = Open())
            {
                return form.panelSketch.RectangleToScreen(form.panelSketch.ClientRectangle);
            }
        });

        /// <summary>
        /// The sketch area on the screen, the same for every main window.
        /// </summary>
        public static Rectangle SketchArea
        {
            get { return sketchArea.Value; }
        }

        /// <summary>
        /// Pumps until done() holds or the seconds have passed, and returns done().
        /// </summary>
        public static bool Pump(Func<bool> done, double seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Moves the pointer to the control's centre, shifted right by dx pixels.
        /// </summary>
        public static void PointAt(Control control, int dx = 0)
        {
            Point centre = control.PointToScreen(new Point(control.Width / 2 + dx, control.Height / 2));
            MouseCursor.MoveCursor(centre.X, centre.Y);
            Pump(() => false, 0.2);
        }
    }
}

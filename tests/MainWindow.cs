using System;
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
        public static Form1 Open(string frames)
        {
            Environment.SetEnvironmentVariable("LEAP_FRAMES", frames);
            Form1 form = new Form1();
            form.Show();
            return form;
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
    }
}

/*
 * Drives a real Form1 through MainWindow helpers that open the window, pump its messages for a
 * while or until a condition holds, and point the cursor at a control. Two tests rest the pointer
 * on a control past the dwell, one on a mode button and one on Exit; the others check cursor
 * loading and an ordinary mouse click.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace LeapMotionTest.Tests
{
    public class CursorTests
    {
        /// <summary>
        /// Rests on the control past the 1.2 s dwell, then moves once more inside it.
        /// </summary>
        static void Dwell(Control control)
        {
            MainWindow.PointAt(control);
            MainWindow.Pump(() => false, 1.3);
            MainWindow.PointAt(control, 2);
        }

        [Fact]
        public void DwellOnAModeButtonSelectsIt()
        {
            using (Form1 form = MainWindow.Open())
            {
                // The predicate is never true, so this waits the full 0.3 s for the window to load
                // before pointing.
                MainWindow.Pump(() => false, 0.3);
                Dwell(form.radioButtonThumbAndIndex);

                // Passes only if Pump reports that the condition became true within 2 s.
                Assert.True(MainWindow.Pump(() => form.radioButtonThumbAndIndex.Checked, 2));
                // The CheckedChanged handler copies the new mode into the listener.
                Assert.True(form.listener.gestureThumbAndIndex);
                Assert.False(form.listener.gestureFocusAndSketch);
            }
        }

        [Fact]
        public void DwellOnExitClosesTheWindow()
        {
            Form1 form = MainWindow.Open();
            string closing = null;
            // Captured in FormClosed, which runs after FormClosing has removed the listener, so
            // the text includes anything written on exit.
            form.FormClosed += (s, e) => closing = form.textBoxStatus.Text;
            MainWindow.Pump(() => false, 0.3);
            Dwell(form.buttonExit);

            Assert.True(MainWindow.Pump(() => form.IsDisposed, 2));
            Assert.EndsWith("Exited" + Environment.NewLine, closing);
        }

        [Fact]
        public void CursorLoadsOnlyFromACursorFile()
        {
            // A file that does not exist must throw, not return an empty cursor.
            Assert.Throws<ApplicationException>(() => AdvancedCursors.Create("missing.ani"));
            Assert.NotEqual(IntPtr.Zero, AdvancedCursors.Create("cur1021.ani").Handle);
        }

        [Fact]
        public void MouseClickClicksTheButtonUnderThePointer()
        {
            using (Form1 form = MainWindow.Open())
            {
                MainWindow.Pump(() => false, 0.3);
                MainWindow.PointAt(form.radioButtonThumbAndIndex);
                MouseCursor.MouseClick(0, 0);

                Assert.True(MainWindow.Pump(() => form.radioButtonThumbAndIndex.Checked, 1));
            }
        }
    }
}

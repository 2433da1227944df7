using System.Windows.Forms;
using Xunit;

namespace LeapMotionTest.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowReportsTheDeviceFromInitToExit()
        {
            Form1 form = MainWindow.Open(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Leap/sample.frames"));
            string closing = null;
            // The text is captured in FormClosed because Exited appears only once the form closes,
            // after the check that it ends with Disconnected.
            form.FormClosed += (s, e) => closing = form.textBoxStatus.Text;

            Assert.True(MainWindow.Pump(() => form.textBoxStatus.Text.Contains("Disconnected")));
            Assert.Matches("^Initialized\r?\nConnected\r?\n(?s:.*)Disconnected\r?\n$", form.textBoxStatus.Text);
            form.Close();
            Assert.EndsWith("Disconnected" + System.Environment.NewLine + "Exited" + System.Environment.NewLine, closing);
        }
    }
}

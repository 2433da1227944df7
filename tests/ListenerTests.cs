/*
 * Replays scripted frames into the main window and checks what the listener does with them:
 * pointer moves, sketch points, the one-time focus on a held finger, screen taps and circles. Each
 * test builds frames that start at 210000 µs and come 20 ms apart, passes them to
 * MainWindow.Replay, which returns once the status shows Disconnected, and then reads the form's
 * points, gestures, status text and the cursor. Pixels are given in screen coordinates, but points
 * are recorded relative to the sketch area's top-left corner.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace LeapMotionTest.Tests
{
    public class ListenerTests
    {
        static readonly Rectangle area = MainWindow.SketchArea;

        static string Points(Form1 form)
        {
            return string.Join(" ", form.points.Select(p => p.x + "," + p.y + "," + p.type));
        }

        [Fact]
        public void FingerMovesThePointerAndSketchesInsideTheArea()
        {
            // The third frame, at (5, 5), is outside the area, so it moves the cursor but adds no
            // point.
            Frames frames = new Frames().Point(area.Left + 100, area.Top + 50).Point(area.Left + 200, area.Top + 60).Point(5, 5);
            using (Form1 form = MainWindow.Replay(frames))
            {
                Assert.Equal("100,50,-1 200,60,-1", Points(form));
                Assert.Equal(new Point(5, 5), Cursor.Position);
            }
        }

        [Fact]
        public void AreaBoundsAreExclusiveAndSlowOrAwayFingersDoNothing()
        {
            // Speed 3 is accepted while 2.9 is not, so speed 3 on the edge frames lets only
            // position decide. The last two frames, slow or moving away, must add no point and
            // must not move the cursor.
            Frames frames = new Frames()
                .Point(area.Left, area.Top + 10, 3).Point(area.Left + 1, area.Top + 10, 3)
                .Point(area.Right, area.Top + 20, 3).Point(area.Right - 1, area.Top + 20, 3)
                .Point(area.Left + 30, area.Top, 3).Point(area.Left + 30, area.Bottom, 3)
                .Point(area.Left + 40, area.Top + 40, 3)
                .Point(area.Left + 300, area.Top + 100, 2.9f).Point(area.Left + 300, area.Top + 200, 100, true);
            using (Form1 form = MainWindow.Replay(frames))
            {
                // Left and Top are excluded as well as Right and Bottom: Left + 1 gives x 1, and
                // Right - 1 gives Width - 1.
                Assert.Equal("1,10,-1 " + (area.Width - 1) + ",20,-1 40,40,-1", Points(form));
                Assert.Equal(new Point(area.Left + 40, area.Top + 40), Cursor.Position);
            }
        }

        /// <summary>
        /// Holds the finger on the pixel for the count of frames, moving by 3 px to and fro.
        /// </summary>
        static Frames Hold(Frames frames, int x, int y, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // i % 2 * 3 gives offsets 0, 3, 0, 3, so the finger jitters but still counts as
                // held.
                frames.Point(x + i % 2 * 3, y);
            }
            return frames;
        }

        [Fact]
        public void FocusOnceOnAHeldPointerThenTagsLaterPoints()
        {
            Frames frames = new Frames();
            long start = frames.time;
            // 120 frames hold for 2.4 s, well past the focus time. A last frame 200 px to the
            // right must then be tagged 1.
            Hold(frames, area.Left + 100, area.Top + 100, 120).Point(area.Left + 300, area.Top + 100);
            using (Form1 form = MainWindow.Replay(frames))
            {
                Assert.Single(Regex.Matches(form.textBoxStatus.Text, "FOCUS EVENT"));
                LMPoint focus = form.gestures.Single();
                Assert.Equal(new[] { 1, 100, 100 }, new[] { focus.type, focus.x, focus.y });
                // Measured from the first hand frame, the focus must come 1.5 to 1.6 s into the
                // hold, which is after 75 to 80 frames.
                Assert.InRange(focus.timeInMicroSeconds - start, 1500000, 1600000);
                Assert.All(form.points, p => Assert.Equal(p.timeInMicroSeconds > focus.timeInMicroSeconds ? 1 : -1, p.type));
            }
        }

        [Fact]
        public void NoFocusInThumbAndIndexMode()
        {
            // 100 frames last 2 s, longer than the focus time, yet every frame becomes a point and
            // no focus fires.
            using (Form1 form = MainWindow.Replay(Hold(new Frames(), area.Left + 100, area.Top + 100, 100), true))
            {
                Assert.Equal(100, form.points.Count);
                Assert.Empty(form.gestures);
            }
        }

        [Fact]
        public void NoFocusWithinHalfASecondOfAScreenTap()
        {
            // 70 frames reach 1.4 s, just short of the focus time. The tap frame then jumps to (5,
            // 5), outside the area.
            Frames frames = Hold(new Frames(), area.Left + 100, area.Top + 100, 70).Point(5, 5, 100, false, "4 screentap start 0 0 0 0 0 -1");
            using (Form1 form = MainWindow.Replay(Hold(frames, area.Left + 100, area.Top + 100, 50)))
            {
                Assert.Equal(new[] { 2, 1 }, form.gestures.Select(g => g.type));
                // The tap (type 2) comes first, and the focus (type 1) follows 0.50 to 0.54 s
                // after it.
                Assert.InRange(form.gestures[1].timeInMicroSeconds - form.gestures[0].timeInMicroSeconds, 500000, 540000);
            }
        }

        [Fact]
        public void ScreenTapIsReportedAtThePointer()
        {
            Frames frames = new Frames().Point(area.Left + 150, area.Top + 70, 100, false, "5 screentap start 1 2 3 0 0 -1")
                .Point(area.Left + 160, area.Top + 70);
            using (Form1 form = MainWindow.Replay(frames))
            {
                Assert.Contains("Screen Tap id: 5, STATESTART, position: (1, 2, 3), direction: (0, 0, -1)", form.textBoxStatus.Text);
                LMPoint tap = form.gestures.Single();
                // The tap is placed at its own frame's pointer, (150, 70), not at the gesture
                // position (1, 2, 3) and not at the next frame's 160.
                Assert.Equal(new[] { 2, 150, 70 }, new[] { tap.type, tap.x, tap.y });
            }
        }

        [Fact]
        public void CircleIsReportedOnItsFifteenthUpdateOnly()
        {
            Frames frames = new Frames();
            foreach (int id in new[] { 6, 7 })
            {
                for (int i = 0; i <= 17; i++)
                {
                    string state = i == 0 ? "start" : i == 17 ? "stop" : "update";
                    string progress = (i * 0.125).ToString(CultureInfo.InvariantCulture);
                    // The sign of the value before the last field is -1 for id 6 and 1 for id 7,
                    // which gives clockwise and counterclockwise in the report.
                    frames.Point(area.Left + 200, area.Top + 200, 100, false, id + " circle " + state + " " + progress + " 25 0 0 " + (id == 6 ? -1 : 1) + " 1");
                }
            }
            using (Form1 form = MainWindow.Replay(frames))
            {
                // Only i = 15, the fifteenth update with progress 15 × 0.125 = 1.875, is reported.
                // TrimEnd drops the carriage return that the match can take at a line end.
                Assert.Equal(new[] { "Circle id: 6, STATEUPDATE, progress: 1.875, radius: 25, angle: 45, clockwise",
                        "Circle id: 7, STATEUPDATE, progress: 1.875, radius: 25, angle: 45, counterclockwise" },
                    Regex.Matches(form.textBoxStatus.Text, "Circle id.*").Cast<Match>().Select(m => m.Value.TrimEnd()));
            }
        }
    }
}

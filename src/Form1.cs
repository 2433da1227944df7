/*
 * Hosts the sketch panel, the status box, the two hand labels and the mode buttons, and connects
 * them to a Leap Controller through a SampleListener. Form1_Load builds the listener with four
 * callbacks and the panel's screen rectangle, copies the current mode into it, and only then
 * registers it. The callbacks run on the controller's thread, so each one posts its work to the UI
 * thread with BeginInvoke. Closing removes the listener and then disposes the controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Leap;

namespace LeapMotionTest
{
    /// <summary>
    /// Main window: the sketch area that the listener records into, its status box and hand
    /// labels, and the dwell-clicked mode buttons.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Created in Form1_Load and disposed in Form1_FormClosing.
        /// </summary>
        Controller controller;
        /// <summary>
        /// Stays null until Form1_Load, so handlers that can fire earlier check for null before
        /// using it.
        /// </summary>
        internal SampleListener listener;

        /// <summary>
        /// Copies of the listener's lists, taken on the Leap thread and painted on the UI thread.
        /// </summary>
        internal List<LMPoint> points = new List<LMPoint>();
        internal List<LMPoint> gestures = new List<LMPoint>();

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The panel's client origin in screen pixels; with the panel at (12, 12) in the client
            // area, this is the form's client origin plus 12 on each axis.
            Point topLeft = panelSketch.PointToScreen(Point.Empty);
            controller = new Controller();
            listener = new SampleListener(PrintStatus, HandRight, HandLeft, RefreshPoints,
                topLeft.X, topLeft.Y, panelSketch.Width, panelSketch.Height);
            // The designer set Checked while listener was still null, so the mode flags are copied
            // by hand here, before frames can arrive.
            radioButton_CheckedChanged(this, EventArgs.Empty);
            // Registered last: AddListener calls OnInit and can start delivering frames, so the
            // listener must already have its mode flags.
            controller.AddListener(listener);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removing the listener first means it gets OnExit before the controller stops.
            controller.RemoveListener(listener);
            controller.Dispose();
        }

        private void Form1_Move(object sender, EventArgs e)
        {
            if (listener != null)
            {
                Point topLeft = panelSketch.PointToScreen(Point.Empty);
                // Only the origin is updated; the panel's size cannot change, because the border
                // is fixed and maximizing is off.
                listener.sketchAreaTopLeftX = topLeft.X;
                listener.sketchAreaTopLeftY = topLeft.Y;
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (listener != null)
            {
                // Both flags are copied each time, because one switch fires CheckedChanged on both
                // buttons.
                listener.gestureThumbAndIndex = radioButtonThumbAndIndex.Checked;
                listener.gestureFocusAndSketch = radioButtonFocusAndSketch.Checked;
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        void PrintStatus(string value)
        {
            if (textBoxStatus.InvokeRequired)
            {
                // Posts the call and returns at once, so the caller's thread never waits on the
                // UI; the posted call re-enters here with InvokeRequired false.
                textBoxStatus.BeginInvoke(new PrintStatus(PrintStatus), value);
            }
            else
            {
                textBoxStatus.AppendText(value);
            }
        }

        void HandRight(bool flag, int fingerCount, Vector posTip)
        {
            ShowHand(labelHandRight, "Right", flag, fingerCount, posTip);
        }

        void HandLeft(bool flag, int fingerCount, Vector posTip)
        {
            ShowHand(labelHandLeft, "Left", flag, fingerCount, posTip);
        }

        void ShowHand(Label label, string hand, bool flag, int fingerCount, Vector posTip)
        {
            // For flag true, 3 fingers and tip (10, 200, -5) this gives "Right: 3 fingers, tip
            // (10, 200, -5)"; for flag false it gives an empty string, which clears the label.
            string text = flag ? hand + ": " + fingerCount + " fingers, tip " + posTip : "";
            label.BeginInvoke(new Action(() => label.Text = text));
        }

        void RefreshPoints(List<LMPoint> arrPoints, List<LMPoint> arrGestures)
        {
            // Copied on the caller's thread so the listener can keep changing its own lists while
            // the UI thread paints these copies.
            List<LMPoint> pointsCopy = new List<LMPoint>(arrPoints);
            List<LMPoint> gesturesCopy = new List<LMPoint>(arrGestures);
            panelSketch.BeginInvoke(new Action(() =>
            {
                // References are swapped, not lists mutated, so Paint only iterates lists that no
                // other thread touches.
                points = pointsCopy;
                gestures = gesturesCopy;
                panelSketch.Invalidate();
            }));
        }

        /// <summary>
        /// Plain points (-1) black, tagged points (1) red; a focus (1) as a green ring, a screen tap
        /// (2) as a blue square.
        /// </summary>
        private void panelSketch_Paint(object sender, PaintEventArgs e)
        {
            foreach (LMPoint p in points)
            {
                // A 3 by 3 square centred on the point, in panel coordinates.
                e.Graphics.FillRectangle(p.type == 1 ? Brushes.Red : Brushes.Black, p.x - 1, p.y - 1, 3, 3);
            }
            foreach (LMPoint g in gestures)
            {
                // Any type other than 1 is drawn as a square.
                if (g.type == 1)
                {
                    e.Graphics.DrawEllipse(Pens.Green, g.x - 10, g.y - 10, 20, 20);
                }
                else
                {
                    e.Graphics.DrawRectangle(Pens.Blue, g.x - 10, g.y - 10, 20, 20);
                }
            }
        }
    }
}

/*
 * Receives Leap controller callbacks and turns the frontmost finger into pointer movement and
 * sketch points. OnFrame handles at most one frame per 5 ms of device time. For each handled
 * frame, it finds where the frontmost finger points on the located screen and moves the system
 * cursor there. Inside the sketch rectangle, it appends a point relative to the rectangle's
 * top-left and passes both point lists to refreshPoints. A steady hold can add a focus mark to
 * drawingGestures when gestureFocusAndSketch is set, and a screen tap adds a tap mark. Per-hand
 * data reaches the hand callbacks only when DEBUG is on, and status text goes out through the
 * PrintStatus delegate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Leap;

namespace LeapMotionTest
{
    class SampleListener : Listener
    {      
        /// <summary>
        /// Gates every handright and handleft call and the "All clear" message. The rest of the
        /// frame handling runs either way.
        /// </summary>
        bool DEBUG = false;  
        
        private object thisLock = new Object();

        PrintStatus del;
        HandRight handright;
        HandLeft handleft;
        DrawingPointArrayRefresh refreshPoints;
        /// <summary>
        /// The two modes are tested in this order, so the focus logic runs only when
        /// gestureThumbAndIndex is false.
        /// </summary>
        public bool gestureThumbAndIndex;
        public bool gestureFocusAndSketch;

        /// <summary>
        /// The origin is public and can be changed after construction. Width and height are fixed
        /// by the constructor.
        /// </summary>
        public int sketchAreaTopLeftX;
        public int sketchAreaTopLeftY;
        int sketchAreaWidth;
        int sketchAreaHeight;

        /// <summary>
        /// Set by the first handled frame with no hands, which then returns early. While it stays
        /// set, later empty frames fall through to gesture handling. It is cleared again once one
        /// or two hands are labelled.
        /// </summary>
        bool AllClearFlag;

        /// <summary>
        /// Reset when a circle starts and counted up on each later update. Only one counter is
        /// kept, so a new circle's start resets it for any earlier circle.
        /// </summary>
        int GestureCircleId = -1;
        int GestureCircleEventCount;
        int GestureSwipeId = -1;
        int GestureSwipeEventCount;

        /// <summary>
        /// Both lists grow without limit and are passed to refreshPoints as the same list objects
        /// on every call.
        /// </summary>
        List<LMPoint> drawingPoints = new List<LMPoint>();
        List<LMPoint> drawingGestures = new List<LMPoint>();

        /// <summary>
        /// Values are frame timestamps in microseconds. previousTime starts at 0, so the first
        /// frame always passes the throttle.
        /// </summary>
        long currentTime, previousTime, timeChange;


        /// <summary>
        /// All four delegates are stored and invoked later from OnFrame and SafeWriteLine; the
        /// constructor does not check them.
        /// </summary>
        public SampleListener(PrintStatus del, HandRight hr, HandLeft hl, DrawingPointArrayRefresh rps, int sketchAreaTopLeftX, int sketchAreaTopLeftY, int sketchAreaWidth, int sketchAreaHeight) 
        {
            this.del = del;
            this.handright = hr;
            this.handleft = hl;
            this.refreshPoints = rps;
            this.sketchAreaTopLeftX = sketchAreaTopLeftX;
            this.sketchAreaTopLeftY = sketchAreaTopLeftY;
            this.sketchAreaWidth = sketchAreaWidth;
            this.sketchAreaHeight = sketchAreaHeight;
        }

        /// <summary>
        /// Appends a newline and passes the text to the status delegate. This is the only path by
        /// which status text leaves the listener.
        /// </summary>
        public void SafeWriteLine(string line)
        {          
            del(line + Environment.NewLine);
        }
        
        
        public override void OnInit(Controller controller)
        {
            SafeWriteLine("Initialized");
        }

        /// <summary>
        /// Only these four gesture types are enabled, so frame.Gestures() yields only circles, key
        /// taps, screen taps and swipes.
        /// </summary>
        public override void OnConnect(Controller controller)
        {
            SafeWriteLine("Connected");
            controller.EnableGesture(Gesture.GestureType.TYPECIRCLE);
            controller.EnableGesture(Gesture.GestureType.TYPEKEYTAP);
            controller.EnableGesture(Gesture.GestureType.TYPESCREENTAP);
            controller.EnableGesture(Gesture.GestureType.TYPESWIPE);
        }

        public override void OnDisconnect(Controller controller)
        {
            SafeWriteLine("Disconnected");
        }

        public override void OnExit(Controller controller)
        {
            SafeWriteLine("Exited");
        }


        /// <summary>
        /// The comparisons are strict, so the border counts as outside. For example, with
        /// topLeftX=100 and width=400, only x from 101 to 499 is inside.
        /// </summary>
        public bool InSketchingArea(int x, int y)
        {
            if(x > sketchAreaTopLeftX && x < sketchAreaTopLeftX + sketchAreaWidth
                && y > sketchAreaTopLeftY && y < sketchAreaTopLeftY + sketchAreaHeight)
            {
                return true;
            }
            return false;
        }

        public override void OnFrame(Controller controller)
        {
            // Declared outside the try, so the finally block can dispose it on every path.
            Frame frame = null;
            try
            {
                // Returning here leaves frame null, so the finally block has nothing to dispose.
                if (!controller.IsConnected) return;

                // Get the most recent frame
                frame = controller.Frame();

                currentTime = frame.Timestamp;
                // Example: previous 1,000,000 and current 1,004,000 give a change of 4000, so the
                // frame is skipped and previousTime is not moved. A frame at 1,006,000 then
                // passes.
                timeChange = currentTime - previousTime;

                float normalizedX = 0, normalizedY = 0;
                int x = 0, y = 0;
                
                // At most one frame is processed every 5 ms.
                if (timeChange > 5000)
                {
                    // Updated only for frames that pass the throttle, so the 5 ms gap is measured
                    // from the last handled frame.
                    previousTime = currentTime;
                    // Only the first empty frame after hands were seen returns early. Later empty
                    // frames skip the hand blocks but still reach gesture handling.
                    if (frame.Hands.Count == 0)
                    {
                        if (!AllClearFlag)
                        {                      
                            if (DEBUG)
                            {
                                handright(false, 0, null);
                                handleft(false, 0, null);
                                SafeWriteLine("All clear");
                            }
                            AllClearFlag = true;
                            return;
                        }
                    }

                    if (!frame.Hands.IsEmpty)
                    {
                        Hand hd = frame.Hands.Frontmost;
                        if (hd.IsValid)
                        {
                            FingerList fgs = hd.Fingers;
                            if (!fgs.IsEmpty)
                            {
                                Finger fg = fgs.Frontmost;
                                if (fg.IsValid)
                                {
                                    // Picks the located screen that the finger's pointing line
                                    // hits. The result is checked for null and validity before
                                    // use.
                                    Leap.Screen screen = controller.LocatedScreens.ClosestScreenHit(fg);
                                    if (screen != null && screen.IsValid)
                                    {
                                        int speed = (int)fg.TipVelocity.Magnitude;
                                        // Tip speed is truncated to an integer, so a finger moving
                                        // slower than 3 units per second leaves the pointer and
                                        // the sketch unchanged.
                                        if (speed > 2)
                                        {
                                            // With normalize true, the hit point comes back as
                                            // fractions of the screen's width and height. A NaN
                                            // result is rejected below.
                                            normalizedX = screen.Intersect(fg, true).x;
                                            normalizedY = screen.Intersect(fg, true).y;
                                            if (!float.IsNaN(normalizedX) && !float.IsNaN(normalizedY))
                                            {
                                                // Normalized y grows upward while pixel rows grow
                                                // downward, so y is flipped. For a 1920x1080 screen
                                                // with normalized (0.5, 0.25), this gives x=960 and
                                                // y=1080-270=810.
                                                x = (int)(normalizedX * screen.WidthPixels);
                                                y = (int)(screen.HeightPixels - normalizedY * screen.HeightPixels);
                                                MouseCursor.MoveCursor(x, y);
                                                // The cursor moves even outside the sketch
                                                // rectangle. Only points inside it are stored, as
                                                // offsets from the rectangle's top-left.
                                                if (InSketchingArea(x, y))
                                                {
                                                    // Points are tagged 1 only while exactly one gesture
                                                    // mark exists. Before any mark, or once a second
                                                    // mark is added, they are tagged -1.
                                                    if (drawingGestures.Count == 1)
                                                    {
                                                        drawingPoints.Add(new LMPoint(x - sketchAreaTopLeftX, y - sketchAreaTopLeftY, frame.Timestamp, 1));
                                                    }
                                                    else
                                                    {
                                                        drawingPoints.Add(new LMPoint(x - sketchAreaTopLeftX, y - sketchAreaTopLeftY, frame.Timestamp, -1));
                                                    }

                                                    refreshPoints(drawingPoints, drawingGestures);
                                                }

                                                if (gestureThumbAndIndex)
                                                {
                                                    if (fgs.Count == 2)
                                                    {
                                                        float angleThreshold = 0.9f;
                                                        if (fg.Id == fgs[0].Id)
                                                        {
                                                            Finger fg2 = fgs[1];
                                                            float angle = fg.Direction.AngleTo(fg2.Direction);
                                                            if (angle > angleThreshold) { }
                                                        }
                                                        else
                                                        {
                                                            Finger fg1 = fgs[0];
                                                            float angle = fg.Direction.AngleTo(fg1.Direction);
                                                            if (angle > angleThreshold) { }
                                                        }
                                                    }
                                                }
                                                else if (gestureFocusAndSketch)
                                                {
                                                    // Focus needs more than 10 stored points, a 50 pixel
                                                    // radius, and a look-back of up to 1000 points.
                                                    int distanceThreshold = 50;
                                                    int currX = x - sketchAreaTopLeftX;
                                                    int currY = y - sketchAreaTopLeftY;
                                                    bool flagFocus = true;
                                                    int history = 1000;
                                                    if (drawingPoints.Count > 10)
                                                    {
                                                        bool nearLastGesture = false;
                                                        if (drawingGestures.Count > 0)
                                                        {
                                                            LMPoint lastGesture = drawingGestures[drawingGestures.Count - 1];
                                                            // 10*50000 is 500,000 µs, or 0.5 s. A new focus mark
                                                            // is suppressed within 0.5 s of the last mark or
                                                            // within 50 px of it.
                                                            if (frame.Timestamp - lastGesture.timeInMicroSeconds < 10 * 50000)
                                                            {
                                                                nearLastGesture = true;
                                                            }
                                                            // Squared distances avoid a square root. For
                                                            // example, dx=30 and dy=40 give 2500, which is not
                                                            // below 2500, so exactly 50 px counts as not near.
                                                            if (Math.Pow(lastGesture.x - currX, 2) + Math.Pow(lastGesture.y - currY, 2) < Math.Pow(distanceThreshold, 2)) { nearLastGesture = true; }
                                                        }
                                                        if (!nearLastGesture)
                                                        {
                                                            // timediff is 1,500,000 µs, or 1.5 s. The scan
                                                            // starts at the second-to-last point because the
                                                            // last point may be the one just added for this
                                                            // frame.
                                                            long pointTime = 0, timediff = 10 * 150000;
                                                            long scanStartTime = drawingPoints[drawingPoints.Count - 2].timeInMicroSeconds;
                                                            int count = 0;
                                                            // Walks back at most 1000 points and never reaches
                                                            // index 0. It stops at the first point more than 1.5
                                                            // s older than scanStartTime, and that point's distance is
                                                            // not checked.
                                                            for (int i = drawingPoints.Count - 2; i > 0 && i > drawingPoints.Count - history - 2; i--)
                                                            {
                                                                LMPoint p = drawingPoints[i];
                                                                pointTime = p.timeInMicroSeconds;
                                                                if (scanStartTime - pointTime > timediff) { break; }
                                                                if (Math.Pow(p.x - currX, 2) + Math.Pow(p.y - currY, 2) < Math.Pow(distanceThreshold, 2))
                                                                {
                                                                    count++;
                                                                }
                                                                else
                                                                {
                                                                    // A single point inside the window that lies beyond
                                                                    // the radius rules out focus for this frame. The
                                                                    // scan still continues until it stops.
                                                                    flagFocus = false;
                                                                }
                                                            }
                                                            // Three things must hold: every scanned point was
                                                            // near, more than 50 of them were counted, and the
                                                            // scan stopped on a point older than 1.5 s. If it
                                                            // ran out of points first, pointTime is still inside
                                                            // the window and no mark is added.
                                                            if (flagFocus && count > 50 && (scanStartTime - pointTime > timediff))
                                                            {
                                                                LMPoint point = new LMPoint(currX, currY, frame.Timestamp, 1);
                                                                drawingGestures.Add(point);
                                                                SafeWriteLine("FOCUS EVENT: " + point.ToString());
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Right & Left hand label
                    if (!frame.Hands.IsEmpty)
                    {
                        // The side is chosen from the palm sphere centre's x: zero or more is
                        // labelled right, negative is labelled left.
                        if (frame.Hands.Count == 1)
                        {
                            Hand hd = frame.Hands[0];
                            if (hd.SphereCenter.x >= 0)
                            {
                                Vector tipPosition = null;
                                if (hd.Fingers.Count > 0)
                                {
                                    tipPosition = hd.Fingers.Frontmost.TipPosition;
                                }
                                if (DEBUG)
                                {
                                    handright(true, hd.Fingers.Count, tipPosition);
                                    handleft(false, 0, null);
                                }
                                AllClearFlag = false;
                            }
                            else if (hd.SphereCenter.x < 0)
                            {
                                Vector tipPosition = null;
                                if (hd.Fingers.Count > 0)
                                {
                                    tipPosition = hd.Fingers.Frontmost.TipPosition;
                                }
                                if (DEBUG)
                                {
                                    handleft(true, hd.Fingers.Count, tipPosition);
                                    handright(false, 0, null);
                                }
                                AllClearFlag = false;
                            }

                        }
                        // With two hands, only Hands[0] is tested, and Hands[1] is given the
                        // opposite side.
                        if (frame.Hands.Count == 2)
                        {
                            if (frame.Hands[0].SphereCenter.x >= 0)     // right hand front
                            {
                                Vector tipPosition = null;
                                if (frame.Hands[0].Fingers.Count > 0)
                                {
                                    tipPosition = frame.Hands[0].Fingers.Frontmost.TipPosition;
                                }
                                if (DEBUG)
                                {
                                    handright(true, frame.Hands[0].Fingers.Count, tipPosition);
                                }

                                tipPosition = null;
                                if (frame.Hands[1].Fingers.Count > 0)
                                {
                                    tipPosition = frame.Hands[1].Fingers.Frontmost.TipPosition;
                                }
                                if (DEBUG)
                                {
                                    handleft(true, frame.Hands[1].Fingers.Count, tipPosition);
                                }
                            }
                            else
                            {
                                Vector tipPosition = null;
                                if (frame.Hands[0].Fingers.Count > 0)
                                {
                                    tipPosition = frame.Hands[0].Fingers.Frontmost.TipPosition;
                                }
                                if (DEBUG)
                                {
                                    handleft(true, frame.Hands[0].Fingers.Count, tipPosition);
                                }
                                tipPosition = null;
                                if (frame.Hands[1].Fingers.Count > 0)
                                {
                                    tipPosition = frame.Hands[1].Fingers.Frontmost.TipPosition;
                                }
                                if (DEBUG)
                                {
                                    handright(true, frame.Hands[1].Fingers.Count, tipPosition);
                                }
                            }

                            // Any frame with one or two hands clears the flag, so the next empty
                            // frame reports and returns again.
                            AllClearFlag = false;
                        }
                    }

                
                    // Gestures.....
                    GestureList gestures = frame.Gestures();
                    // Every gesture in the frame is handled, including repeated updates of the
                    // same circle across frames.
                    for (int i = 0; i < gestures.Count; i++)
                    {
                        Gesture gesture = gestures[i];

                        switch (gesture.Type)
                        {
                            case Gesture.GestureType.TYPECIRCLE:
                                CircleGesture circle = new CircleGesture(gesture);

                                // Calculate clock direction using the angle between circle normal and pointable
                                string clockwiseness;
                                // When circling clockwise, the finger points along the circle
                                // normal, within 90 degrees.
                                if (circle.Pointable.Direction.AngleTo(circle.Normal) <= Math.PI / 2)
                                {
                                    clockwiseness = "clockwise";
                                }
                                else
                                    clockwiseness = "counterclockwise";

                                float sweptAngle = 0;

                                // A new circle start resets the shared counter. The message below
                                // is written once, on the 15th update after that start.
                                if (circle.State == Gesture.GestureState.STATESTART)
                                {
                                    GestureCircleId = gesture.Id;
                                    GestureCircleEventCount = 0;
                                }
                                else
                                {
                                    // Calculate angle swept since last frame
                                    Frame previousFrame = controller.Frame(1);
                                    // Progress counts turns, so the difference times 360 gives
                                    // degrees; for example, 1.25 against 1.20 gives 18. Frame(1)
                                    // is the controller's immediately previous frame, not the last
                                    // frame this listener handled.
                                    CircleGesture previousCircle = new CircleGesture(previousFrame.Gesture(circle.Id));
                                    sweptAngle = (circle.Progress - previousCircle.Progress) * 360;
                                    previousFrame.Dispose();
                                    GestureCircleEventCount++;
                                }

                                if (GestureCircleEventCount == 15)
                                {
                                    SafeWriteLine("Circle id: " + circle.Id + ", " + circle.State + ", progress: " + circle.Progress + ", radius: " + circle.Radius + ", angle: " + sweptAngle + ", " + clockwiseness);
                                }

                                break;
                            case Gesture.GestureType.TYPESWIPE:
                                SwipeGesture swipe = new SwipeGesture(gesture);

                                if (swipe.State == Gesture.GestureState.STATESTART)
                                {
                                    GestureSwipeId = gesture.Id;
                                    GestureSwipeEventCount = 0;
                                }
                                break;
                            case Gesture.GestureType.TYPEKEYTAP:
                                break;
                            case Gesture.GestureType.TYPESCREENTAP:
                                ScreenTapGesture screentap = new ScreenTapGesture(gesture);
                                SafeWriteLine("Screen Tap id: " + screentap.Id + ", " + screentap.State + ", position: " + screentap.Position + ", direction: " + screentap.Direction);

                                // Uses the x and y computed earlier in this frame. They stay 0 if
                                // no pointing finger was mapped this frame, which gives the
                                // negated sketch origin. The mark is stored with type 2.
                                int tapX = x - sketchAreaTopLeftX;
                                int tapY = y - sketchAreaTopLeftY;

                                LMPoint tapPoint = new LMPoint(tapX, tapY, frame.Timestamp, 2);
                                drawingGestures.Add(tapPoint);

                                break;
                            default:
                                SafeWriteLine("Unknown gesture type.");
                                break;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception ends handling of this frame and is reported as text; later frames
                // are still delivered to OnFrame.
                SafeWriteLine(error.Message + Environment.NewLine);
            }
            finally
            {
                // The frame is released on every way out, an early return or an exception included.
                if (frame != null) frame.Dispose();
            }
        }
    }
}

/*
 * Declares the callback delegates that the listener uses to report status text, per-hand state and
 * point lists. Also declares LMPoint, a screen point with a microsecond timestamp and an integer
 * type tag.
 */
using System.Collections.Generic;
using Leap;

namespace LeapMotionTest
{
    public delegate void PrintStatus(string value);//声明一个委托类型，用来输出状态
    public delegate void HandRight(bool flag, int fingerCount, Vector posTip);
    public delegate void HandLeft(bool flag, int fingerCount, Vector posTip);
    public delegate void DrawingPointArrayRefresh(List<LMPoint> arrPoints, List<LMPoint> arrGestures);

    public class LMPoint
    {
        public int x, y;
        public long timeInMicroSeconds;
        public int type;

        /// <summary>
        /// The short form stores type 0. The listener tags sketch points with 1 or -1, and gesture
        /// marks with 1 for focus and 2 for a tap.
        /// </summary>
        public LMPoint(int x, int y, long time) : this(x, y, time, 0) { }
        public LMPoint(int x, int y, long time, int type)
        {
            this.x = x;
            this.y = y;
            this.timeInMicroSeconds = time;
            this.type = type;
        }
    }
}

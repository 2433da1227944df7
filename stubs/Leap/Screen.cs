// Stand-in for the Leap SDK's located screen: a rectangle in device space (millimetres), given by
// its bottom-left corner and its horizontal and vertical edges, and shown on the primary display.

namespace Leap
{
    public class Screen
    {
        internal static readonly Screen Invalid = new Screen(null, null, null);

        readonly Vector bottomLeft, horizontal, vertical;

        internal Screen(Vector bottomLeft, Vector horizontal, Vector vertical)
        {
            this.bottomLeft = bottomLeft;
            this.horizontal = horizontal;
            this.vertical = vertical;
        }

        public bool IsValid
        {
            get { return bottomLeft != null; }
        }

        public int WidthPixels
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width; }
        }

        public int HeightPixels
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height; }
        }

        /// <summary>
        /// Where the pointable's ray meets the screen's plane, clamped to the screen's edges:
        /// normalized, as fractions of the edges from the bottom-left corner; else in millimetres.
        /// NaN in x, y and z where the ray does not reach the plane.
        /// </summary>
        public Vector Intersect(Pointable pointable, bool normalize)
        {
            Vector hit = Hit(pointable);
            if (float.IsNaN(hit.x))
            {
                return hit;
            }
            float u = Clamp(hit.x), v = Clamp(hit.y);
            return normalize ? new Vector(u, v, 0) : bottomLeft.Plus(horizontal.Times(u)).Plus(vertical.Times(v));
        }

        /// <summary>
        /// The unclamped fractions of the edges where the ray tip + t * direction, t >= 0, meets
        /// the screen's plane.
        /// </summary>
        internal Vector Hit(Pointable pointable)
        {
            Vector normal = horizontal.Cross(vertical);
            float along = pointable.Direction.Dot(normal);
            float t = bottomLeft.Minus(pointable.TipPosition).Dot(normal) / along;
            if (along == 0 || !(t >= 0))
            {
                return new Vector(float.NaN, float.NaN, float.NaN);
            }
            Vector onPlane = pointable.TipPosition.Plus(pointable.Direction.Times(t)).Minus(bottomLeft);
            return new Vector(onPlane.Dot(horizontal) / horizontal.Dot(horizontal), onPlane.Dot(vertical) / vertical.Dot(vertical), 0);
        }

        static float Clamp(float value)
        {
            return value < 0 ? 0 : value > 1 ? 1 : value;
        }
    }

    /// <summary>
    /// The device's located screens: here the one screen of the frames file, if it has one.
    /// </summary>
    public class ScreenList
    {
        internal Screen located = Screen.Invalid;

        /// <summary>
        /// The screen that the pointable's ray meets inside its edges, else an invalid screen.
        /// </summary>
        public Screen ClosestScreenHit(Pointable pointable)
        {
            if (!located.IsValid)
            {
                return located;
            }
            Vector hit = located.Hit(pointable);
            return hit.x >= 0 && hit.x <= 1 && hit.y >= 0 && hit.y <= 1 ? located : Screen.Invalid;
        }
    }
}

// Stand-in for the Leap SDK's gestures: a gesture of a frame keeps the numbers of its line in the
// frames file, and the typed gestures built from it name them.

namespace Leap
{
    public class Gesture
    {
        public enum GestureType { TYPEINVALID, TYPESWIPE, TYPECIRCLE, TYPESCREENTAP, TYPEKEYTAP }

        public enum GestureState { STATEINVALID, STATESTART, STATEUPDATE, STATESTOP }

        readonly Frame frame;
        readonly float[] values;

        internal Gesture(Frame frame, int id, GestureType type, GestureState state, float[] values)
        {
            this.frame = frame;
            Id = id;
            Type = type;
            State = state;
            this.values = values;
        }

        public Gesture(Gesture gesture)
            : this(gesture.frame, gesture.Id, gesture.Type, gesture.State, gesture.values)
        {
        }

        public int Id { get; private set; }
        public GestureType Type { get; private set; }
        public GestureState State { get; private set; }

        public bool IsValid
        {
            get { return Type != GestureType.TYPEINVALID; }
        }

        /// <summary>
        /// The index-th number after the state in the gesture's line, 0 where the line has none.
        /// </summary>
        protected float Value(int index)
        {
            return index < values.Length ? values[index] : 0;
        }

        protected Vector VectorAt(int index)
        {
            return new Vector(Value(index), Value(index + 1), Value(index + 2));
        }

        protected Pointable PointableAt(int index)
        {
            return frame.Pointable((int)Value(index));
        }
    }

    /// <summary>
    /// Line: progress (turns), radius (mm), normal x y z, pointable id.
    /// </summary>
    public class CircleGesture : Gesture
    {
        public CircleGesture(Gesture gesture) : base(gesture) { }

        public float Progress { get { return Value(0); } }
        public float Radius { get { return Value(1); } }
        public Vector Normal { get { return VectorAt(2); } }
        public Pointable Pointable { get { return PointableAt(5); } }
    }

    /// <summary>
    /// Line: position x y z, direction x y z.
    /// </summary>
    public class ScreenTapGesture : Gesture
    {
        public ScreenTapGesture(Gesture gesture) : base(gesture) { }

        public Vector Position { get { return VectorAt(0); } }
        public Vector Direction { get { return VectorAt(3); } }
    }

    public class SwipeGesture : Gesture
    {
        public SwipeGesture(Gesture gesture) : base(gesture) { }
    }
}

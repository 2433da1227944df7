// Stand-in for the Leap SDK's tracking data: a frame of the frames file with its hands, their
// fingers and its gestures, and the lists that hold them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Leap
{
    public class Frame : IDisposable
    {
        internal readonly List<Hand> hands = new List<Hand>();
        internal readonly List<Gesture> gestures = new List<Gesture>();
        readonly ICollection<Gesture.GestureType> enabledGestures;

        /// <summary>
        /// An invalid, empty frame.
        /// </summary>
        internal Frame() : this(0, new Gesture.GestureType[0])
        {
        }

        internal Frame(long timestamp, ICollection<Gesture.GestureType> enabledGestures)
        {
            Timestamp = timestamp;
            this.enabledGestures = enabledGestures;
        }

        /// <summary>
        /// Microseconds.
        /// </summary>
        public long Timestamp { get; private set; }

        public HandList Hands
        {
            get { return new HandList(hands); }
        }

        /// <summary>
        /// The frame's gestures of the types that the controller has enabled.
        /// </summary>
        public GestureList Gestures()
        {
            return new GestureList(gestures.Where(g => enabledGestures.Contains(g.Type)).ToList());
        }

        /// <summary>
        /// The frame's gesture with this id, else an invalid gesture.
        /// </summary>
        public Gesture Gesture(int id)
        {
            return gestures.FirstOrDefault(g => g.Id == id) ?? new Gesture(this, id, Leap.Gesture.GestureType.TYPEINVALID, Leap.Gesture.GestureState.STATEINVALID, new float[0]);
        }

        internal Pointable Pointable(int id)
        {
            return hands.SelectMany(h => h.fingers).FirstOrDefault(f => f.Id == id) ?? new Finger();
        }

        /// <summary>
        /// A replayed frame holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Hand
    {
        internal readonly List<Finger> fingers = new List<Finger>();

        internal Hand(Vector sphereCenter)
        {
            SphereCenter = sphereCenter;
        }

        public bool IsValid
        {
            get { return SphereCenter != null; }
        }

        public Vector SphereCenter { get; private set; }

        public FingerList Fingers
        {
            get { return new FingerList(fingers); }
        }
    }

    public class Pointable
    {
        /// <summary>
        /// An invalid pointable, with zero vectors.
        /// </summary>
        internal Pointable() : this(-1, new Vector(0, 0, 0), new Vector(0, 0, 0), new Vector(0, 0, 0))
        {
            IsValid = false;
        }

        internal Pointable(int id, Vector tipPosition, Vector direction, Vector tipVelocity)
        {
            IsValid = true;
            Id = id;
            TipPosition = tipPosition;
            Direction = direction;
            TipVelocity = tipVelocity;
        }

        public int Id { get; private set; }
        public bool IsValid { get; private set; }
        public Vector TipPosition { get; private set; }

        /// <summary>
        /// Millimetres per second.
        /// </summary>
        public Vector TipVelocity { get; private set; }
        public Vector Direction { get; private set; }
    }

    public class Finger : Pointable
    {
        internal Finger()
        {
        }

        internal Finger(int id, Vector tipPosition, Vector direction, Vector tipVelocity)
            : base(id, tipPosition, direction, tipVelocity)
        {
        }
    }

    public class ItemList<T>
    {
        protected readonly List<T> items;

        internal ItemList(List<T> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }
    }

    public class HandList : ItemList<Hand>
    {
        internal HandList(List<Hand> hands) : base(hands) { }

        /// <summary>
        /// The hand nearest the screen: the smallest z of the sphere centre, as -z points at it.
        /// </summary>
        public Hand Frontmost
        {
            get { return items.OrderBy(h => h.SphereCenter.z).DefaultIfEmpty(new Hand(null)).First(); }
        }
    }

    public class FingerList : ItemList<Finger>
    {
        internal FingerList(List<Finger> fingers) : base(fingers) { }

        /// <summary>
        /// The finger whose tip is nearest the screen, with the smallest z.
        /// </summary>
        public Finger Frontmost
        {
            get { return items.OrderBy(f => f.TipPosition.z).DefaultIfEmpty(new Finger()).First(); }
        }
    }

    public class GestureList : ItemList<Gesture>
    {
        internal GestureList(List<Gesture> gestures) : base(gestures) { }
    }
}

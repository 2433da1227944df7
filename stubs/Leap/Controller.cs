// Stand-in for the Leap SDK's Controller and Listener, and for the tracker device behind them:
// instead of a sensor, the controller replays the frames file named by the environment variable
// LEAP_FRAMES, in real time, on a thread of its own. Without that file there is no device.
//
// The frames file: one record a line, '#' starts a comment, numbers with a '.' whatever the
// locale. A hand, finger or gesture line belongs to the last frame line before it, a finger to the
// last hand.
//   screen <blX> <blY> <blZ> <hX> <hY> <hZ> <vX> <vY> <vZ>   bottom-left corner, horizontal and vertical edges, mm
//   frame <timestamp in µs>
//   hand <id> <sphereX> <sphereY> <sphereZ>
//   finger <id> <tipX> <tipY> <tipZ> <dirX> <dirY> <dirZ> <velX> <velY> <velZ>
//   gesture <id> circle <start|update|stop> <progress> <radius> <normalX> <normalY> <normalZ> <pointableId>
//   gesture <id> screentap <state> <posX> <posY> <posZ> <dirX> <dirY> <dirZ>
//   gesture <id> swipe|keytap <state>
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Leap
{
    public class Listener
    {
        public virtual void OnInit(Controller controller) { }
        public virtual void OnConnect(Controller controller) { }
        public virtual void OnDisconnect(Controller controller) { }
        public virtual void OnExit(Controller controller) { }
        public virtual void OnFrame(Controller controller) { }
    }

    public class Controller : IDisposable
    {
        readonly List<Frame> frames = new List<Frame>();
        readonly List<Listener> listeners = new List<Listener>();
        readonly HashSet<Gesture.GestureType> enabledGestures = new HashSet<Gesture.GestureType>();
        readonly ManualResetEvent stopping = new ManualResetEvent(false);
        readonly bool hasDevice;
        Thread thread;
        Frame current = new Frame(), previous = new Frame();

        public Controller()
        {
            LocatedScreens = new ScreenList();
            string path = Environment.GetEnvironmentVariable("LEAP_FRAMES");
            hasDevice = File.Exists(path);
            if (hasDevice)
            {
                Read(path);
            }
        }

        public bool IsConnected { get; private set; }
        public ScreenList LocatedScreens { get; private set; }

        public Frame Frame()
        {
            return Frame(0);
        }

        /// <summary>
        /// history 0 is the current frame, 1 the one before it; an invalid frame where there is none.
        /// </summary>
        public Frame Frame(int history)
        {
            return history == 0 ? current : history == 1 ? previous : new Frame();
        }

        public void EnableGesture(Gesture.GestureType type)
        {
            enabledGestures.Add(type);
        }

        /// <summary>
        /// Calls OnInit at once; the first listener also starts the replay.
        /// </summary>
        public bool AddListener(Listener listener)
        {
            lock (listeners)
            {
                listeners.Add(listener);
            }
            listener.OnInit(this);
            if (hasDevice && thread == null)
            {
                thread = new Thread(Replay) { IsBackground = true };
                thread.Start();
            }
            return true;
        }

        public bool RemoveListener(Listener listener)
        {
            bool removed;
            lock (listeners)
            {
                removed = listeners.Remove(listener);
            }
            if (removed)
            {
                listener.OnExit(this);
            }
            return removed;
        }

        public void Dispose()
        {
            stopping.Set();
            if (thread != null)
            {
                thread.Join();
            }
        }

        void Replay()
        {
            IsConnected = true;
            Each(listener => listener.OnConnect(this));
            Stopwatch clock = Stopwatch.StartNew();
            foreach (Frame frame in frames)
            {
                long wait = (frame.Timestamp - frames[0].Timestamp) / 1000 - clock.ElapsedMilliseconds;
                if (stopping.WaitOne((int)Math.Max(0, wait)))
                {
                    break;
                }
                previous = current;
                current = frame;
                Each(listener => listener.OnFrame(this));
            }
            IsConnected = false;
            Each(listener => listener.OnDisconnect(this));
        }

        void Each(Action<Listener> call)
        {
            Listener[] all;
            lock (listeners)
            {
                all = listeners.ToArray();
            }
            foreach (Listener listener in all)
            {
                call(listener);
            }
        }

        void Read(string path)
        {
            Frame frame = null;
            Hand hand = null;
            int number = 0;
            foreach (string line in File.ReadLines(path))
            {
                number++;
                string[] fields = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0)
                {
                    continue;
                }
                switch (fields[0])
                {
                    case "screen":
                        LocatedScreens.located = new Screen(At(fields, 1), At(fields, 4), At(fields, 7));
                        break;
                    case "frame":
                        frame = new Frame(long.Parse(fields[1], CultureInfo.InvariantCulture), enabledGestures);
                        frames.Add(frame);
                        break;
                    case "hand":
                        hand = new Hand(At(fields, 2));
                        frame.hands.Add(hand);
                        break;
                    case "finger":
                        hand.fingers.Add(new Finger(int.Parse(fields[1]), At(fields, 2), At(fields, 5), At(fields, 8)));
                        break;
                    case "gesture":
                        Gesture.GestureType type = (Gesture.GestureType)Enum.Parse(typeof(Gesture.GestureType), "TYPE" + fields[2].ToUpperInvariant());
                        Gesture.GestureState state = (Gesture.GestureState)Enum.Parse(typeof(Gesture.GestureState), "STATE" + fields[3].ToUpperInvariant());
                        float[] values = fields.Skip(4).Select(Number).ToArray();
                        frame.gestures.Add(new Gesture(frame, int.Parse(fields[1]), type, state, values));
                        break;
                    default:
                        throw new FormatException(path + ":" + number + ": unknown record " + fields[0]);
                }
            }
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        static Vector At(string[] fields, int index)
        {
            return new Vector(Number(fields[index]), Number(fields[index + 1]), Number(fields[index + 2]));
        }
    }
}

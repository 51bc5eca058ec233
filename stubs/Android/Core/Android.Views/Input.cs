// Stand-in for the Android platform: input events (touch and key) as plain values.
using System;

namespace Android.Views
{
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255 }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

    public enum Keycode { Unknown = 0, Back = 4, Del = 67, Enter = 66, Tab = 61, Search = 84, Menu = 82, DpadCenter = 23 }

    public abstract class InputEvent : Java.Lang.Object
    {
        public long EventTime { get; protected set; } = Environment.TickCount64;
    }

    public sealed class MotionEvent : InputEvent
    {
        MotionEvent(MotionEventActions action, float x, float y) { Action = action; X = x; Y = y; RawX = x; RawY = y; }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            var e = new MotionEvent(action, x, y);
            e.DownTime = downTime;
            e.EventTime = eventTime;
            return e;
        }

        public static MotionEvent Obtain(MotionEventActions action, float x, float y) => new MotionEvent(action, x, y);

        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public long DownTime { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }
        /// <summary>
        /// The pointer count is fixed at one here, unlike Android, which counts each pointer down;
        /// GetX and GetY ignore the index.
        /// </summary>
        public int PointerCount => 1;
        public float GetX() => X;
        public float GetY() => Y;
        public float GetX(int pointerIndex) => X;
        public float GetY(int pointerIndex) => Y;
        public void SetLocation(float x, float y) { X = x; Y = y; }
        /// <summary>
        /// This does nothing here, while Android returns the event to its pool.
        /// </summary>
        public void Recycle() { }
    }

    public class KeyEvent : InputEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }
}

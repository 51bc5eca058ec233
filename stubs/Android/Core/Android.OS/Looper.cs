// Stand-in for the Android platform: Looper and Handler, one message queue per looper thread, with a
// SynchronizationContext on the UI thread so that await continuations come back to it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        sealed class Item
        {
            public long Due;
            public long Seq;
            public Action Action;
            public object Key;
        }

        static Looper main;
        [ThreadStatic] static Looper current;
        static long sequence;

        readonly List<Item> queue = new List<Item>();
        readonly object gate = new object();
        bool quit;

        Looper() { }

        /// <summary>Raised when a queued action throws; without a handler the exception ends the loop as an app crash would.</summary>
        public static event Action<Exception> UnhandledException;

        /// <summary>The UI thread's looper. Its thread is the first one that pumps it (or calls PrepareMainLooper).</summary>
        public static Looper MainLooper
        {
            get
            {
                if (main == null) Interlocked.CompareExchange(ref main, new Looper(), null);
                return main;
            }
        }

        public Thread Thread { get; private set; }
        public bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        public static void Prepare()
        {
            // A second call on the same thread is a no-op here; Android throws a RuntimeException
            // when a thread prepares a looper twice.
            if (current == null) current = new Looper { Thread = System.Threading.Thread.CurrentThread };
        }

        public static void PrepareMainLooper() => MainLooper.Bind();

        public static Looper MyLooper() => current ?? (main != null && main.IsCurrentThread ? main : null);

        /// <summary>Runs the current thread's queue until Quit.</summary>
        public static void Loop() => (MyLooper() ?? throw new Java.Lang.RuntimeException("No Looper; Looper.prepare() wasn't called on this thread.")).Run(Timeout.InfiniteTimeSpan, false);

        void Bind()
        {
            lock (gate)
            {
                if (Thread == null) Thread = System.Threading.Thread.CurrentThread;
                else if (Thread != System.Threading.Thread.CurrentThread) throw new InvalidOperationException("The looper belongs to another thread.");
            }
            if (this == main && !(SynchronizationContext.Current is LooperSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
        }

        static long Now => System.Environment.TickCount64;

        internal void Post(Action action, long delayMillis, object key = null)
        {
            if (action == null) return;
            lock (gate)
            {
                var item = new Item { Due = Now + Math.Max(0, delayMillis), Seq = Interlocked.Increment(ref sequence), Action = action, Key = key ?? action };
                int i = queue.Count;
                while (i > 0 && (queue[i - 1].Due > item.Due)) i--;
                queue.Insert(i, item);
                Monitor.PulseAll(gate);
            }
        }

        internal bool Remove(object key)
        {
            lock (gate) return queue.RemoveAll(i => Equals(i.Key, key)) > 0;
        }

        internal void RemoveAll(Func<object, bool> match)
        {
            lock (gate) queue.RemoveAll(i => match(i.Key));
        }

        /// <summary>When the last queued action ran (Environment.TickCount64 milliseconds).</summary>
        public long LastRun { get; private set; }

        /// <summary>Pumps until no action has run for <paramref name="quiet"/> and none is due (background work posting back
        /// counts as activity), or until <paramref name="max"/> has passed.</summary>
        public void RunUntilQuiet(TimeSpan quiet, TimeSpan max)
        {
            var end = Now + (long)max.TotalMilliseconds;
            LastRun = Now;
            while (Now < end)
            {
                Run(TimeSpan.FromMilliseconds(Math.Min(20, Math.Max(1, end - Now))), false);
                var due = NextDueIn;
                if (Now - LastRun >= quiet.TotalMilliseconds && (due == null || due > quiet.TotalMilliseconds)) return;
            }
        }

        /// <summary>Number of queued actions, due or delayed.</summary>
        public int PendingCount { get { lock (gate) return queue.Count; } }

        /// <summary>Milliseconds until the next delayed action is due (0 when one is due now), or null when the queue is empty.</summary>
        public long? NextDueIn
        {
            get { lock (gate) return queue.Count == 0 ? (long?)null : Math.Max(0, queue[0].Due - Now); }
        }

        bool RunOne()
        {
            Item item;
            lock (gate)
            {
                if (queue.Count == 0 || queue[0].Due > Now) return false;
                item = queue[0];
                queue.RemoveAt(0);
            }
            LastRun = Now;
            try { item.Action(); }
            catch (Exception e) when (UnhandledException != null) { UnhandledException(e); }
            return true;
        }

        /// <summary>Runs on the calling thread (which becomes the looper's thread) every action that is due, including those
        /// the actions queue, until none is due. Returns the number of actions run.</summary>
        public int RunUntilIdle()
        {
            Bind();
            int n = 0;
            while (RunOne()) n++;
            return n;
        }

        /// <summary>Pumps the queue on the calling thread for the given time (waiting for delayed actions and posts from other threads).
        /// With untilIdle, returns early once nothing is queued or due before the time is up.</summary>
        public void Run(TimeSpan duration, bool untilIdle)
        {
            Bind();
            var end = duration == Timeout.InfiniteTimeSpan ? long.MaxValue : Now + (long)duration.TotalMilliseconds;
            while (true)
            {
                while (RunOne()) { }
                lock (gate)
                {
                    // Unlike Android, quitting clears the flag and keeps queued actions, so the
                    // same looper can be run again and still accepts posts.
                    if (quit) { quit = false; return; }
                    var now = Now;
                    if (now >= end) return;
                    var wait = end - now;
                    if (queue.Count > 0) wait = Math.Min(wait, Math.Max(0, queue[0].Due - now));
                    else if (untilIdle) return;
                    if (wait > 0) Monitor.Wait(gate, (int)Math.Min(wait, int.MaxValue));
                }
            }
        }

        public void Quit()
        {
            lock (gate) { quit = true; Monitor.PulseAll(gate); }
        }

        /// <summary>
        /// Same as Quit here; Android's quitSafely still runs actions already due before stopping,
        /// while quit drops them.
        /// </summary>
        public void QuitSafely() => Quit();
    }

    public sealed class LooperSynchronizationContext : SynchronizationContext
    {
        readonly Looper looper;
        public LooperSynchronizationContext(Looper looper) { this.looper = looper; }

        public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state), 0);

        public override void Send(SendOrPostCallback d, object state)
        {
            if (looper.IsCurrentThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                looper.Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, 0);
                done.Wait();
                if (error != null) throw error;
            }
        }

        public override SynchronizationContext CreateCopy() => this;
    }

    public class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public int Arg1 { get; set; }
        public int Arg2 { get; set; }
        public Java.Lang.Object Obj { get; set; }
        public Handler Target { get; set; }
        public static Message Obtain() => new Message();
        public static Message Obtain(Handler h, int what) => new Message { Target = h, What = what };
        public void SendToTarget() => Target?.SendMessage(this);
    }

    public class Handler : Java.Lang.Object
    {
        readonly ICallback callback;

        /// <summary>
        /// Without a looper on the calling thread this falls back to the main looper; Android
        /// throws instead of choosing one.
        /// </summary>
        public Handler() : this(Looper.MyLooper() ?? Looper.MainLooper, null) { }
        public Handler(Looper looper) : this(looper, null) { }
        /// <summary>
        /// A null looper becomes the main looper here; Android fails on a null looper.
        /// </summary>
        public Handler(Looper looper, ICallback callback) { Looper = looper ?? Looper.MainLooper; this.callback = callback; }
        public Handler(ICallback callback) : this(Looper.MyLooper() ?? Looper.MainLooper, callback) { }

        public Looper Looper { get; }

        /// <summary>
        /// Always true here, even after Quit; Android returns false when the looper is quitting.
        /// </summary>
        public bool Post(Action action) { Looper.Post(action, 0, Key(action)); return true; }
        public bool Post(Java.Lang.IRunnable r) { Looper.Post(r.Run, 0, Key(r)); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Looper.Post(action, delayMillis, Key(action)); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { Looper.Post(r.Run, delayMillis, Key(r)); return true; }
        public void RemoveCallbacks(Action action) => Looper.Remove(Key(action));
        public void RemoveCallbacks(Java.Lang.IRunnable r) => Looper.Remove(Key(r));
        /// <summary>
        /// The token is ignored: every callback and message of this handler is removed, whereas
        /// Android removes only those whose obj is the token unless the token is null.
        /// </summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => Looper.RemoveAll(k => k is HandlerKey h && h.Handler == this);

        public bool SendMessage(Message msg) => SendMessageDelayed(msg, 0);
        public bool SendEmptyMessage(int what) => SendMessage(new Message { What = what });
        public bool SendEmptyMessageDelayed(int what, long delayMillis) => SendMessageDelayed(new Message { What = what }, delayMillis);

        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            Looper.Post(() => DispatchMessage(msg), delayMillis, new HandlerKey(this, msg.What));
            return true;
        }

        public void RemoveMessages(int what) => Looper.RemoveAll(k => k is HandlerKey h && h.Handler == this && Equals(h.Value, what));

        public virtual void DispatchMessage(Message msg)
        {
            if (callback != null && callback.HandleMessage(msg)) return;
            HandleMessage(msg);
        }

        public virtual void HandleMessage(Message msg) { }

        object Key(object value) => new HandlerKey(this, value);

        sealed class HandlerKey
        {
            public HandlerKey(Handler handler, object value) { Handler = handler; Value = value; }
            public Handler Handler { get; }
            public object Value { get; }
            public override bool Equals(object obj) => obj is HandlerKey k && k.Handler == Handler && Equals(k.Value, Value);
            public override int GetHashCode() => Handler.GetHashCode() ^ (Value?.GetHashCode() ?? 0);
        }

        public interface ICallback
        {
            bool HandleMessage(Message msg);
        }
    }

    public interface IBinder { }

    internal sealed class Binder : Java.Lang.Object, IBinder { }

    public class HandlerThread : Java.Lang.Thread
    {
        Looper looper;
        readonly ManualResetEventSlim ready = new ManualResetEventSlim();

        public HandlerThread(string name) : base(name) { }

        public Looper Looper
        {
            get { if (IsAlive) ready.Wait(); return looper; }
        }

        public override void Run()
        {
            Looper.Prepare();
            looper = Looper.MyLooper();
            ready.Set();
            Looper.Loop();
        }

        public bool Quit() { looper?.Quit(); return looper != null; }
    }
}

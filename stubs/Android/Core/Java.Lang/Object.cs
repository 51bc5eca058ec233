// Stand-in for the Android platform: Java.Lang.Object and the core java.lang types, as plain C#.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; protected set; }
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This only sets IsDisposed and leaves Handle as it was, with no JNI reference released as
        /// in Xamarin.
        /// </summary>
        protected virtual void Dispose(bool disposing) { IsDisposed = true; }

        Java.Interop.JniPeerMembers peerMembers;
        public virtual Java.Interop.JniPeerMembers JniPeerMembers => peerMembers ?? (peerMembers = new Java.Interop.JniPeerMembers(GetType().FullName.Replace('.', '/'), GetType()));

        protected virtual void JavaFinalize() { }
        protected virtual Object Clone() { return (Object)MemberwiseClone(); }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(bool value) => new Boolean(value);
    }

    public interface ICharSequence : System.Collections.Generic.IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String() : this(string.Empty) { }
        public String(string value) { this.value = value ?? string.Empty; }
        public char CharAt(int index) => value[index];
        public int Length() => value.Length;
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s ? s.value == value : obj is string t && t == value;
        public override int GetHashCode() => value.GetHashCode();
        public System.Collections.Generic.IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => value.GetEnumerator();
    }

    public sealed class Integer : Object
    {
        public Integer(int value) { Value = value; }
        public int Value { get; }
        public int IntValue() => Value;
        public override string ToString() => Value.ToString();
        public override bool Equals(object obj) => obj is Integer i && i.Value == Value;
        public override int GetHashCode() => Value;
    }

    public sealed class Boolean : Object
    {
        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public bool BooleanValue() => Value;
        public override string ToString() => Value ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b.Value == Value;
        /// <summary>
        /// This returns 1 or 0, whereas Java's Boolean.hashCode returns 1231 for true and 1237 for
        /// false.
        /// </summary>
        public override int GetHashCode() => Value ? 1 : 0;
    }

    public sealed class Void : Object { }

    /// <summary>A class as Xamarin hands it to Java (Class.FromType), e.g. for a ComponentName.</summary>
    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }
        public Type Type { get; }
        public string Name => Type.FullName;
        public static Class FromType(Type type) => new Class(type);
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// The handle and ownership are ignored and Handle below is always zero, unlike Xamarin,
        /// where such a Throwable wraps its Java peer.
        /// </summary>
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public virtual void Run() { action?.Invoke(); }
    }
}

namespace Java.Lang
{
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }

    public class InterruptedException : Exception
    {
        public InterruptedException() { }
        public InterruptedException(string message) : base(message) { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
    }
}

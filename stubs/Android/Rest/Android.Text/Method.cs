// Stand-in for the Android platform: Android.Text.Method, the transformation, movement and key-listener kinds a TextView holds.
using Android.Views;
using Java.Lang;

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
        ICharSequence GetTransformationFormatted(ICharSequence source, View view);
    }

    public interface IMovementMethod { }

    public interface IKeyListener
    {
        InputTypes InputType { get; }
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        static PasswordTransformationMethod instance;
        public PasswordTransformationMethod() { }
        public static PasswordTransformationMethod Instance => instance ?? (instance = new PasswordTransformationMethod());
        /// <summary>
        /// Every character is a bullet at once; Android may briefly show the last one typed.
        /// </summary>
        public ICharSequence GetTransformationFormatted(ICharSequence source, View view) => new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
    }
}

// Stand-in for the Android platform: Android.Text.Method transformation, movement and key-listener types as plain markers.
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

    public class ReplacementTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        protected virtual char[] Original => new char[0];
        protected virtual char[] Replacement => new char[0];

        public ICharSequence GetTransformationFormatted(ICharSequence source, View view)
        {
            var s = (source?.ToString() ?? "").ToCharArray();
            for (int i = 0; i < s.Length; i++)
            {
                int k = System.Array.IndexOf(Original, s[i]);
                if (k >= 0) s[i] = Replacement[k];
            }
            return new Java.Lang.String(new string(s));
        }
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        static PasswordTransformationMethod instance;
        public PasswordTransformationMethod() { }
        public static PasswordTransformationMethod Instance => instance ?? (instance = new PasswordTransformationMethod());
        public ICharSequence GetTransformationFormatted(ICharSequence source, View view) => new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
    }

    public class HideReturnsTransformationMethod : ReplacementTransformationMethod
    {
        static HideReturnsTransformationMethod instance;
        public static HideReturnsTransformationMethod Instance => instance ?? (instance = new HideReturnsTransformationMethod());
        protected override char[] Original => new[] { '\r' };
        protected override char[] Replacement => new[] { '\uFEFF' };
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
        static ScrollingMovementMethod instance;
        public ScrollingMovementMethod() { }
        public static IMovementMethod Instance => instance ?? (instance = new ScrollingMovementMethod());
    }

    public class LinkMovementMethod : ScrollingMovementMethod
    {
        static LinkMovementMethod instance;
        public static new IMovementMethod Instance => instance ?? (instance = new LinkMovementMethod());
    }

    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        public DigitsKeyListener() { }
        public DigitsKeyListener(bool sign, bool @decimal) { Sign = sign; Decimal = @decimal; }
        public bool Sign { get; }
        public bool Decimal { get; }
        public string Accepted { get; private set; } = "0123456789";
        public InputTypes InputType => InputTypes.ClassNumber | (Sign ? InputTypes.NumberFlagSigned : 0) | (Decimal ? InputTypes.NumberFlagDecimal : 0);
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener { Accepted = accepted };
        public static DigitsKeyListener GetInstance(bool sign, bool @decimal) => new DigitsKeyListener(sign, @decimal);
    }
}

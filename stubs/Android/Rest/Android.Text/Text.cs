// Stand-in for the Android platform: Android.Text watchers, event arguments, Html, TextUtils, input types, Layout and TextPaint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;
using Java.Lang;

namespace Android.Text
{
    public interface ITextWatcher : INoCopySpan
    {
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
        void AfterTextChanged(IEditable s);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class BeforeTextChangedEventArgs : EventArgs
    {
        public BeforeTextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text; Start = start; BeforeCount = before; AfterCount = after;
        }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, MaskClass = 15,
        TextVariationNormal = 0, TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPersonName = 96,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextVariationWebPassword = 224, MaskVariation = 4080,
        NumberVariationPassword = 16, NumberFlagSigned = 4096, NumberFlagDecimal = 8192,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
        TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288, MaskFlags = 16773120,
    }

    [Flags]
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63, SeparatorLineBreakParagraph = 1 }

    public static class Html
    {
        // The text of the HTML without its markup: tags dropped, <br> and block ends as line breaks, entities decoded.
        public static ISpanned FromHtml(string source) => new SpannedString(ToPlainText(source));
        /// <summary>
        /// The flags are ignored here; on Android they choose how block elements are separated, and
        /// legacy mode puts a blank line between paragraphs where this stub puts a single line
        /// break.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);

        static string ToPlainText(string html)
        {
            if (string.IsNullOrEmpty(html)) return "";
            var s = Regex.Replace(html, @"\s+", " ");
            s = Regex.Replace(s, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</\s*(p|div|h[1-6]|li)\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            s = WebUtility.HtmlDecode(s);
            return s.TrimEnd('\n');
        }

    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;

        // As android.text.TextUtils.split: a regular expression separator, [] for "", empty strings kept.
        public static string[] Split(string text, string expression) => text.Length == 0 ? new string[0] : Regex.Split(text, expression);

        public static string Join(string delimiter, IEnumerable<object> tokens) => string.Join(delimiter, tokens);
        public static bool Equals(string a, string b) => a == b;
        public static string HtmlEncode(string s) => WebUtility.HtmlEncode(s);

        /// <summary>
        /// Only START and END exist in this stub; Android's TruncateAt also has MIDDLE and MARQUEE.
        /// </summary>
        public sealed class TruncateAt : Java.Lang.Object
        {
            readonly string name;
            TruncateAt(string name) { this.name = name; }
            public static TruncateAt Start { get; } = new TruncateAt("START");
            public static TruncateAt End { get; } = new TruncateAt("END");
            public override string ToString() => name;
        }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public TextPaint(Paint p) : base(p) { }
        public float Density { get; set; } = 1f;
    }

    public enum LayoutAlignment { AlignNormal = 0, AlignOpposite = 1, AlignCenter = 2 }

    // The lines of a text laid out with a paint (lines broken at '\n' only).
    public class Layout : Java.Lang.Object
    {
        readonly string[] lines;

        /// <summary>
        /// align, spacingMult and spacingAdd are ignored and width never wraps a line, unlike
        /// Android, whose layouts wrap text to the width and scale line height by the spacing;
        /// Height here is only the line count times descent minus ascent.
        /// </summary>
        protected Layout(ICharSequence text, TextPaint paint, int width, LayoutAlignment align, float spacingMult, float spacingAdd)
        {
            Text = text; Paint = paint ?? new TextPaint(); Width = width;
            lines = (text?.ToString() ?? "").Split('\n');
        }

        public ICharSequence Text { get; }
        public TextPaint Paint { get; }
        public int Width { get; }
        public int LineCount => lines.Length;
        public int Height => (int)System.Math.Ceiling(LineCount * (Paint.Descent() - Paint.Ascent()));
        public float GetLineWidth(int line) => Paint.MeasureText(lines[line]);
        public int GetLineStart(int line) => lines.Take(line).Sum(l => l.Length + 1);
    }

    public class StaticLayout : Layout
    {
        public StaticLayout(ICharSequence source, TextPaint paint, int width, LayoutAlignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source, paint, width, align, spacingmult, spacingadd) { }
        public StaticLayout(string source, TextPaint paint, int width, LayoutAlignment align, float spacingmult, float spacingadd, bool includepad)
            : base(new Java.Lang.String(source), paint, width, align, spacingmult, spacingadd) { }
    }
}

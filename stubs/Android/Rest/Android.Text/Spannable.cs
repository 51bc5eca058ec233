// Stand-in for the Android platform: Android.Text character sequences with spans (SpannableString, SpannableStringBuilder as the editable text), as plain C#.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Java.Lang;

namespace Android.Text
{
    public enum SpanTypes
    {
        Composing = 256, ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18,
        MarkMark = 17, MarkPoint = 18, PointMark = 33, PointPoint = 34, Paragraph = 51, Priority = 16711680, User = -16777216,
    }

    public interface ISpanned : ICharSequence
    {
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
        SpanTypes GetSpanFlags(Java.Lang.Object tag);
        Java.Lang.Object[] GetSpans(int start, int end, System.Type type);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public interface IInputFilter
    {
        // Replacement for source[start..end) going into dest[dstart..dend), or null to accept it as is.
        ICharSequence Filter(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(ICharSequence text);
        IEditable Append(ICharSequence text, int start, int end);
        IEditable Append(char text);
        void Clear();
        void ClearSpans();
        IEditable Delete(int st, int en);
        IEditable Insert(int where, ICharSequence text);
        IEditable Replace(int st, int en, ICharSequence source);
        IEditable Replace(int st, int en, ICharSequence source, int start, int end);
        IInputFilter[] GetFilters();
        void SetFilters(IInputFilter[] filters);
    }

    public static class IEditableExtensions
    {
        public static IEditable Append(this IEditable self, string text) => self.Append(new Java.Lang.String(text ?? ""));
        public static IEditable Append(this IEditable self, string text, int start, int end) => self.Append(new Java.Lang.String(text ?? ""), start, end);
        public static IEditable Insert(this IEditable self, int where, string text) => self.Insert(where, new Java.Lang.String(text ?? ""));
        public static IEditable Replace(this IEditable self, int st, int en, string text) => self.Replace(st, en, new Java.Lang.String(text ?? ""));
    }

    public interface INoCopySpan { }

    sealed class Span
    {
        public Java.Lang.Object What;
        public int Start, End;
        public SpanTypes Flags;
    }

    // Text plus the spans set on it (the common part of SpannableString, SpannedString and SpannableStringBuilder).
    public abstract class SpannableStringInternal : Java.Lang.Object, ISpanned
    {
        internal StringBuilder text;
        internal readonly List<Span> spans = new List<Span>();

        protected SpannableStringInternal(ICharSequence source, int start, int end)
        {
            var s = source?.ToString() ?? "";
            text = new StringBuilder(s.Substring(start, end - start));
            // Spans are copied only from this stub's own classes, and INoCopySpan ones are copied
            // too; Android copies from any ISpanned and leaves out INoCopySpan spans.
            if (source is SpannableStringInternal other)
                foreach (var sp in other.spans)
                    if (sp.End > start && sp.Start < end)
                        spans.Add(new Span { What = sp.What, Start = System.Math.Max(0, sp.Start - start), End = System.Math.Min(end, sp.End) - start, Flags = sp.Flags });
        }

        public char CharAt(int index) => text[index];
        public int Length() => text.Length;
        public override string ToString() => text.ToString();
        public IEnumerator<char> GetEnumerator() => text.ToString().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public int GetSpanStart(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.What == tag)?.Start ?? -1;
        public int GetSpanEnd(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.What == tag)?.End ?? -1;
        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => spans.FirstOrDefault(s => s.What == tag)?.Flags ?? 0;

        /// <summary>
        /// Spans that only touch the range are included, so a span 0..3 matches a query 3..5;
        /// Android leaves such spans out unless the span or the range is empty.
        /// </summary>
        public Java.Lang.Object[] GetSpans(int start, int end, System.Type type) =>
            spans.Where(s => s.Start <= end && s.End >= start && (type == null || type.IsInstanceOfType(s.What))).Select(s => s.What).ToArray();

        public virtual void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
            spans.RemoveAll(s => s.What == what);
            spans.Add(new Span { What = what, Start = start, End = end, Flags = flags });
        }

        public virtual void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.What == what);

        public override bool Equals(object obj) => obj is SpannableStringInternal o ? o.ToString() == ToString() : base.Equals(obj);
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class SpannedString : SpannableStringInternal
    {
        public SpannedString(ICharSequence source) : base(source, 0, source?.Length() ?? 0) { }
        public SpannedString(string source) : this(new Java.Lang.String(source)) { }
    }

    public class SpannableString : SpannableStringInternal, ISpannable
    {
        public SpannableString(ICharSequence source) : base(source, 0, source?.Length() ?? 0) { }
        public SpannableString(string source) : this(new Java.Lang.String(source)) { }
        internal SpannableString(ICharSequence source, int start, int end) : base(source, start, end) { }
        public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);
    }

    // The editable text of Android: a TextView's editable is one, and its change hooks let the view fire its watchers.
    public class SpannableStringBuilder : SpannableStringInternal, IEditable
    {
        IInputFilter[] filters = new IInputFilter[0];

        public SpannableStringBuilder() : base(null, 0, 0) { }
        public SpannableStringBuilder(ICharSequence text) : base(text, 0, text?.Length() ?? 0) { }
        public SpannableStringBuilder(ICharSequence text, int start, int end) : base(text, start, end) { }
        public SpannableStringBuilder(string text) : this(new Java.Lang.String(text)) { }

        // Stand-in hooks: (start, before, count) of a replacement, before and after it is made.
        public event Action<int, int, int> BeforeChange;
        public event Action<int, int, int> AfterChange;

        public IInputFilter[] GetFilters() => filters;
        public void SetFilters(IInputFilter[] filters) { this.filters = filters ?? new IInputFilter[0]; }

        public IEditable Replace(int st, int en, ICharSequence source, int start, int end)
        {
            if (st < 0 || en > text.Length || st > en) throw new IndexOutOfRangeException($"replace ({st} ... {en}) ends beyond length {text.Length}");
            foreach (var f in filters)
            {
                var repl = f?.Filter(source, start, end, this, st, en);
                if (repl != null) { source = repl; start = 0; end = repl.Length(); }
            }
            var insert = (source?.ToString() ?? "").Substring(start, end - start);
            int before = en - st, count = insert.Length;
            BeforeChange?.Invoke(st, before, count);
            text.Remove(st, before).Insert(st, insert);
            int delta = count - before;
            foreach (var sp in spans.ToList())
            {
                // Span flags play no part here: for a span 0..3, inserting two characters at 3
                // gives 0..5 whatever its flags, and inserting at 0 moves it to 2..5. Android
                // keeps an exclusive span's end at 3 in the first case.
                if (sp.Start >= en) sp.Start += delta; else if (sp.Start > st) sp.Start = st;
                if (sp.End >= en) sp.End += delta; else if (sp.End > st) sp.End = st + count;
                if (sp.End < sp.Start) spans.Remove(sp);
            }
            AfterChange?.Invoke(st, before, count);
            return this;
        }

        public IEditable Replace(int st, int en, ICharSequence source) => Replace(st, en, source, 0, source?.Length() ?? 0);
        public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);
        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(""));
        public void Clear() { Replace(0, text.Length, new Java.Lang.String("")); spans.Clear(); }
        public void ClearSpans() => spans.Clear();

        IEditable IEditable.Append(ICharSequence text) => Append(text);
        IEditable IEditable.Append(ICharSequence text, int start, int end) => Append(text, start, end);
        IEditable IEditable.Append(char text) => Append(text);

        public SpannableStringBuilder Append(ICharSequence text)
        {
            int at = this.text.Length;
            Replace(at, at, text);
            if (text is SpannableStringInternal s)
                foreach (var sp in s.spans) spans.Add(new Span { What = sp.What, Start = sp.Start + at, End = sp.End + at, Flags = sp.Flags });
            return this;
        }

        public SpannableStringBuilder Append(ICharSequence text, int start, int end) { Replace(this.text.Length, this.text.Length, text, start, end); return this; }
        public SpannableStringBuilder Append(char text) => Append(new Java.Lang.String(text.ToString()));
        public SpannableStringBuilder Append(string text) => Append(new Java.Lang.String(text ?? ""));

        public SpannableStringBuilder Append(ICharSequence text, Java.Lang.Object what, SpanTypes flags)
        {
            int at = this.text.Length;
            Append(text);
            SetSpan(what, at, this.text.Length, flags);
            return this;
        }

        public SpannableStringBuilder Append(string text, Java.Lang.Object what, SpanTypes flags) => Append(new Java.Lang.String(text ?? ""), what, flags);
    }
}

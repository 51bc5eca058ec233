/*
 * Each method subscribes to events and reads or writes properties of one widget type in code. In
 * Xamarin apps, such references keep the linker from stripping members that data binding reaches
 * only by reflection.
 */
using Android.Views;
using Android.Widget;
using System;

namespace com.mivalin.android.core

{
    public class LinkerPleaseInclude
    {
        public void Include(EditText editText)
        {
            editText.TextChanged += (sender, args) => editText.Text = editText.Text ?? "";
            editText.AfterTextChanged += (sender, args) => editText.Text = editText.Text ?? "";
            editText.Hint = editText.Hint ?? "";
        }

        public void Include(Button button)
        {
            button.Click += (s, e) => button.Text = button.Text ?? "";
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) => checkBox.Checked = !checkBox.Checked;
        }

        public void Include(TextView text)
        {
            text.TextChanged += (sender, args) => text.Text = text.Text ?? "";
            text.Hint = text.Hint ?? "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            // A single statement touches the ProgressChanged event and both the Progress getter
            // and setter.
            sb.ProgressChanged += (sender, args) => sb.Progress++;
        }
    }
}

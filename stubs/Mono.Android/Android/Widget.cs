// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): Android.Widget views, Toast.
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public string Text { get { return text; } set { text = value ?? ""; } }

        public InputTypes InputType { get; set; } = InputTypes.ClassText;

        internal float? TextSize;

        /// <summary>
        /// The unit is ignored and the raw size is stored, unlike Android, which converts the size
        /// by the given unit.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }

        internal Color? TextColor;

        public void SetTextColor(Color color) { TextColor = color; }

        /// <summary>
        /// An empty body in this stub, unlike Android, where it fixes the view's width to the given
        /// pixels.
        /// </summary>
        public void SetWidth(int pixels) { }

        public void SetHeight(int pixels) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                Changed();
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal virtual void Changed() { }

        // The inflater's android:checked: no events.
        internal void SetCheckedQuietly(bool value) { isChecked = value; }

        internal virtual void Toggle() { Checked = !Checked; }

        // A tap toggles first, then clicks, as Android's performClick.
        internal override void PerformClick()
        {
            Toggle();
            base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        internal override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }

        internal override void Changed() { (Parent as RadioGroup)?.ButtonChanged(this); }
    }

    public class RadioGroup : LinearLayout
    {
        internal RadioButton CheckedButton;

        public RadioGroup(Context context) : base(context) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public int CheckedRadioButtonId { get { return CheckedButton == null ? -1 : CheckedButton.Id; } }

        public override void AddView(View child)
        {
            base.AddView(child);
            if (child is RadioButton button && button.Checked)
            {
                CheckedButton?.SetCheckedQuietly(false);
                CheckedButton = button;
            }
        }

        // Checking one button unchecks the one checked before, then the group reports the checked id.
        internal void ButtonChanged(RadioButton button)
        {
            if (!button.Checked)
            {
                if (CheckedButton == button)
                    CheckedButton = null;
                return;
            }
            RadioButton before = CheckedButton;
            CheckedButton = button;
            if (before != null && before != button)
                before.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }

            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        internal int ImageId;

        public ImageView(Context context) : base(context) { }

        public void SetImageResource(int resId) { ImageId = resId; }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        /// <summary>
        /// Context and duration are ignored here; Android uses both to build and time the toast.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }

        /// <summary>
        /// Adds the text to a host list instead of putting anything on screen as Android does.
        /// </summary>
        public void Show() { Host.Toasts.Add(text); }
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.ViewGroup
    {
        internal string Html = "";

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>
        /// Only the data is kept; the base URL, MIME type, encoding and history URL that Android
        /// uses are ignored.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Html = data ?? "";
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool UseWideViewPort { get; set; }

        public bool BuiltInZoomControls { get; set; }

        /// <summary>
        /// An empty body, unlike Android, where it turns zoom support on or off.
        /// </summary>
        public void SetSupportZoom(bool support) { }
    }
}

// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): Android.App.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public class Activity : Context
    {
        internal readonly FrameLayout Content;
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal bool Finishing;

        public Activity()
        {
            Content = new FrameLayout(this);
            LayoutInflater = new LayoutInflater(this);
        }

        public Intent Intent { get; set; }

        public Window Window { get; } = new Window();

        public ActionBar ActionBar { get; } = new ActionBar();

        public Application Application { get; } = new Application();

        public LayoutInflater LayoutInflater { get; }

        public MenuInflater MenuInflater { get; } = new MenuInflater();

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        // Called when the activity shows again after the one above it finished.
        protected internal virtual void OnResume() { }

        public virtual void OnAttachedToWindow() { }

        public virtual void OnBackPressed() { Finish(); }

        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }

        public virtual bool OnPrepareOptionsMenu(IMenu menu) { return true; }

        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }

        /// <summary>
        /// This always returns true and ignores the feature, unlike Android, which reports whether
        /// the feature is supported and throws if content was already added.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) { return true; }

        public void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            Content.AddView(Inflater.Inflate(this, layoutResID));
        }

        public View FindViewById(int id) { return Content.FindViewById(id); }

        public T FindViewById<T>(int id) where T : View { return Content.FindViewById<T>(id); }

        // Taken off after the running handler returns.
        public void Finish() { Host.Finish(this); }
    }

    public class Application : Context { }

    public enum ActionBarNavigationMode { Standard = 0 }

    public class ActionBar : Java.Lang.Object
    {
        public ActionBarNavigationMode NavigationMode { get; set; }

        /// <summary>
        /// This and the three setters below do nothing in this stub, while Android's action bar
        /// changes how it is drawn.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }

        public void SetDisplayShowTitleEnabled(bool showTitle) { }

        public void SetDisplayUseLogoEnabled(bool useLogo) { }

        public void SetBackgroundDrawable(Drawable d) { }
    }

    // Shows over its activity until a button or back closes it.
    public class Dialog : Java.Lang.Object
    {
        internal readonly Activity Owner;
        internal View Content;
        internal string Title, Message;
        internal bool Cancelable = true;
        internal readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons =
            new List<(string, int, EventHandler<DialogClickEventArgs>)>();

        public Dialog(Context context)
        {
            // This stub throws for any context that is not an activity, while Android's Dialog
            // constructor accepts any Context.
            Owner = context as Activity ?? throw new ArgumentException("a dialog needs an activity", nameof(context));
        }

        public void SetContentView(int layoutResID) { Content = Inflater.Inflate(Owner, layoutResID); }

        public void SetTitle(string title) { Title = title; }

        /// <summary>
        /// The flag is ignored in this stub, and there is no touch outside a dialog to act on.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }

        public void Show()
        {
            Owner.Dialogs.Remove(this);
            Owner.Dialogs.Add(this);
        }

        public void Dismiss() { Owner.Dialogs.Remove(this); }
    }

    public class AlertDialog : Dialog
    {
        AlertDialog(Context context) : base(context) { }

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.Title = title; return this; }

            public Builder SetMessage(string message) { dialog.Message = message; return this; }

            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons.Add((text, -1, handler));
                return this;
            }

            public AlertDialog Create() { return dialog; }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}

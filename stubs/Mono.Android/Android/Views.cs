// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): Android.Views.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        internal ViewGroup Parent;
        internal Color? Background;
        internal IOnTouchListener TouchListener;
        internal IOnDragListener DragListener;

        public View(Context context) { }

        public int Id { get; set; } = -1;

        public Java.Lang.Object Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public ViewStates Visibility { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        /// <summary>
        /// Always null here; on Android, a view attached to a window returns that window's token.
        /// </summary>
        public IBinder WindowToken { get { return null; } }

        public event EventHandler Click;

        public void SetBackgroundColor(Color color) { Background = color; }

        /// <summary>
        /// Padding is dropped in this stub; Android stores it and uses it in layout.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }

        public void SetOnTouchListener(IOnTouchListener l) { TouchListener = l; }

        public void SetOnDragListener(IOnDragListener l) { DragListener = l; }

        public bool StartDrag(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
        {
            Host.Dragged = myLocalState;
            return true;
        }

        /// <summary>
        /// Always 0 here because nothing is laid out; on Android it gives the view's position after
        /// layout.
        /// </summary>
        public float GetY() { return 0; }

        // Nothing is laid out here, so a view's height is 0, as on Android before layout.
        public int Height { get { return 0; } }

        /// <summary>
        /// Gives true without moving any focus; Android returns whether the view actually took
        /// focus.
        /// </summary>
        public bool RequestFocus() { return true; }

        /// <summary>
        /// Does nothing here; Android moves the view's scroll position.
        /// </summary>
        public void ScrollBy(int x, int y) { }

        // First match in tree order, this view included.
        public View FindViewById(int id) { return id == -1 ? null : Find(id); }

        public T FindViewById<T>(int id) where T : View { return Host.Cast<T>(FindViewById(id), id); }

        internal virtual View Find(int id) { return Id == id ? this : null; }

        /// <summary>
        /// Only raises Click; Android's performClick also plays the click sound.
        /// </summary>
        internal virtual void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnDragListener
        {
            bool OnDrag(View v, DragEvent e);
        }

        public class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder(View view) { }
        }
    }

    public abstract class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        public int ChildCount { get { return Children.Count; } }

        public View GetChildAt(int index) { return index >= 0 && index < Children.Count ? Children[index] : null; }

        public virtual void AddView(View child)
        {
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent.");
            child.Parent = this;
            Children.Add(child);
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public void RemoveAllViews()
        {
            foreach (View child in Children)
                child.Parent = null;
            Children.Clear();
        }

        internal override View Find(int id)
        {
            if (Id == id)
                return this;
            foreach (View child in Children)
            {
                View found = child.Find(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            /// <summary>
            /// Width and height are dropped here; Android keeps them in the params' Width and
            /// Height fields.
            /// </summary>
            public LayoutParams(int width, int height) { }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }
        }
    }

    public enum MotionEventActions { Down = 0 }

    public sealed class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent(MotionEventActions action) { Action = action; }

        public MotionEventActions Action { get; }

        public float RawY { get { return 0; } }
    }

    public enum DragAction { Location = 2, Drop = 3 }

    public sealed class DragEvent : Java.Lang.Object
    {
        internal DragEvent(DragAction action, Java.Lang.Object localState)
        {
            Action = action;
            LocalState = localState;
        }

        public DragAction Action { get; }

        public Java.Lang.Object LocalState { get; }

        public float GetY() { return 0; }
    }

    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400 }

    public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }

    public class Window : Java.Lang.Object
    {
        internal string Title;
        internal WindowManagerFlags Flags;

        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }

        public void ClearFlags(WindowManagerFlags flags) { Flags &= ~flags; }

        public void SetTitle(string title) { Title = title; }
    }

    public interface IMenu { }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class MenuInflater : Java.Lang.Object
    {
        // Items of Resources/menu/NAME.xml.
        public void Inflate(int menuRes, IMenu menu) { Inflater.InflateMenu(menuRes, (Menu)menu); }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        // Resources/layout/NAME.xml; with a root, the view is added to it and the root returned, as on Android.
        public View Inflate(int resource, ViewGroup root)
        {
            View view = Inflater.Inflate(context, resource);
            if (root == null)
                return view;
            root.AddView(view);
            return root;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing and always gives false; Android hides the soft keyboard of the given
        /// window.
        /// </summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags) { return false; }
    }
}

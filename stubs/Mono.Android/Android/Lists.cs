// Stand-in for Xamarin.Android's Mono.Android (written from the app's callers): lists and their adapters.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        // Rows come from the adapter, not from AddView (Android throws too).
        public override void AddView(View child) { throw new NotSupportedException("addView(View) is not supported in AdapterView"); }

        internal void RaiseItemClick(int position) { ItemClick?.Invoke(this, new ItemClickEventArgs(position)); }

        public class ItemClickEventArgs : EventArgs
        {
            /// <summary>
            /// Only the position is carried in this stub, while Xamarin's args also give the
            /// parent, the clicked row's view and its id.
            /// </summary>
            internal ItemClickEventArgs(int position) { Position = position; }

            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }

        public BaseAdapter Adapter { get; set; }
    }

    public class ExpandableListView : ListView
    {
        internal BaseExpandableListAdapter ExpandableAdapter;

        public ExpandableListView(Context context) : base(context) { }

        public void SetAdapter(BaseExpandableListAdapter adapter) { ExpandableAdapter = adapter; }

        public event EventHandler<ChildClickEventArgs> ChildClick;

        internal void RaiseChildClick(int group, int child) { ChildClick?.Invoke(this, new ChildClickEventArgs(group, child)); }

        public class ChildClickEventArgs : EventArgs
        {
            /// <summary>
            /// Only the two positions are carried in this stub, while Xamarin's args also give the
            /// parent, the clicked view, the id and a Handled flag.
            /// </summary>
            internal ChildClickEventArgs(int groupPosition, int childPosition)
            {
                GroupPosition = groupPosition;
                ChildPosition = childPosition;
            }

            public int GroupPosition { get; }

            public int ChildPosition { get; }
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object
    {
        public abstract int GroupCount { get; }

        public abstract bool HasStableIds { get; }

        public abstract int GetChildrenCount(int groupPosition);

        public abstract Java.Lang.Object GetGroup(int groupPosition);

        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);

        public abstract long GetGroupId(int groupPosition);

        public abstract long GetChildId(int groupPosition, int childPosition);

        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
    }
}

/*
 * Feeds an Android ExpandableListView from a dictionary whose keys are the group headings and
 * whose lists hold the child texts. The constructor copies the keys into a list so that a group
 * position maps to a key. Every group and child lookup goes through that list and then back into
 * the dictionary. Row views are inflated from two layouts and reused when Android passes one back.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace CCNA
{
    //Adapter for the expandable list of the FAQ screen: groups are the dictionary keys, children their entries
    public class ExpendListAdapter : BaseExpandableListAdapter
    {
        Dictionary<string, List<string>> dictGroup;
        List<string> lstGroupID;
        Activity context;

        public ExpendListAdapter(Activity context, Dictionary<string, List<string>> dictGroup)
        {
            this.context = context;
            this.dictGroup = dictGroup;
            // Group position n is the nth key as enumerated here. The list is not refreshed, so
            // positions follow the dictionary as it was at construction.
            lstGroupID = new List<string>(dictGroup.Keys);
        }

        public override int GroupCount
        {
            get { return dictGroup.Count; }
        }

        public override bool HasStableIds
        {
            get { return true; }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // The child string is returned as a Java.Lang.Object through Xamarin's implicit
            // conversion from string.
            return dictGroup[lstGroupID[groupPosition]][childPosition];
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // Ids are plain positions, so a child id is unique only within its group.
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            return dictGroup[lstGroupID[groupPosition]].Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return lstGroupID[groupPosition];
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // A recycled convertView is reused as it is, and the child layout is inflated only
            // when none is given. The text is set in both cases.
            if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.ListControl_ChildItem, null);
            view.FindViewById<TextView>(Resource.Id.txtSmall).Text = dictGroup[lstGroupID[groupPosition]][childPosition];
            return view;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.ListControl_Group, null);
            view.FindViewById<TextView>(Resource.Id.txtLarge).Text = lstGroupID[groupPosition];
            return view;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}

/*
 * Feeds a list of exam result records to an Android list view, one row per record. The adapter
 * keeps the caller's list and activity; Count and the indexer read that list directly, and each
 * item ID is simply its position. GetView fills a row layout with five labelled, trimmed fields
 * and sizes their text from the txtsize integer resource.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CCNA
{
    public class ResAdapter : BaseAdapter<ResultList.clsResults>
    {
        private List<ResultList.clsResults> items;
        private Activity context;

        int pix;

        /// <summary>
        /// Stores the reference to the caller's list rather than a copy, so later changes to that
        /// list show through Count and the indexer.
        /// </summary>
        public ResAdapter(Activity context, List<ResultList.clsResults> items)
        {
            this.context = context;
            this.items = items;
        }

        public override ResultList.clsResults this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        /// <summary>
        /// The ID is the position, e.g. the third row has ID 2, so an item's ID changes if the list
        /// is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ResultList.clsResults item = items[position];

            View view = convertView;


            // Read on every call, so every row gets the same size from the resource.
            pix = context.Resources.GetInteger(Resource.Integer.txtsize);

            // A recycled row passed in as convertView is reused and only its texts are
            // overwritten; a new row is inflated from ResultListTemp only when none is given.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ResultListTemp, null);
            }

            // Each field gets a fixed label in front of its trimmed value, e.g. a Percentage of "
            // 85 " shows as "Percentage Obtained : 85".
            view.FindViewById<TextView>(Resource.Id.canName).Text = ("Name: " + item.CName.Trim());
            view.FindViewById<TextView>(Resource.Id.canName).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            view.FindViewById<TextView>(Resource.Id.ExDate).Text = ("Exam Date : " + item.EDate.Trim());
            view.FindViewById<TextView>(Resource.Id.ExDate).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            view.FindViewById<TextView>(Resource.Id.ExTime).Text = ("Exam Time : " + item.ETime.Trim());
            view.FindViewById<TextView>(Resource.Id.ExTime).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            view.FindViewById<TextView>(Resource.Id.Percentage).Text = ("Percentage Obtained : " + item.Percentage.Trim());
            view.FindViewById<TextView>(Resource.Id.Percentage).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            view.FindViewById<TextView>(Resource.Id.Result).Text = ("Result : " + item.Result.Trim());
            view.FindViewById<TextView>(Resource.Id.Result).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            return view;
        }
    }
}

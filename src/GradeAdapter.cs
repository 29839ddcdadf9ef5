/*
 * Supplies the rows of an Android list from a grade list held by reference (not copied), with one
 * row per grade entry showing its serial number, category name and category score. Count and the
 * indexer read that same list, so changes to it appear once the list view refreshes.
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
	public class GradeAdapter : BaseAdapter<GradeList.clsGrade>
	{
		List<GradeList.clsGrade> items;
		Activity context;

		public GradeAdapter(Activity context, List<GradeList.clsGrade> items)
		{
			this.context = context;
			this.items = items;
		}
		/// <summary>
		/// Font size read from resources on every GetView call and applied in sp units to all three
		/// text views.
		/// </summary>
		int pix;

		public override GradeList.clsGrade this[int position]
		{
			get { return items[position]; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override long GetItemId(int position)
		{
			// The ID is just the row position, so it changes if the list is reordered.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = items[position];

			View view = convertView;
			pix = context.Resources.GetInteger(Resource.Integer.HeaderFontSizePx);
			// Inflates GradeLayout only when no recycled row is passed in; a reused row keeps its
			// old content until each field below overwrites it.
			if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.GradeLayout, null);

			view.FindViewById<TextView>(Resource.Id.txtSerial).Text = item.SerialNum.Trim();
			view.FindViewById<TextView>(Resource.Id.txtSerial).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
			view.FindViewById<TextView>(Resource.Id.txtname).Text = item.CategoryName.Trim();
			view.FindViewById<TextView>(Resource.Id.txtname).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
			view.FindViewById<TextView>(Resource.Id.txtscore).Text = item.CategoryScore.Trim();
			view.FindViewById<TextView>(Resource.Id.txtscore).SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
			return view;
		}
	}
}

/*
 * Supplies the review-screen list rows from a question list held by reference, with one row per
 * question showing its serial number, question ID, question text and attempt status. Each row
 * picks its colours from its own item's NightMode value rather than from any adapter-wide setting.
 * A bookmark flag of "1" turns the row background light salmon in either theme.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android;
using Android.Graphics;
using Android.Util;
using Android.OS;

namespace CCNA
{
	public class ReviewAdapter : BaseAdapter<ReviewScreen.ReviewList>
	{

		List<ReviewScreen.ReviewList> items;
		Activity context;

		public ReviewAdapter(Activity context, List<ReviewScreen.ReviewList> items)
		{
			this.context = context;
			this.items = items;
		}


		public override ReviewScreen.ReviewList this[int position]
		{
			get { return items[position]; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		/// <summary>
		/// The ID is the row position, so it does not follow an item if the list is reordered or
		/// filtered.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}


		/// <summary>
		/// Reread from resources on each GetView call and applied as an sp size to every text view
		/// in the row.
		/// </summary>
		int pix;
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var item = items[position];

			View view = convertView;
			pix = context.Resources.GetInteger(Resource.Integer.HeaderFontSizePx);

			// Only inflates when the list view offers no recycled row. Both branches below set
			// every text, text colour and background, so a recycled row from the other theme or
			// bookmark state is fully repainted.
			if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.ReviewScreenRowsLayout, null);

			// Only 0 gives black text on a white background; any other value, such as 1 or -1,
			// takes the dark branch with white text.
			if (item.NightMode == 0)
			{
				view.FindViewById<TextView>(Resource.Id.TextSerNo).Text = item.SerNo.Trim();
				view.FindViewById<TextView>(Resource.Id.TextSerNo).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextSerNo).SetTextColor(Color.Black);
				view.FindViewById<TextView>(Resource.Id.TextQID).Text = item.QuestionID.Trim();
				view.FindViewById<TextView>(Resource.Id.TextQID).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextQID).SetTextColor(Color.Black);
				view.FindViewById<TextView>(Resource.Id.TextQues).Text = item.Question.Trim();
				view.FindViewById<TextView>(Resource.Id.TextQues).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextQues).SetTextColor(Color.Black);
				view.FindViewById<TextView>(Resource.Id.TextAttemp).Text = item.Attempted.Trim();
				view.FindViewById<TextView>(Resource.Id.TextAttemp).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextAttemp).SetTextColor(Color.Black);
				// The flag is trimmed first, so " 1 " still counts as bookmarked; every other
				// value, including an empty string, gets the plain white background.
				if (item.bkmarked.Trim() == "1")
				{
					view.SetBackgroundColor(Color.LightSalmon);
				}
				else
				{
					view.SetBackgroundColor(Color.White);
				}

			}
			else
			{
				view.FindViewById<TextView>(Resource.Id.TextSerNo).Text = item.SerNo.Trim();
				view.FindViewById<TextView>(Resource.Id.TextSerNo).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextSerNo).SetTextColor(Color.White);
				view.FindViewById<TextView>(Resource.Id.TextQID).Text = item.QuestionID.Trim();
				view.FindViewById<TextView>(Resource.Id.TextQID).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextQID).SetTextColor(Color.White);
				view.FindViewById<TextView>(Resource.Id.TextQues).Text = item.Question.Trim();
				view.FindViewById<TextView>(Resource.Id.TextQues).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextQues).SetTextColor(Color.White);
				view.FindViewById<TextView>(Resource.Id.TextAttemp).Text = item.Attempted.Trim();
				view.FindViewById<TextView>(Resource.Id.TextAttemp).SetTextSize(ComplexUnitType.Sp, pix);
				view.FindViewById<TextView>(Resource.Id.TextAttemp).SetTextColor(Color.White);
				// Same bookmark test as the light theme, so a bookmarked row looks the same in
				// both modes and only its text colour differs.
				if (item.bkmarked.Trim() == "1")
				{
					view.SetBackgroundColor(Color.LightSalmon);
				}
				else
				{
					// An unbookmarked dark row gets a black background to match its white text.
					view.SetBackgroundColor(Color.Black);
				}

			}


			return view;
		}
	}
}

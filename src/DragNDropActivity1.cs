/*
 * Runs one image drag-and-drop question from a local SQLite file. Answer labels are dropped onto
 * placeholders laid over an exhibit image, and the choices are saved when the screen closes.
 * OnCreate opens the shared static connection, reads the question number and mode flags from the
 * Intent, and builds placeholders and answer options from the DragDropType1, Coordinates,
 * Type1ImagePath and QuestIds tables. OnTouch and OnDrag keep each placeholder's chosen answer
 * serial in its Tag. Close or Back writes those Tags to AnsSel, recomputes the Incorrect flag,
 * closes this connection and reopens the caller's connection before finishing.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Mono.Data.Sqlite;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using System.Collections.Generic;
using Android.Text;
using Android.Util;
using Java.Lang;

namespace CCNA
{
	[Activity (Label = "Image Drag and Drop", MainLauncher = false, Icon = "@drawable/se", Theme="@android:style/Theme.Light", ConfigurationChanges=ConfigChanges.ScreenSize | ConfigChanges.Orientation)]			
    public class DragNDropActivity1 : Activity, View.IOnTouchListener,
        View.IOnDragListener
	{
		/// <summary>
		/// The database file sits in the app's personal folder; every query helper below reaches it
		/// through the static connection opened in OnCreate.
		/// </summary>
		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnaexamsim.sqlite");
		/// <summary>
		/// This is static, so the static helpers share it with callers. It must be open before any
		/// helper runs, and it is closed by cmdZoom_Click, cmdClose_Click and OnBackPressed.
		/// </summary>
		public static SqliteConnection connection;
		int qid;
		int rev;
		int glbexamType;
		/// <summary>
		/// This is the count of Coordinates rows of type Label. Placeholders get view Ids
		/// 1..NumOfPlaceholders, which the button handlers use with FindViewById.
		/// </summary>
		public int NumOfPlaceholders;
		int nightmode;
		int fullscreen;

		public ImageView Img;
		public FrameLayout FrameLayout1;
		private TextView textPlaceholder;
		public LinearLayout TableAns;
		/// <summary>
		/// This is set on touch-down to the view's Y position; no other code in this class reads
		/// it.
		/// </summary>
		private float oldY = 0;
		ScrollView scrollv;
		public LinearLayout Lmain1;
		public string Imgname;
		public TableLayout Tbl;
		public static Context AppContext;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.DragDropImage);
			// The connection opens before MainActivity is told this screen is active, because
			// everything after this line queries the database.
			connection = new SqliteConnection("Data Source=" + dbPath);
			connection.Open ();
			MainActivity.openActivity = this;
			MainActivity.sqlDrag1 = true;
			// Each extra defaults to -1 when it is missing. For nightmode and fullscreen, -1 falls
			// into the non-zero branches below (dark, full screen).
			qid = Intent.GetIntExtra ("qid1", -1);
			rev =Intent.GetIntExtra ("rev", -1);
			nightmode = Intent.GetIntExtra ("nightmode", -1);
			fullscreen = Intent.GetIntExtra ("fullscreen", -1);
			glbexamType = Intent.GetIntExtra ("glbexamType", -1);

			FrameLayout1 = FindViewById<FrameLayout> (Resource.Id.visMain1);
			TableAns = FindViewById<LinearLayout> (Resource.Id.TableLayoutAns);

			TextView txtQuestion = FindViewById<TextView>(Resource.Id.question);
			//Here's a way to get access to a Button widget so that
			//when a user clicks it, something happens:

			Button cmdclose = FindViewById<Button> (Resource.Id.btnClose); 
			cmdclose.Click += new EventHandler(cmdClose_Click);

			Button cmdreset = FindViewById<Button>(Resource.Id.btnReset);
			cmdreset.Click += new EventHandler(cmdReset_Click);

			Button cmdshow = FindViewById<Button>(Resource.Id.btnAnswer);
			cmdshow.Click += new EventHandler(cmdShow_Click);

			scrollv = FindViewById<ScrollView>(Resource.Id.scrollView1);
			Lmain1 = FindViewById<LinearLayout>(Resource.Id.lmain1);

			txtQuestion.Text = GetQuestion (qid);

			Imgname = GetImageName (qid);

			Img = FindViewById<ImageView>(Resource.Id.imgzoom);
            // This resolves the drawable resource Id from the name stored in
            // Type1ImagePath.ImgPathType1.
            int imgid = Resources.GetIdentifier(Imgname, "drawable", PackageName);
			Img.SetImageResource (imgid);
			Img.Click += cmdZoom_Click;
			NumOfPlaceholders = GetNumPlaceholder (qid);

			// For exam types 1 and 2 the Show Answer button is disabled, so correct answers cannot
			// be shown during those runs.
			if (glbexamType == 1 || glbexamType == 2) {
				
				cmdshow.Enabled = false;
			} 

			// rev == 1 is review mode. Placeholders are coloured by correctness, options get no
			// touch listener so nothing can be dragged, and both Reset and Show are turned off.
			if (rev == 1) {
				GeneratePlaceHolders1(NumOfPlaceholders);
			
				int numansoptions = GetNumAnsOptions (qid);
				GenerateAnsOptions1 (numansoptions, qid);
				cmdreset.Enabled = false;
				cmdshow.Enabled = false;
			} else {
				GeneratePlaceHolders(NumOfPlaceholders);
				
				int numansoptions = GetNumAnsOptions (qid);
				GenerateAnsOptions (numansoptions, qid);
			}

			if (fullscreen == 0) {
				
				this.Window.ClearFlags (Android.Views.WindowManagerFlags.Fullscreen);
			} else {
				this.Window.AddFlags (Android.Views.WindowManagerFlags.Fullscreen);
			}

			// With 0 the screen is light. Any other value, including the -1 default, gives black
			// backgrounds with white text.
			if (nightmode == 0) {
				Lmain1.SetBackgroundColor (Color.White);
				scrollv.SetBackgroundColor (Color.White);
				TableAns.SetBackgroundColor (Color.White);
				FrameLayout1.SetBackgroundColor (Color.White);
				Img.SetBackgroundColor (Color.White);
				TextView txtview = FindViewById<TextView> (Resource.Id.question);
				TextView txtansfeed = FindViewById<TextView> (Resource.Id.ansFeedback);
				TextView txtcorrans = FindViewById<TextView> (Resource.Id.corrAns);
				TableLayout tblAnsFeed = FindViewById<TableLayout> (Resource.Id.tableAnsFeedback);
				ImageView imgzoom = FindViewById<ImageView> (Resource.Id.imgzoom2);
				txtview.SetTextColor (Color.Black);
				txtansfeed.SetTextColor (Color.Black);
				txtcorrans.SetTextColor (Color.Black);
				tblAnsFeed.SetBackgroundColor (Color.White);
				imgzoom.SetBackgroundColor (Color.White);
			} else {
				Lmain1.SetBackgroundColor (Color.Black);
				scrollv .SetBackgroundColor (Color.Black);
				TableAns.SetBackgroundColor (Color.Black);
				FrameLayout1.SetBackgroundColor (Color.Black);
				Img.SetBackgroundColor (Color.Black);
				TextView txtview = FindViewById<TextView> (Resource.Id.question);
				TextView txtansfeed = FindViewById<TextView> (Resource.Id.ansFeedback);
				TextView txtcorrans = FindViewById<TextView> (Resource.Id.corrAns);
				TableLayout tblAnsFeed = FindViewById<TableLayout> (Resource.Id.tableAnsFeedback);
				ImageView imgzoom = FindViewById<ImageView> (Resource.Id.imgzoom2);
				txtview.SetTextColor (Color.White);
				txtansfeed.SetTextColor (Color.White);
				txtcorrans.SetTextColor (Color.White);
				tblAnsFeed.SetBackgroundColor (Color.Black);
				imgzoom.SetBackgroundColor (Color.Black);
			}
		}

		static public int CheckIfImageDragAttempted(int qid)
		{
			int unanswered = 0;
			int tempreset = 0;
			int tempset = 1;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT COUNT(*) FROM DragDropType1 WHERE QId=@tempqid AND AnsSel=@reset";
				cmd.Parameters.Add (new SqliteParameter ("@tempqid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@reset",tempreset ));
				cmd.Parameters.Add (new SqliteParameter ("@tempset",tempset ));
				unanswered = Convert.ToInt32 (cmd.ExecuteScalar ());
			}
			return unanswered;
		}

		/// <summary>
		/// This builds the review-mode placeholders. Unanswered slots are red "Placeholder" labels.
		/// Answered slots show the chosen answer text, green when it matches the slot's correct
		/// answer after trimming and red otherwise. Answered slots keep a drag listener. When
		/// QuestIds.Incorrect is non-zero, a second overlay with every correct answer is drawn on
		/// visMain11.
		/// </summary>
		public void GeneratePlaceHolders1(int totalplaceholders)
		{
			
			for (int i=1;i<=totalplaceholders;i++)
			{
				int ansselected = GetAnsSel (qid, i);
				if (ansselected == 0)
				{
					int left = GetLeft(qid,i); 
					int top = GetTop (qid,i);
					// Coordinates are stored in dp and converted to pixels with the screen
					// density. For example, 40 dp on a density-2.0 screen gives an 80 px margin.
					int tleft = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, left, Resources.DisplayMetrics));
					int ttop = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, top, Resources.DisplayMetrics));

					textPlaceholder = new TextView(this);
					textPlaceholder.SetTextColor(Color.Black);
					textPlaceholder.Text = "Placeholder";
					textPlaceholder.Id = i;
					textPlaceholder.SetBackgroundColor (Color.Red);
					var layoutParams2 = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
					layoutParams2.LeftMargin = tleft;
					layoutParams2.TopMargin = ttop; 
					textPlaceholder.LayoutParameters = layoutParams2;
				}else
				{
					// AnsSel holds an answer serial (AnsSrNo). It is turned back into text here
					// and compared with the text that Dispcoranssrno i marks as correct for this
					// slot.
					string selectedAns = GetAnsText (qid, ansselected);
					string originalcorrans = GetCorrectAns (qid, i);
					if (selectedAns.Trim () == originalcorrans.Trim ()) {
						int left = GetLeft (qid, i);
						int top = GetTop (qid, i);
						int tleft = (int)(TypedValue.ApplyDimension (ComplexUnitType.Dip, left, Resources.DisplayMetrics));
						int ttop = (int)(TypedValue.ApplyDimension (ComplexUnitType.Dip, top, Resources.DisplayMetrics));

						textPlaceholder = new TextView (this);
						textPlaceholder.SetTextColor (Color.Black);
						textPlaceholder.Text = selectedAns;
						textPlaceholder.Id = i;
						textPlaceholder.SetBackgroundColor (Color.Green);
						var layoutParams2 = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						layoutParams2.LeftMargin = tleft;
						layoutParams2.TopMargin = ttop; 
						textPlaceholder.LayoutParameters = layoutParams2;
						textPlaceholder.SetOnDragListener (this);
					} else {
						int left = GetLeft (qid, i);
						int top = GetTop (qid, i);
						int tleft = (int)(TypedValue.ApplyDimension (ComplexUnitType.Dip, left, Resources.DisplayMetrics));
						int ttop = (int)(TypedValue.ApplyDimension (ComplexUnitType.Dip, top, Resources.DisplayMetrics));

						textPlaceholder = new TextView (this);
						textPlaceholder.SetTextColor (Color.Black);
						textPlaceholder.Text = selectedAns;
						textPlaceholder.Id = i;
						textPlaceholder.SetBackgroundColor (Color.Red);
						var layoutParams2 = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						layoutParams2.LeftMargin = tleft;
						layoutParams2.TopMargin = ttop; 
						textPlaceholder.LayoutParameters = layoutParams2;
						textPlaceholder.SetOnDragListener (this);
					}
				}
				// textPlaceholder is reused for every slot. Each new TextView is added right away,
				// so earlier ones stay in the frame.
				FrameLayout1.AddView(textPlaceholder);
			}
			int incorrect = CheckIfQuestionCorrect (qid);
			if (incorrect != 0) {
				TextView txtview = FindViewById<TextView> (Resource.Id.corrAns);
				txtview.Visibility = ViewStates.Visible;
				FrameLayout fr = FindViewById<FrameLayout> (Resource.Id.visMain11);
				Imgname = GetImageName (qid);

				// From here on Img points at the second image view (imgzoom2), not the exhibit
				// that cmdZoom_Click was attached to.
				Img = FindViewById<ImageView> (Resource.Id.imgzoom2);
            int imgid = Resources.GetIdentifier(Imgname, "drawable", PackageName);
				Img.SetImageResource (imgid);
				for (int i=1;i<=totalplaceholders;i++)
				{
					
						// The overlay text comes from the row whose AnsSrNo equals i, positioned
						// with that slot's coordinates.
						string correctans = GetAnsText (qid, i);
						int left = GetLeft (qid, i);
						int top = GetTop (qid, i);
						int tleft = (int)(TypedValue.ApplyDimension (ComplexUnitType.Dip, left, Resources.DisplayMetrics));
						int ttop = (int)(TypedValue.ApplyDimension (ComplexUnitType.Dip, top, Resources.DisplayMetrics));

						textPlaceholder = new TextView (this);
						textPlaceholder.SetTextColor (Color.Black);
						textPlaceholder.Text = correctans;
						textPlaceholder.Id = i;
						textPlaceholder.SetBackgroundColor (Color.Green);
						var layoutParams2 = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						layoutParams2.LeftMargin = tleft;
						layoutParams2.TopMargin = ttop; 
						textPlaceholder.LayoutParameters = layoutParams2;
						fr.AddView (textPlaceholder);
					
				}
			}
		} 

		/// <summary>
		/// This returns QuestIds.Incorrect for the question. If there is no row, ExecuteScalar
		/// gives null and Convert.ToInt32 turns that into 0.
		/// </summary>
		static public int CheckIfQuestionCorrect(int tempqid)
		{
			int val = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Incorrect FROM QuestIds WHERE QId=@tempqid";
				cmd.Parameters.Add (new SqliteParameter ("@tempqid",tempqid));
				val = Convert.ToInt32(cmd.ExecuteScalar());
			}
			return val;
				
		}

		/// <summary>
		/// The shared connection is closed before ExhibitActivity starts. The question, the image
		/// name and the display flags go along as extras, and Drag=1 marks that the caller is this
		/// screen.
		/// </summary>
		private void cmdZoom_Click(object sender, EventArgs e)
		{
			connection.Close ();
			Intent intent = new Intent (this, typeof(ExhibitActivity));
			intent.PutExtra ("qid1", qid);
			intent.PutExtra ("Drag", 1);
			intent.PutExtra ("QImage", Imgname);
			intent.PutExtra ("nightmode", nightmode);
			intent.PutExtra ("fullscreen", fullscreen);

			StartActivity (intent);
		}

		/// <summary>
		/// This fills every placeholder with its correct answer text. Tag is set to i, so a later
		/// Close or Back stores AnsSel = i in the row whose AnsSrno is i.
		/// </summary>
		private void cmdShow_Click(object sender, EventArgs e)
		{

			for(int i=1;i<=NumOfPlaceholders;i++)
			{
				string correctans = GetCorrectAns (qid, i);
				TextView txtview = FindViewById<TextView> (i);
				txtview.Text = correctans;
				txtview.Tag = i;
				txtview.SetBackgroundColor (Color.LightGreen);
			}
		}
		/// <summary>
		/// This clears the screen and the database for the question. Tags go back to null, so Close
		/// will not write these slots. Then Attempted and every AnsSel for the question are set to
		/// 0.
		/// </summary>
		private void cmdReset_Click(object sender, EventArgs e)
		{

			for(int i=1;i<=NumOfPlaceholders;i++)
			{
				TextView txtview = FindViewById<TextView> (i);
				txtview.Text = "Placeholder";
				txtview.SetBackgroundColor (Color.LightBlue);
				txtview.Tag = null;
			}

			ResetAttempted (qid);
			ResetAnsSelDragnDrop (qid);
		}
		/// <summary>
		/// AnsSel = 0 is the "no selection" value that GeneratePlaceHolders and GetAnsSel test for.
		/// </summary>
		public static void ResetAnsSelDragnDrop(int qid)
		{
			int ResetAns = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE DragDropType1 SET AnsSel=@sel WHERE Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@sel",ResetAns));
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.ExecuteNonQuery ();
			}
		}
		public static void ResetAttempted(int qid)
		{
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Attempted='0' WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.ExecuteNonQuery ();
			}
		}
		/// <summary>
		/// This does the same as cmdClose_Click. It saves Tags, updates Incorrect outside review
		/// mode, and hands the database back to the caller. This connection must be closed before
		/// the caller's connection is reopened, because both point at the same file.
		/// </summary>
		public override void OnBackPressed()
		{
			for(int i=1;i<=NumOfPlaceholders;i++)
			{
				TextView txtview = FindViewById<TextView>(i);
				// Only placeholders that received a drop or a Show have a Tag. Untouched slots
				// keep their stored AnsSel.
				if (txtview.Tag != null) {
					int SelAns = Int32.Parse (txtview.Tag.ToString ());
					updateDragNDropAnsSel (qid, i, SelAns);
				}
			}
			// In review mode the Incorrect flag is left alone, so reviewing does not change the
			// recorded result.
			if (rev != 1) {
				updateIncorrect (qid);
			}
			connection.Close ();
			MainActivity.sqlDrag1 = false;
			// The caller's connection is reopened here: ExamReviewQues in review mode,
			// MainActivity otherwise, where sqlmain is also set back to true.
			if (rev == 1) {
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
				MainActivity.sqlmain = true;
			}
			Finish ();
		}
		private void cmdClose_Click(object sender, EventArgs e)
		{
			for(int i=1;i<=NumOfPlaceholders;i++)
			{
				TextView txtview = FindViewById<TextView>(i);
				if (txtview.Tag != null) {
					int SelAns = Int32.Parse (txtview.Tag.ToString ());
					updateDragNDropAnsSel (qid, i, SelAns);
				}
			}
			if (rev != 1) {
				updateIncorrect (qid);
			}
			connection.Close ();
			MainActivity.sqlDrag1 = false;
			if (rev == 1) {
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
				MainActivity.sqlmain = true;
			}
			Finish ();

		}

		/// <summary>
		/// A question counts as correct only when, for every slot i, the AnsSel read by
		/// Dispcoranssrno i equals i. For example, with 3 slots and AnsSel values 1, 2 and 1, count
		/// is 2, which is not 3, so Incorrect = 1. With zero placeholders, count 0 equals 0 and the
		/// flag is cleared.
		/// </summary>
		public void updateIncorrect(int qid)
		{
			int count = 0;
			for (int i=1;i<=NumOfPlaceholders;i++)
			{
				int selAns = GetAnsSel (qid, i);
				if (selAns == i) {
					count++;
				}

			}
			if (count == NumOfPlaceholders) {
				RemoveInCorrectFlag (qid);
			} else {
				SetIncorrectFlag (qid);
			}
		}
		public static void RemoveInCorrectFlag(int qid)
		{
			
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@setvalue","0"));
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.ExecuteNonQuery ();
			}
		}
		public static void SetIncorrectFlag(int qid)
		{

			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@setvalue","1"));
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.ExecuteNonQuery ();
			}
		}
		/// <summary>
		/// This looks the slot up by Dispcoranssrno. If there is no row, the null scalar becomes 0,
		/// which is read as unanswered.
		/// </summary>
		public static int GetAnsSel(int qid,int i)
		{
			int SelAnsNo = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT AnsSel FROM DragDropType1 WHERE QId=@qid AND Dispcoranssrno=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@i",i));
				SelAnsNo = Convert.ToInt32 (cmd.ExecuteScalar());
			}
			return SelAnsNo;
		}

		/// <summary>
		/// This writes the slot's selection into the row whose AnsSrno equals i. GetAnsSel reads
		/// slots by the Dispcoranssrno column instead.
		/// </summary>
		public static void updateDragNDropAnsSel(int qid,int i,int SelAns)
		{
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE DragDropType1 SET AnsSel=@sel WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@sel",SelAns));
				cmd.Parameters.Add (new SqliteParameter ("@i",i));
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.ExecuteNonQuery ();
			}
		}
		/// <summary>
		/// On touch-down this starts a drag with empty clip data. The touched view is passed as
		/// local state, and OnDrag reads the text from it. Returning true consumes every touch
		/// event on the option.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			if(e.Action == MotionEventActions.Down)
			{
				ClipData data = ClipData.NewPlainText ("", "");
				View.DragShadowBuilder shadowBuilder = new View.DragShadowBuilder (v);
				v.StartDrag (data, shadowBuilder, v, 0);
				oldY = v.GetY ();
			}
			return true;
		}

		/// <summary>
		/// Only placeholders have this listener. It returns true so they keep receiving the rest of
		/// the drag events.
		/// </summary>
		public bool OnDrag(View v, DragEvent e)
		{
			if (e.Action == DragAction.Drop) {
				TextView dragged = (TextView)e.LocalState;
				TextView viewA = (TextView)v;
				string sdraggedviewtext = dragged.Text;
				viewA.Text = sdraggedviewtext;
				viewA.SetBackgroundColor (Color.LavenderBlush);

				// The dropped text is mapped back to its answer serial. If the text matches no
				// row, the null scalar gives 0 and the Tag is 0.
				int anssrno = GetAnsSrNo (qid, sdraggedviewtext.Trim());
				viewA.Tag = anssrno;

			} else if (e.Action == DragAction.Location) {
				// This auto-scrolls while dragging near an edge, using e.GetY() minus 10. For
				// example, with a scroll view 800 px high and GetY of 765, dragY is 755 and 805 >
				// 800, so the view scrolls down 30 px. A dragY below 50 scrolls up 30 px.
				int dragY = (int)System.Math.Round(e.GetY ())-10;
				int step = 50;

				if (dragY < step) {
					scrollv.ScrollBy (0, -30);
				} 
				if ((dragY + step) > scrollv.Height) {
					scrollv.ScrollBy (0, 30);
				}
			}
			// This runs for every drag event delivered here, not just drops, so hovering over a
			// placeholder also marks the question attempted.
			UpdateAttempted (qid);
			return true;
		}
		/// <summary>
		/// Options are laid out two per row. Each option is followed by a spacer cell, and each row
		/// is followed by a spacer row. For example, 3 options give row 1 = opt1, spacer, opt2,
		/// spacer, then row 2 = opt3, spacer. The ansNo check stops the second column once the
		/// options run out.
		/// </summary>
		public void GenerateAnsOptions(int totalansoptions, int qid)
		{
			Tbl = new TableLayout (this);
			int totalCol = 2;

			// GetAnsValues and GetNumAnsOptions both use DISTINCT Answer, so the list length
			// matches totalansoptions and the ansNo - 1 index stays in range.
			List<string> AnsVals = GetAnsValues (qid);
			int ansNo = 1;
			while (ansNo <= totalansoptions)
			{
				TableRow tableRow = new TableRow(this);
				TableRow tableRow1 = new TableRow (this);
				for (int column = 1; column <= totalCol; ++column)
				{ 
					if (ansNo != totalansoptions+1) {
						TextView txt = new TextView (this);
						TextView txt1 = new TextView (this);
						txt1.SetHeight (20);
						txt1.SetPadding (5, 5, 5, 5);

						TextView txt2 = new TextView (this);
						txt2.SetHeight (20);
						txt2.SetPadding (5, 5, 5, 5);
						txt.Text = AnsVals [ansNo - 1];
						// Option Ids start at 101, apart from placeholder Ids 1..N, while there
						// are fewer than 101 placeholders.
						int tempid = 100 + ansNo;
						txt.Id = tempid;
						txt.SetBackgroundColor (Color.LavenderBlush);
						txt.SetTextColor (Color.Black);
						txt.SetPadding (5, 5, 5, 5);
						var layoutParams1 = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						txt.LayoutParameters = layoutParams1;
						txt.SetOnTouchListener (this);
						tableRow.AddView (txt, new TableRow.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
						tableRow.AddView (txt2, new TableRow.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
						tableRow1.AddView (txt1, new TableRow.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

						ansNo++;
					}
				}
				Tbl.AddView (tableRow);
				Tbl.AddView (tableRow1);
			}

			TableAns.AddView (Tbl);
		}

		/// <summary>
		/// This matches GenerateAnsOptions except that no touch listener is set, so options cannot
		/// be dragged in review mode.
		/// </summary>
		public void GenerateAnsOptions1(int totalansoptions, int qid)
		{
			Tbl = new TableLayout (this);
			int totalCol = 2;

			List<string> AnsVals = GetAnsValues (qid);
			int ansNo = 1;
			while (ansNo <= totalansoptions)
			{
				TableRow tableRow = new TableRow(this);
				TableRow tableRow1 = new TableRow (this);
				for (int column = 1; column <= totalCol; ++column)
				{ 
					if (ansNo != totalansoptions+1) {
						TextView txt = new TextView (this);
						TextView txt1 = new TextView (this);
						txt1.SetHeight (20);
						txt1.SetPadding (5, 5, 5, 5);

						TextView txt2 = new TextView (this);
						txt2.SetHeight (20);
						txt2.SetPadding (5, 5, 5, 5);
						txt.Text = AnsVals [ansNo - 1];
						int tempid = 100 + ansNo;
						txt.Id = tempid;
						txt.SetBackgroundColor (Color.LavenderBlush);
						txt.SetTextColor (Color.Black);
						txt.SetPadding (5, 5, 5, 5);
						var layoutParams1 = new LinearLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
						txt.LayoutParameters = layoutParams1;
						tableRow.AddView (txt, new TableRow.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
						tableRow.AddView (txt2, new TableRow.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
						tableRow1.AddView (txt1, new TableRow.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

						ansNo++;
					}
				}
				Tbl.AddView (tableRow);
				Tbl.AddView (tableRow1);
			}

			TableAns.AddView (Tbl);
		} 	

		/// <summary>
		/// This returns each distinct Answer text for the question. It supplies both the option
		/// labels and, through GetNumAnsOptions, their count.
		/// </summary>
		public static List<string> GetAnsValues(int qid)
		{
			List<string> AnsValues = new List<string> ();
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT DISTINCT Answer FROM DragDropType1 WHERE Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				using (SqliteDataReader rdr = cmd.ExecuteReader ()) {
					while (rdr.Read ()) {
						AnsValues.Add (rdr ["Answer"].ToString());

					}
				}
			}
			return AnsValues;
		}
		/// <summary>
		/// This builds the editable placeholders. A slot with AnsSel 0 shows a light-blue
		/// "Placeholder". Otherwise the slot shows the text of the stored answer serial in
		/// lavender. Every slot gets a drag listener so it can take a drop.
		/// </summary>
		public void GeneratePlaceHolders(int totalplaceholders)
		{

			for (int i=1;i<=totalplaceholders;i++)
			{
				int ansselected = GetAnsSel (qid, i);
				// Tag is not set here, so a previously saved selection is kept on Close unless a
				// new drop replaces it.
				if (ansselected == 0)
				{
					int left = GetLeft(qid,i); 
					int top = GetTop (qid,i);
					int tleft = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, left, Resources.DisplayMetrics));
					int ttop = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, top, Resources.DisplayMetrics));

					textPlaceholder = new TextView(this);
					textPlaceholder.SetTextColor(Color.Black);
					textPlaceholder.Text = "Placeholder";
					textPlaceholder.Id = i;
					textPlaceholder.SetBackgroundColor (Color.LightBlue);
					var layoutParams2 = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
					layoutParams2.LeftMargin = tleft;
					layoutParams2.TopMargin = ttop;
					textPlaceholder.LayoutParameters = layoutParams2;
					textPlaceholder.SetOnDragListener (this);
				}else
				{
					string selectedAns = GetAnsText (qid, ansselected);
					int left = GetLeft(qid,i); 
					int top = GetTop (qid,i);
					int tleft = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, left, Resources.DisplayMetrics));
					int ttop = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, top, Resources.DisplayMetrics));

					textPlaceholder = new TextView(this);
					textPlaceholder.SetTextColor(Color.Black);
					textPlaceholder.Text = selectedAns;
					textPlaceholder.Id = i;
					textPlaceholder.SetBackgroundColor (Color.LavenderBlush);
					var layoutParams2 = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
					layoutParams2.LeftMargin = tleft;
					layoutParams2.TopMargin = ttop;
					textPlaceholder.LayoutParameters = layoutParams2;
					textPlaceholder.SetOnDragListener (this);
				}
				FrameLayout1.AddView(textPlaceholder);
			}
		}

		public static int GetNumAnsOptions(int qid)
		{
			int tempno = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT COUNT(DISTINCT Answer) FROM DragDropType1 WHERE Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				tempno = Convert.ToInt32 (cmd.ExecuteScalar());
			}
			return tempno;
		} 
		/// <summary>
		/// This reads the first row. The question must exist in Type1ImagePath, or indexing the
		/// reader fails.
		/// </summary>
		public static string GetQuestion(int qid)
		{
			string question = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT QName FROM Type1ImagePath WHERE QID=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				using (SqliteDataReader rdr = cmd.ExecuteReader ()) {
					rdr.Read ();
					question = rdr ["QName"].ToString ();
				}
			}
			return question;
		}

		/// <summary>
		/// These are dp values for the placeholder's left margin. A missing row gives 0.
		/// </summary>
		public static int GetLeft(int qid, int i)
		{
			int leftCoord = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT CtlLeft FROM Coordinates WHERE Qid=@qid AND SrNo=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@i",i));
				leftCoord = Convert.ToInt32 (cmd.ExecuteScalar());
			}
			return leftCoord;
		}

		public static void UpdateAttempted(int qid)
		{
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Attempted='1' WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.ExecuteNonQuery ();
			}
		}
		public static int GetTop(int qid, int i)
		{
			int topCoord = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT CtlTop FROM Coordinates WHERE Qid=@qid AND SrNo=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@i",i));
				topCoord = Convert.ToInt32 (cmd.ExecuteScalar());
			}
			return topCoord;
		}

		/// <summary>
		/// Only Coordinates rows with CtlType "Label" count as placeholders. Their SrNo values 1..N
		/// are the slot numbers used everywhere else.
		/// </summary>
		public static int GetNumPlaceholder(int qid)
		{
			int tempno =0;
			string ctype = "Label";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT COUNT(*) FROM Coordinates WHERE Qid=@qid AND CtlType=@ctype";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@ctype",ctype));
				tempno = Convert.ToInt32 (cmd.ExecuteScalar());
			}
			return tempno;
		}

		/// <summary>
		/// This is the correct text for slot i, found by the Dispcoranssrno column. A row must
		/// exist.
		/// </summary>
		public static string GetCorrectAns(int qid, int i)
		{
			string answer = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Answer FROM DragDropType1 WHERE Qid=@qid AND Dispcoranssrno=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@i",i));
				using (SqliteDataReader rdr = cmd.ExecuteReader ()) {
					rdr.Read ();
					answer = rdr ["Answer"].ToString ();
				}
			}
			return answer;
		}

		/// <summary>
		/// This maps an answer serial (AnsSrNo) to its text. It is used both for saved selections
		/// and for the review overlay.
		/// </summary>
		public static string GetAnsText(int qid, int i)
		{
			string answer = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Answer FROM DragDropType1 WHERE Qid=@qid AND AnsSrNo=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@i",i));
				using (SqliteDataReader rdr = cmd.ExecuteReader ()) {
					rdr.Read ();
					answer = rdr ["Answer"].ToString ();
				}
			}
			return answer;
		}
		/// <summary>
		/// This is the reverse of GetAnsText, matched on exact text, so OnDrag trims the text
		/// before calling it.
		/// </summary>
		public static int GetAnsSrNo(int qid, string answer)
		{
			int ansSrNo = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT AnsSrNo FROM DragDropType1 WHERE Qid=@qid AND Answer=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				cmd.Parameters.Add (new SqliteParameter ("@i",answer));
				ansSrNo = Convert.ToInt32 (cmd.ExecuteScalar());
			}
			return ansSrNo;
		}

		/// <summary>
		/// This returns the drawable name used for the exhibit image. A row must exist for the
		/// question.
		/// </summary>
		public static string GetImageName(int qid)
		{
			string imgnam = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT ImgPathType1 FROM Type1ImagePath WHERE QID=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid",qid));
				using (SqliteDataReader rdr = cmd.ExecuteReader ()) {
					rdr.Read ();
					imgnam = rdr ["ImgPathType1"].ToString ();
				}
			}
			return imgnam;
		}
	}
}

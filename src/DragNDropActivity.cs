/*
 * Runs a drag-and-drop matching question backed by a local SQLite file: question tiles are dragged
 * onto answer tiles, and each pairing is stored in the DragNDrop table. OnCreate opens the static
 * connection that every static query helper uses, counts distinct questions and answers, and picks
 * an even or uneven layout builder in either answering or review form. A drop copies the dragged
 * tile's text and Tag onto the target, while Show and Reset rewrite the targets directly. Closing,
 * by button or Back, saves each target's Tag as AnsSel, sets the QuestIds Incorrect flag outside
 * review, then closes this connection and reopens the calling screen's connection before
 * finishing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Runtime;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Mono.Data.Sqlite;
using Color = Android.Graphics.Color;


namespace CCNA
{
  
	/// <summary>
	/// Orientation and ScreenSize are listed as handled changes, so rotating the device does not
	/// recreate the activity and OnCreate's connection setup, shuffling and layout building do not
	/// run again.
	/// </summary>
	[Activity (Label = "Drag and Drop", MainLauncher = false,  Icon = "@drawable/se", ConfigurationChanges=Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        Theme = "@android:style/Theme.Light")]
	public class DragNDropActivity : Activity, View.IOnTouchListener, View.IOnDragListener
	{
		/// <summary>
		/// SQLite file in the app's personal folder; OnCreate opens it and the close paths close
		/// it.
		/// </summary>
		string dbPath = Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal), "ccnaexamsim.sqlite");
		/// <summary>
		/// Static so the static helpers below can reach it; it is opened in OnCreate and closed on
		/// close or Back, so helpers may only run between those two points.
		/// </summary>
		public static SqliteConnection connection;
		/// <summary>
		/// Counts of distinct question and answer texts, ignoring "NA"; their relation picks the
		/// layout and bounds the loops in Show, Reset, closing and grading.
		/// </summary>
		int  Qoptions, Aoptions;
		/// <summary>
		/// Scratch references that the builders reassign for every row; once building ends they
		/// point only at the last row's views.
		/// </summary>
		TextView txtQ;
		TextView txtA;
		/// <summary>
		/// Question key from the intent, or -1 if the extra is missing; every query filters on it.
		/// </summary>
		int qid;
        /// <summary>
        /// Value 1 selects the read-only review layout with colour-coded results; any other value
        /// selects answering mode.
        /// </summary>
        int rev;
        int glbexamType;
        /// <summary>
        /// Tile text size, applied in sp units.
        /// </summary>
        int pix;
        /// <summary>
        /// Tile width in pixels: the ButtonWidth resource scaled by screen density, e.g. 120 at
        /// density 1.5 gives 180.
        /// </summary>
        int bwidth; 
        int bheight;
        int bwidth1;
        int bheight1;

        ScrollView scrollv;

        float oldY;
        float scale;

        /// <summary>
        /// Assigned in OnCreate; the builders look the same table up again into locals of the same
        /// name.
        /// </summary>
        public TableLayout Lmain1;
        
        /// <summary>
        /// Value 0 gives the light palette; any other value, including the -1 default, gives the
        /// dark one.
        /// </summary>
        int nightmode;
        int fullscreen;


		protected override void OnCreate (Bundle bundle)
		{
			// The layout has to be set before any FindViewById call below returns the views.
			base.OnCreate (bundle);
           
            SetContentView(Resource.Layout.DragNDrop);
			// Opened before anything else, because the option counts and every builder query
			// through this static connection.
			connection = new SqliteConnection ("Data Source=" + dbPath);
			connection.Open ();
			// Publishes this screen and the sqlDrag flag to MainActivity; both close paths set
			// sqlDrag back to false.
			MainActivity.openActivity = this;
			MainActivity.sqlDrag = true;
			qid = Intent.GetIntExtra ("qid1", -1);
            rev = Intent.GetIntExtra("rev", -1);
            nightmode = Intent.GetIntExtra("nightmode", -1);
            fullscreen = Intent.GetIntExtra("fullscreen", -1);
            glbexamType = Intent.GetIntExtra("glbexamType", -1);

            TextView txtQid = FindViewById<TextView>(Resource.Id.txtQid);
			txtQid.Text = "Question ID: " + qid.ToString ();
            Button cmdCls = FindViewById<Button>(Resource.Id.cmdClose2);
			cmdCls.Click+=cmdClose_Click;

            Button cmdReset = FindViewById<Button>(Resource.Id.cmdReset);
            cmdReset.Click += cmdReset_Click;

            Button cmdShow= FindViewById<Button>(Resource.Id.cmdShowAns);
            cmdShow.Click += cmdShow_Click;

            // Size resources are read here and cached in fields so that every builder, Show and
            // Reset use the same dimensions.
            pix = Resources.GetInteger(Resource.Integer.TextSizeLarge);
            bwidth1 = Resources.GetInteger(Resource.Integer.ButtonWidth);
            scale= Resources.DisplayMetrics.Density;
            bwidth = (int)(bwidth1 * scale);
            bheight1 = Resources.GetInteger(Resource.Integer.ButtonHeight);
            bheight = (int)(bheight1 * scale);

            // Only 0 clears fullscreen; any other value, including the -1 default, turns it on.
            if (fullscreen==0){
                Window.ClearFlags(WindowManagerFlags.Fullscreen);
            } else{
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            }

            scrollv = FindViewById<ScrollView>(Resource.Id.scrollView);

            Lmain1 = FindViewById<TableLayout>(Resource.Id.TblMain1);

            // Light palette: white backgrounds and black id text. The dark branch below paints the
            // containers black and the id text white.
            if (nightmode == 0)
            {
                LinearLayout Lsplash1 = FindViewById<LinearLayout>(Resource.Id.splash);
                Lsplash1.SetBackgroundColor(Color.White);
                TableLayout Lmain = FindViewById<TableLayout>(Resource.Id.TblMain1);
                Lmain.SetBackgroundColor(Color.White);
                scrollv.SetBackgroundColor(Color.White);
                TableLayout Lmain2 = FindViewById<TableLayout>(Resource.Id.TblMain2);
                Lmain2.SetBackgroundColor(Color.White);
                LinearLayout L2 = FindViewById<LinearLayout>(Resource.Id.linearLayout1);
                L2.SetBackgroundColor(Color.White);

                TableLayout laylow = FindViewById<TableLayout>(Resource.Id.TblLayoutlower);
                laylow.SetBackgroundColor(Color.White);
                TextView txtQid1 = FindViewById<TextView>(Resource.Id.txtQid);
                txtQid1.SetTextColor(Color.Black);
            }
            else
            {
                LinearLayout Lsplash1 = FindViewById<LinearLayout>(Resource.Id.splash);
                Lsplash1.SetBackgroundColor(Color.Black);

				ScrollView  Lmain = FindViewById<ScrollView >(Resource.Id.scrollView);
                Lmain.SetBackgroundColor(Color.Black);
				LinearLayout  Lmain2 = FindViewById<LinearLayout >(Resource.Id.linearLayout1);
                Lmain2.SetBackgroundColor(Color.Black);
				TableLayout laylow = FindViewById<TableLayout>(Resource.Id.TblLayoutlower);
                laylow.SetBackgroundColor(Color.Black);
                TableLayout Lmain1 = FindViewById<TableLayout>(Resource.Id.TblMain1);
                Lmain1.SetBackgroundColor(Color.Black);
                TableLayout Lmain22 = FindViewById<TableLayout>(Resource.Id.TblMain2);
                Lmain22.SetBackgroundColor(Color.Black);
                TextView txtQid1 = FindViewById<TextView>(Resource.Id.txtQid);
                txtQid1.SetTextColor(Color.White);
            }

            // Distinct non-"NA" texts; e.g. questions A, A, B, NA count as 2.
            Qoptions = GetDragQuesOptionsNum (qid);
			Aoptions = GetDragAnsOptionsNum (qid);
			// Equal counts: each question pairs with one answer row and AnsRand holds the shuffled
			// position of each row.
			if (Qoptions == Aoptions) {
				int total = Qoptions;

				// Review mode shows saved results read-only, so Show and Reset are disabled and
				// the review caption is made visible.
				if (rev == 1) {
                    GenerateQuestions1(total, qid);
                    cmdShow.Enabled = false;
					cmdReset.Enabled = false;
					cmdCls.Text = "Close";
					FindViewById<TextView> (Resource.Id.txtReview).Visibility = Android.Views.ViewStates.Visible;

				} else {
				// An AnsRand of 0 on answer row 1 is taken to mean the question has not been
				// shuffled yet; the shuffle is written to the database, so reopening keeps the
				// same order.
				if (GetCorrectDragAns1 (qid, 1) == 0)
					RandomizeQuestions (total, qid);
				GenerateQuestions (total, qid);
				}

			} else if (Qoptions < Aoptions) {
				if (rev == 1) {
					GenerateQuestionsUnEven1 (Qoptions,Aoptions,qid);
					cmdShow.Enabled = false;
					cmdReset.Enabled = false;
					cmdCls.Text = "Close";
					FindViewById<TextView> (Resource.Id.txtReview).Visibility = Android.Views.ViewStates.Visible;
				} else {
					GenerateQuestionsUnEven (Qoptions,Aoptions, qid);
				}
			}
            // Exam types 1 and 2 disable Show in both modes, after the branches above have set up
            // the buttons.
            if (glbexamType == 1 || glbexamType == 2)
            {
                cmdShow.Enabled = false;
            }

        }
		/// <summary>
		/// Builds the answering layout when answers outnumber questions: one row per answer, a
		/// draggable question tile in the first qtotal rows and an empty spacer in the rest.
		/// </summary>
		public void GenerateQuestionsUnEven(int qtotal,int atotal, int tempqid){
			

			// DISTINCT without ORDER BY, so the tile order is whatever order SQLite returns; "NA"
			// is not filtered here, and only the first qtotal entries are used.
			List<string> qvalues = GetQValues (tempqid);
			// Each tile's Tag is the lowest AnsSrno carrying that question text; a drop saves it
			// as AnsSel, and GetQuestionBySrno turns it back into text.
			int[] qsrnos = new int[qtotal];
			for (int j = 0; j < qtotal; j++) {
				qsrnos [j] = GetSrNoValue (tempqid, qvalues [j].Trim ());
			}
			TableLayout Lmain1 = FindViewById<TableLayout>(Resource.Id.TblMain1);
			// Question tiles get ids 1..n and answer targets get ids 11..n+10; Show, Reset and
			// closing find targets through the +10 offset, and the two ranges stay apart for up to
			// ten rows.
			for (int i = 1; i <= atotal; i++) {
				TableRow row = new TableRow (this);
				txtQ = new TextView (this);
				txtA = new TextView (this);

				TextView txtdummy = new TextView (this);
				if (i <= qtotal) {
					string ques = qvalues [i-1];
					string ans = GetDragAns (qid, i);
					// A nonzero AnsSel is a saved earlier drop, so the target shows that
					// question's text in blue instead of its answer.
					int aval = GetDragAnsSel(qid,i);

					txtdummy.SetWidth (40);
					txtdummy.SetHeight (40);
					txtQ.Text = ques;
					txtQ.SetPadding(5,5,5,5);
                    txtQ.SetWidth (bwidth);
                    txtQ.SetHeight (bheight);
					txtQ.Tag = qsrnos [i-1];
					txtQ.Id = i;
					txtQ.SetTextSize (ComplexUnitType.Sp, pix );

					if (nightmode == 0) 
						txtQ.SetBackgroundColor (Color.Gray);
					else
						txtQ.SetBackgroundColor (Color.White);
					// Only question tiles get the touch listener, so only they can start a drag.
					txtQ.SetOnTouchListener (this);
					if (aval == 0) {
						txtA.Text = ans;
						txtA.SetPadding (5, 5, 5, 5);

						txtA.Id = i + 10;
						txtA.SetWidth (bwidth);
						txtA.SetHeight (bheight);
						txtA.SetTextSize (ComplexUnitType.Sp, pix );

						txtA.SetBackgroundColor (Color.LightGray);

						// Only answer targets listen for drags, so drops land only on the
						// right-hand column.
						txtA.SetOnDragListener (this);
					} else {
						string sel = GetQuestionBySrno (qid, aval);
						txtA.Text = sel;
						txtA.SetPadding (5, 5, 5, 5);

						txtA.Id = i + 10;
						txtA.SetWidth (bwidth);
						txtA.SetHeight (bheight);
						txtA.SetTextSize (ComplexUnitType.Sp, pix );

						txtA.SetBackgroundColor (Color.LightBlue);

						txtA.SetOnDragListener (this);
					}
					row.SetPadding (5, 5, 5, 5);
					row.AddView (txtQ, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
					row.AddView (txtdummy, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
					row.AddView (txtA, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

					Lmain1.AddView (row);


				} else {
					// Spacer that fills the question column in rows that have an answer but no
					// question.
					TextView txts = new TextView(this);
					txts.SetWidth (40);
					txts.SetHeight (40);
					string ans = GetDragAns (qid, i);
					int aval = GetDragAnsSel(qid,i);
					txtdummy.SetWidth (40);
					txtdummy.SetHeight (40);
					if (aval == 0) {
						txtA.Text = ans;
						txtA.SetPadding (5, 5, 5, 5);

						txtA.Id = i + 10;
						txtA.SetWidth (bwidth);
						txtA.SetHeight (bheight);
						txtA.SetTextSize (ComplexUnitType.Sp, pix );

						txtA.SetBackgroundColor (Color.LightGray);

						txtA.SetOnDragListener (this);
					} else {

						string sel = GetQuestionBySrno (qid, aval);
						txtA.Text = sel;
						txtA.SetPadding (5, 5, 5, 5);

						txtA.Id = i + 10;
						txtA.SetWidth (bwidth);
						txtA.SetHeight (bheight);
						txtA.SetTextSize (ComplexUnitType.Sp, pix );

						txtA.SetBackgroundColor (Color.LightBlue);

						txtA.SetOnDragListener (this);
					}
					row.SetPadding (5, 5, 5, 5);
					row.AddView (txts, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
					row.AddView (txtdummy, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
					row.AddView (txtA, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

					Lmain1.AddView (row);

				}
			}
		}

        /// <summary>
        /// Review form of the uneven layout: no touch or drag listeners are set, and each target is
        /// coloured green when it matches, red when it is wrong or empty.
        /// </summary>
        public void GenerateQuestionsUnEven1(int qtotal, int atotal, int tempqid)
        {


            // Same unordered DISTINCT list as the answering layout, so the left column is for
            // display only and grading does not depend on it.
            List<string> qvalues = GetQValues(tempqid);
            TableLayout Lmain1 = FindViewById<TableLayout>(Resource.Id.TblMain1);
            for (int i = 1; i <= atotal; i++)
            {
                TableRow row = new TableRow(this);
                txtQ = new TextView(this);
                txtA = new TextView(this);

                TextView txtdummy = new TextView(this);
                if (i <= qtotal)
                {
                    string ques = qvalues[i - 1];
                    string ans = GetDragAns(qid, i);
                    int aval = GetDragAnsSel(qid, i);

                    txtdummy.SetWidth(40);
                    txtdummy.SetHeight(40);
                    txtQ.Text = ques;
                    txtQ.SetPadding(5, 5, 5, 5);
                    txtQ.SetWidth(bwidth);
                    txtQ.SetHeight(bheight);
                    txtQ.Tag = i;
                    txtQ.Id = i;
                    txtQ.SetTextSize(ComplexUnitType.Sp, pix);

                    if (nightmode == 0)
                        txtQ.SetBackgroundColor(Color.Gray);
                    else
                        txtQ.SetBackgroundColor(Color.White);


                    // AnsSel 0 means nothing was dropped on this target, which review counts as
                    // wrong.
                    if (aval == 0)
                    {
                        txtA.Text = ans;
                        txtA.SetPadding(5, 5, 5, 5);

                        txtA.Id = i + 10;
                        txtA.SetWidth(bwidth);
                        txtA.SetHeight(bheight);
                        txtA.SetTextSize(ComplexUnitType.Sp, pix);

                        txtA.SetBackgroundColor(Color.Red);

                    }
                    else
                    {
                        // Texts are compared rather than numbers because one question text can sit
                        // on several AnsSrno rows; e.g. "X" on rows 2 and 4, with AnsSel 2 saved
                        // on row 4, gives equal texts and turns row 4 green.
                        int srnogiven = GetDragAnsSel(qid, i);
                        string ques1 = GetCorrectAnsText(qid, i);
                        string sel2 = GetCorrectAnsText(qid, srnogiven);

                        if (ques1.Trim() == sel2.Trim())
                        {
                            txtA.Text = sel2;
                            txtA.SetPadding(5, 5, 5, 5);

                            txtA.Id = i + 10;
                            txtA.SetWidth(bwidth);
                            txtA.SetHeight(bheight);
                            txtA.SetTextSize(ComplexUnitType.Sp, pix);

                            txtA.SetBackgroundColor(Color.LightGreen);

                        }
                        else
                        {
                            txtA.Text = sel2;
                            txtA.SetPadding(5, 5, 5, 5);

                            txtA.Id = i + 10;
                            txtA.SetWidth(bwidth);
                            txtA.SetHeight(bheight);
                            txtA.SetTextSize(ComplexUnitType.Sp, pix);
                            txtA.SetBackgroundColor(Color.Red);
                        }
                    }
                    row.SetPadding(5, 5, 5, 5);
                    row.AddView(txtQ, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
                    row.AddView(txtdummy, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
                    row.AddView(txtA, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

                    Lmain1.AddView(row);


                }
                else
                {
                    TextView txts = new TextView(this);
                    txts.SetWidth(40);
                    txts.SetHeight(40);
                    string ans = GetDragAns(qid, i);
                    int aval = GetDragAnsSel(qid, i);

                    txtdummy.SetWidth(40);
                    txtdummy.SetHeight(40);
                    if (aval == 0)
                    {
                        txtA.Text = ans;
                        txtA.SetPadding(5, 5, 5, 5);

                        txtA.Id = i + 10;
                        txtA.SetWidth(bwidth);
                        txtA.SetHeight(bheight);
                        txtA.SetTextSize(ComplexUnitType.Sp, pix);

                        txtA.SetBackgroundColor(Color.Red);

                    }
                    else
                    {
                        int srnogiven = GetDragAnsSel(qid, i);
                        string ques1 = GetCorrectAnsText(qid, i);
                        string sel2 = GetCorrectAnsText(qid, srnogiven);

                        if (ques1.Trim() == sel2.Trim())
                        {
                            txtA.Text = sel2;
                            txtA.SetPadding(5, 5, 5, 5);

                            txtA.Id = i + 10;
                            txtA.SetWidth(bwidth);
                            txtA.SetHeight(bheight);
                            txtA.SetTextSize(ComplexUnitType.Sp, pix);

                            txtA.SetBackgroundColor(Color.LightGreen);

                        }
                        else
                        {
                            txtA.Text = sel2;
                            txtA.SetPadding(5, 5, 5, 5);

                            txtA.Id = i + 10;
                            txtA.SetWidth(bwidth);
                            txtA.SetHeight(bheight);
                            txtA.SetTextSize(ComplexUnitType.Sp, pix);

                            txtA.SetBackgroundColor(Color.Red);
                        }

                    }
                    row.SetPadding(5, 5, 5, 5);
                    row.AddView(txts, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
                    row.AddView(txtdummy, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
                    row.AddView(txtA, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

                    Lmain1.AddView(row);

                }
            }

            // Second table lists the correct pairing for every answer row: the question and answer
            // stored on the same AnsSrno.
            TableLayout Lmain2 = FindViewById<TableLayout>(Resource.Id.TblMain2);
            for (int i = 1; i <= atotal; i++)
            {
                TableRow row = new TableRow(this);
                txtQ = new TextView(this);
                txtA = new TextView(this);
                TextView txtdummy1 = new TextView(this);
                string ques = GetQuestionBySrno(qid, i);

                string ans = GetDragAns(qid, i);
                int aval = GetDragAnsSel(qid, i);

                txtdummy1.SetWidth(40);
                txtdummy1.SetHeight(40);
                txtQ.Text = ques;
                txtQ.SetPadding(5, 5, 5, 5);
                txtQ.SetWidth(bwidth);
                txtQ.SetHeight(bheight);
                txtQ.Tag = i;
                txtQ.Id = i;
                txtQ.SetTextSize(ComplexUnitType.Sp, pix);

                if (nightmode == 0)
                    txtQ.SetBackgroundColor(Color.Gray);
                else
                    txtQ.SetBackgroundColor(Color.White);



                txtA.Text = ans;
                txtA.SetPadding(5, 5, 5, 5);

                txtA.Id = i + 10;
                txtA.SetWidth(bwidth);
                txtA.SetHeight(bheight);
                txtA.SetTextSize(ComplexUnitType.Sp, pix);

                txtA.SetBackgroundColor(Color.LightGray);

                row.SetPadding(5, 5, 5, 5);
                row.AddView(txtQ, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
                row.AddView(txtdummy1, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
                row.AddView(txtA, new TableRow.LayoutParams(TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

                Lmain2.AddView(row);


            }

        }

        /// <summary>
        /// Returns each distinct question text of the question in reader order, with an empty list
        /// when no rows match.
        /// </summary>
        public static List<string> GetQValues(int qid)
		{
			List<string> qvalues = new List<string> ();

			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT DISTINCT Question FROM DragNDrop WHERE Qid=@qid";


				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));

				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					while (reader.Read ()) {
						qvalues.Add (reader ["Question"].ToString ());
					}
				}
			}

			return qvalues;
		}


		/// <summary>
		/// Fills every target with its correct question and sets the Tag, so closing afterwards
		/// saves a fully correct AnsSel set.
		/// </summary>
		private void cmdShow_Click(object sender, EventArgs e){

			if (Qoptions == Aoptions) {
				for (int i = 1; i <=Qoptions ; i++) {
					// Even layout: the Tag is the row's AnsRand, matching the shuffled position
					// GenerateQuestions puts on the tiles.
					string ansText = GetCorrectDragAns (qid, i);
					int val = GetCorrectDragAns1 (qid, i);
					TextView v = FindViewById<TextView> (i + 10);

					v.Text = ansText;
					v.SetTextSize (ComplexUnitType.Sp, pix);
					v.SetBackgroundColor (Color.LightBlue);
					v.Tag = val;
					v.SetOnDragListener (this);
				}
			}else if (Qoptions < Aoptions) {
				for (int i = 1; i <=Aoptions ; i++) {
					string ansText = GetCorrectDragAns (qid, i);
					// Uneven layout: the Tag is the lowest AnsSrno of the text, matching the
					// qsrnos tags on the tiles.
					int val = GetSrNoValue (qid, ansText.Trim());
					TextView v = FindViewById<TextView> (i + 10);
					v.Text = ansText;
					v.SetTextSize (ComplexUnitType.Sp, pix);
					v.SetBackgroundColor (Color.LightBlue);
					v.Tag = val;
					v.SetOnDragListener (this);
				}
			}
		}
		/// <summary>
		/// Restores every target to its answer text and clears the Tags, so closing saves nothing
		/// from them; the database side clears Attempted and all AnsSel, while AnsRand is left
		/// alone and the shuffle survives.
		/// </summary>
		private void cmdReset_Click(object sender, EventArgs e){
			for (int i = 1; i <= Aoptions ; i++) {
				string ansText = GetDragAns(qid, i);
				TextView v = FindViewById<TextView> (i + 10);
				v.Text = ansText;
				v.SetTextSize (ComplexUnitType.Sp, pix);
				v.SetBackgroundColor (Color.LightGray);
				v.Tag = null;
				v.SetOnDragListener (this);
			}

			ResetAttempted (qid);
			ResetAnsSelDragnDrop (qid);

		}

		/// <summary>
		/// Assigns answer rows 1..total a random permutation of 1..total in AnsRand by redrawing
		/// until a number is unused; e.g. with total 3, drawing 2 gives row 1 value 2, a second 2
		/// is rejected, and so on until row 3 can only take the remaining number.
		/// </summary>
		private void RandomizeQuestions(int total, int qid){
			
			int i = 1;

			while (i <= total) {
				int rndno = new Random ().Next (1, total+1);

				// A count of 0 means no row holds this AnsRand yet; this relies on AnsRand values
				// not already occupying 1..total, or no draw would be accepted.
				if (CheckDragDropQues (rndno, qid) == 0) {
					updateDragNDrop (rndno, qid, i);
					i++;
				}
			}
		}


		/// <summary>
		/// Builds the even answering layout: row i shows the question whose AnsRand is i, tagged i,
		/// beside the answer of AnsSrno i, so saved AnsSel values are shuffled positions.
		/// </summary>
		private void GenerateQuestions(int total, int qid){

            TableLayout Lmain1 = FindViewById<TableLayout>(Resource.Id.TblMain1);

            for (int i = 1; i <= total; i++) {
				TableRow row = new TableRow (this);
				txtQ = new TextView (this);
				txtA = new TextView (this);

				TextView txtdummy = new TextView (this);

				string ques = GetDragQues (qid, i);
				string ans = GetDragAns (qid, i);
				int aval = GetDragAnsSel(qid,i);

				txtdummy.SetWidth (40);
				txtdummy.SetHeight (40);
				txtQ.Text = ques;
				txtQ.SetPadding(5,5,5,5);
                txtQ.SetWidth (bwidth);
                txtQ.SetHeight (bheight);
				txtQ.Tag = i;
				txtQ.Id = i;
				txtQ.SetTextSize (ComplexUnitType.Sp, pix );

				if (nightmode == 0)
					txtQ.SetBackgroundColor (Color.Gray);
				else
					txtQ.SetBackgroundColor (Color.White);
				txtQ.SetOnTouchListener (this);


				if (aval == 0) {
					txtA.Text = ans;
					txtA.SetPadding (5, 5, 5, 5);

					txtA.Id = i + 10;
					txtA.SetWidth (bwidth);
					txtA.SetHeight (bheight);
					txtA.SetTextSize (ComplexUnitType.Sp, pix );

					txtA.SetBackgroundColor (Color.LightGray);

					txtA.SetOnDragListener (this);
				} else {
					// Resolves the saved AnsRand back to its question, e.g. AnsSel 3 shows the
					// question whose AnsRand is 3.
					string sel = GetDragQues (qid, aval);
					txtA.Text = sel;
					txtA.SetPadding (5, 5, 5, 5);

					txtA.Id = i + 10;
					txtA.SetWidth (bwidth);
					txtA.SetHeight (bheight);
					txtA.SetTextSize (ComplexUnitType.Sp, pix );

					txtA.SetBackgroundColor (Color.LightBlue);

					txtA.SetOnDragListener (this);
				}
				row.SetPadding (5, 5, 5, 5);
				row.AddView (txtQ, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				row.AddView (txtdummy, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				row.AddView (txtA, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

				Lmain1.AddView (row);
			}
		}

		/// <summary>
		/// Review form of the even layout: a target is green when its saved AnsSel equals its own
		/// AnsRand, red when it differs or is 0, with the correct pairs listed below.
		/// </summary>
		private void GenerateQuestions1(int total, int qid){

			TableLayout Lmain1 = FindViewById<TableLayout>(Resource.Id.TblMain1);

			for (int i = 1; i <= total; i++) {
				TableRow row = new TableRow (this);
				txtQ = new TextView (this);
				txtA = new TextView (this);

				TextView txtdummy = new TextView (this);

				string ques = GetDragQues (qid, i);
				string ans = GetDragAns (qid, i);
				int aval = GetDragAnsSel(qid,i);

				txtdummy.SetWidth (40);
				txtdummy.SetHeight (40);
				txtQ.Text = ques;
				txtQ.SetPadding(5,5,5,5);
                txtQ.SetWidth (bwidth);
                txtQ.SetHeight (bheight);
				txtQ.Tag = i;
				txtQ.Id = i;
				txtQ.SetTextSize (ComplexUnitType.Sp, pix );

				if (nightmode == 0)
					txtQ.SetBackgroundColor (Color.Gray);
				else
					txtQ.SetBackgroundColor (Color.White);


				if (aval == 0) {
					txtA.Text = ans;
					txtA.SetPadding (5, 5, 5, 5);

					txtA.Id = i + 10;
					txtA.SetWidth (bwidth);
					txtA.SetHeight (bheight);
					txtA.SetTextSize (ComplexUnitType.Sp, pix );

					txtA.SetBackgroundColor (Color.Red);

				} else {
					int[] tempsr = GetDragAnsSel1 (qid, i);

					// Equal values mean the dropped tile's position is this row's own position;
					// e.g. row 2 with AnsRand 3 is correct only when the tile tagged 3 was dropped
					// on it.
					if (tempsr [0] == tempsr [1]) {
						string sel = GetDragQues (qid, tempsr [0]);
						txtA.Text = sel;
						txtA.SetPadding (5, 5, 5, 5);

						txtA.Id = i + 10;
						txtA.SetWidth (bwidth);
						txtA.SetHeight (bheight);
						txtA.SetTextSize (ComplexUnitType.Sp, pix );

						txtA.SetBackgroundColor (Color.LightGreen);

					} else {
						string sel = GetDragQues (qid, tempsr [0]);
						txtA.Text = sel;
						txtA.SetPadding (5, 5, 5, 5);

						txtA.Id = i + 10;
						txtA.SetWidth (bwidth);
						txtA.SetHeight (bheight);
						txtA.SetTextSize (ComplexUnitType.Sp, pix );

						txtA.SetBackgroundColor (Color.Red);
					}

				}


				row.SetPadding (5, 5, 5, 5);
				row.AddView (txtQ, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				row.AddView (txtdummy, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				row.AddView (txtA, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				Lmain1.AddView (row);
			}

			// Lists each AnsSrno's own question and answer, which is the correct pairing.
			TableLayout Lmain2 = FindViewById<TableLayout>(Resource.Id.TblMain2);
			for (int i = 1; i <= total; i++) {
				TableRow row = new TableRow (this);
				txtQ = new TextView (this);
				txtA = new TextView (this);
				TextView txtdummy1 = new TextView (this);

				string ques = GetDragQues1 (qid, i);
				string ans = GetDragAns (qid, i);

				txtdummy1.SetWidth (40);
				txtdummy1.SetHeight (40);
				txtQ.Text = ques;
				txtQ.SetPadding(5,5,5,5);
                txtQ.SetWidth (bwidth);
                txtQ.SetHeight (bheight);
				txtQ.Tag = i;
				txtQ.Id = i;
				txtQ.SetTextSize (ComplexUnitType.Sp, pix );

				if (nightmode == 0)
					txtQ.SetBackgroundColor (Color.Gray);
				else
					txtQ.SetBackgroundColor (Color.White);
				
				txtA.Text = ans;
				txtA.SetPadding (5, 5, 5, 5);

				txtA.Id = i + 10;
				txtA.SetWidth (bwidth);
				txtA.SetHeight (bheight);
				txtA.SetTextSize (ComplexUnitType.Sp, pix );

				txtA.SetBackgroundColor (Color.LightGray);

				row.SetPadding (5, 5, 5, 5);
				row.AddView (txtQ, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				row.AddView (txtdummy1, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));
				row.AddView (txtA, new TableRow.LayoutParams (TableRow.LayoutParams.FillParent, TableRow.LayoutParams.WrapContent));

				Lmain2.AddView (row);


			}

		
		}

		//android.view.View.IOnTouchListener
		public bool OnTouch (View v, MotionEvent e)
		{
			 // A finger down starts the drag at once; the tile itself is passed as local state so
			 // OnDrag can read its text and Tag, and the clip data stays empty.
			 if (e.Action == MotionEventActions.Down)
            {                               
                var data = ClipData.NewPlainText ("", "");
               
                var shadowBuilder = new View.DragShadowBuilder (v);
               
                v.StartDrag (data, shadowBuilder, v, 0);

                oldY = e.RawY;
            }

			// Returning true consumes every touch on the tile.
			return true;
		}

		//android.view.View.IOnDragListener
		public bool OnDrag (View v, DragEvent e)
		{
			 // A drop overwrites the target with the dragged tile's text and Tag; later drops
			 // replace earlier ones, and the Tag is what closing saves.
			 if (e.Action == DragAction.Drop)
            {
              
                var dragged = (TextView)e.LocalState;

                var txt = (TextView)v;

                txt.Text = dragged.Text;
                txt.SetBackgroundColor (Color.LightBlue);

                txt.Tag = dragged.Tag; 
            }
            else if(e.Action == DragAction.Location)
            {
                
                // Position within the view receiving the event, shifted up by 10; within 50 px of
                // the top the scroll view moves up 30 px, and within 50 px of its height it moves
                // down, e.g. y 20 scrolls up.
                var y = Math.Round(e.GetY()) - 10 ; //getY(); is movement detection error correction.

                var scrollArea = 50;

                if(y < scrollArea){
                    scrollv.ScrollBy (0, -30);
                }
                if (y+scrollArea > scrollv.Height)
                {
                    scrollv.ScrollBy (0, 30);
                }

            }

			// Runs for every drag event delivered to a target, not only drops, and marks the
			// question attempted.
			UpdateAttempted (qid);

			// Returning true on the drag-start event is what keeps Android delivering later events
			// of this drag, including the drop, to the listener.
			return true;
		}


		/// <summary>
		/// Grades the saved AnsSel values and clears the Incorrect flag only when every counted row
		/// matches; callers must save the Tags first, because it reads from the database.
		/// </summary>
		public void updateIncorrect(int qid){
			if (Qoptions == Aoptions) {
				int corr = 0;
				for (int i = 1; i <= Qoptions; i++) {
					// Even branch: takes the AnsSel stored on the row whose AnsRand is i and
					// compares the question at AnsSrno i with the question at AnsSrno equal to
					// that AnsSel.
					int val = GetDragAnsSelIncorrect (qid, i);
					string sel1 = GetQuestionBySrno (qid, i);
					string sel2 = GetCorrectDragAns (qid, val);
					if (sel1.Trim() == sel2.Trim()) {
						corr++;
					}
				}//End for loop
				// Aoptions equals Qoptions in this branch, so a single mismatched row sets the
				// flag.
				if (corr == Aoptions) {
					RemoveInCorrectFlag (qid);
				} else {
					SetIncorrectFlag (qid);
				}
			} else if (Qoptions < Aoptions) {
				int corr = 0;
				for (int i = 1; i <= Aoptions; i++) {
					// Uneven branch: row i counts when the question text at AnsSrno i equals the
					// text at the saved AnsSel; e.g. AnsSel 2 on row 4 counts when both rows hold
					// "X".
					int val = GetDragAnsSel (qid, i);
					string sel1 = GetCorrectAnsText (qid, i);
					string sel2 = GetCorrectAnsText (qid, val);
					if (sel1.Trim() == sel2.Trim()) {
						corr++;
					}
				}//End for loop
				if (corr == Aoptions) {
					RemoveInCorrectFlag (qid);
				} else {
					SetIncorrectFlag (qid);
				}
			}

		}

		/// <summary>
		/// Same sequence as cmdClose: save the drops, grade outside review, then close this
		/// connection and reopen the caller's one before finishing.
		/// </summary>
		public override void OnBackPressed(){
			
			for (int j = 1; j <= Aoptions; j++) {
				TextView t1 = FindViewById<TextView>(j + 10);
				// A null Tag means the target was never dropped on or was reset, so its stored
				// AnsSel stays as it is.
				if (t1.Tag != null) {
					// The Tag holds a boxed number, so it is read back through its string form.
					int val = int.Parse (t1.Tag.ToString ());
					updateDragNDropAnsSel (qid, j, val);
				}
			}

			if (rev != 1) {
				// Grading runs after saving because it reads AnsSel from the database.
				updateIncorrect (qid);
			}


			// Closed only after every query is done, since the static helpers all use it.
			connection.Close ();
			MainActivity.sqlDrag = false;

			// Review returns to the review screen's connection; otherwise MainActivity's
			// connection is reopened and marked active.
			if (rev == 1) {
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
				MainActivity.sqlmain = true;
			}
			Finish ();
		}

		/// <summary>
		/// Close-button path; any change made here should also be made in OnBackPressed.
		/// </summary>
		private void cmdClose_Click(object sender, EventArgs e){

			for (int j = 1; j <=Aoptions; j++) {
	            	TextView t1 = FindViewById<TextView>(j+10);
					if(t1.Tag!= null){
	            		int val = int.Parse(t1.Tag.ToString ());
	            		updateDragNDropAnsSel(qid,j,val);
	                }          	
	    	}
			
			if (rev != 1) {
				updateIncorrect (qid);
			}
			connection.Close ();
			MainActivity.sqlDrag = false;
			if (rev == 1) {
				ExamReviewQues.connection.Open ();
			} else {
				MainActivity.connection.Open ();
				MainActivity.sqlmain = true;
			}
			Finish ();
		}

		/// <summary>
		/// Counts distinct question texts, with "NA" left out of the count.
		/// </summary>
		public static int GetDragQuesOptionsNum(int qid)
		{

			string na = "NA";
			int total = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT COUNT(DISTINCT Question) FROM DragNDrop WHERE Qid=@qid AND Question !=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", na));
				total = Convert.ToInt32 (cmd.ExecuteScalar ());
			}

			return total;
		}

		/// <summary>
		/// Same count for the answer column; comparing it with the question count picks the even or
		/// uneven layout.
		/// </summary>
		public static int GetDragAnsOptionsNum(int qid)
		{

			string na = "NA";
			int total = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT COUNT(DISTINCT Answer) FROM DragNDrop WHERE Qid=@qid AND Answer !=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", na));
				total = Convert.ToInt32 (cmd.ExecuteScalar ());
			}

			return total;
		}

		/// <summary>
		/// Question text of row AnsSrno sr; the first row is read without checking Read's result,
		/// so a matching row is expected.
		/// </summary>
		public static string GetCorrectDragAns(int qid, int sr)
		{

			string ans = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Question FROM DragNDrop WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans = reader ["Question"].ToString ();
				}

			}
			return ans;
		}

		/// <summary>
		/// Gets the correct drag answer in randomized value.
		/// </summary>
		/// <returns>The correct drag answer.</returns>
		/// <param name="qid">Qid.</param>
		/// <param name="sr">Sr.</param>
		public static int GetCorrectDragAns1(int qid, int sr)
		{

			// Shuffled position of row AnsSrno sr; 0 is read by OnCreate as not yet shuffled.
			int ans = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT AnsRand FROM DragNDrop WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans =int.Parse (reader ["AnsRand"].ToString ());
				}

			}
			return ans;
		}

		/// <summary>
		/// Lowest AnsSrno holding this question text; e.g. "X" on rows 2 and 4 gives 2.
		/// </summary>
		public static int GetSrNoValue(int qid, string question)
		{
			int total = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Min(AnsSrNo) FROM DragNDrop WHERE Question=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", question));
				total = Convert.ToInt32 (cmd.ExecuteScalar ());
			}

			return total;
		}

		/// <summary>
		/// Looks a question up by shuffled position AnsRand instead of by AnsSrno.
		/// </summary>
		public static string GetDragQues(int qid, int sr)
		{

			string ans = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Question FROM DragNDrop WHERE AnsRand=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans = reader ["Question"].ToString ();
				}

			}
			return ans;
		}

		/// <summary>
		/// Answer text of row AnsSrno sr, shown on an empty target and restored by Reset.
		/// </summary>
		public static string GetDragAns(int qid, int sr)
		{

			string ans = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Answer FROM DragNDrop WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans = reader ["Answer"].ToString ();
				}
			}

			return ans;
		}

		/// <summary>
		/// Same query as GetCorrectDragAns, GetCorrectAnsText and GetDragQues1: the question text
		/// on row AnsSrno sr.
		/// </summary>
		public static string GetQuestionBySrno(int qid, int sr)
		{

			string ans = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Question FROM DragNDrop WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans = reader ["Question"].ToString ();
				}
			}

			return ans;
		}

		public static void ResetAttempted(int qid)
		{

			// Attempted is written as the string '0', as UpdateAttempted writes '1'.
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Attempted='0' WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.ExecuteNonQuery ();
			}
		}
		public static void ResetAnsSelDragnDrop(int qid){
			// AnsSel 0 is what the builders treat as an empty target.
			int sel = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE DragNDrop SET AnsSel=@sel WHERE Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@sel", sel));
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.ExecuteNonQuery ();
			}
		}

		/// <summary>
		/// Number of rows already holding this AnsRand; 0 means the value is still free for
		/// RandomizeQuestions.
		/// </summary>
		public static int CheckDragDropQues(int randnum, int qid){
			int total = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE QId=@tempqid AND AnsRand=@randnum";
				cmd.Parameters.Add (new SqliteParameter ("@tempqid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@randnum", randnum));
				total = Convert.ToInt32 (cmd.ExecuteScalar ());
			}
			return total;
		}

		/// <summary>
		/// Writes one shuffled position onto row AnsSrno i.
		/// </summary>
		public static void updateDragNDrop(int randnum, int qid, int i){
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE DragNDrop SET AnsRand=@randnum WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@randnum", randnum));
				cmd.Parameters.Add (new SqliteParameter ("@i", i));
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));

				cmd.ExecuteNonQuery ();
			}
		}

		/// <summary>
		/// AnsSel looked up by shuffled position AnsRand, not by AnsSrno; used only by the even
		/// grading branch.
		/// </summary>
		public static int GetDragAnsSelIncorrect(int qid, int i){
			int sel = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT AnsSel FROM DragNDrop WHERE QId=@qid AND AnsRand=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", i));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					sel = int.Parse(reader ["AnsSel"].ToString ());
				}
			}
			return sel;
		}

		/// <summary>
		/// Saved drop for row AnsSrno i; 0 means empty, any other value is a Tag saved on close.
		/// </summary>
		public static int GetDragAnsSel(int qid, int i){
			int sel = 0;
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT AnsSel FROM DragNDrop WHERE QId=@qid AND AnsSrno=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", i));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					sel = int.Parse(reader ["AnsSel"].ToString ());
				}
			}
			return sel;
		}

		/// <summary>
		/// Question text of row AnsSrno sr, used by uneven grading and review to compare pairings
		/// by text.
		/// </summary>
		public static  string GetCorrectAnsText(int qid, int sr)
		{

			string ans = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Question FROM DragNDrop WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans = reader ["Question"].ToString ();
				}

			}
			return ans;
		}

		/// <summary>
		/// Returns [AnsSel, AnsRand] of one row from a single query, so review can compare the two
		/// values directly.
		/// </summary>
		public static int[] GetDragAnsSel1(int qid, int i){
			int[] sel = new int[2];
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT AnsSel,AnsRand FROM DragNDrop WHERE QId=@qid AND AnsSrno=@i";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", i));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					sel [0] = int.Parse(reader ["AnsSel"].ToString ());
					sel [1] = int.Parse(reader ["AnsRand"].ToString ());
				}
			}
			return sel;
		}

		/// <summary>
		/// Question text by AnsSrno, used for the correct-pairs table in even review.
		/// </summary>
		public static string GetDragQues1(int qid, int sr)
		{

			string ans = "";
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "SELECT Question FROM DragNDrop WHERE AnsSrno=@i AND Qid=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.Parameters.Add (new SqliteParameter ("@i", sr));
				using (SqliteDataReader reader = cmd.ExecuteReader ()) {
					reader.Read ();
					ans = reader ["Question"].ToString ();
				}

			}
			return ans;
		}

		public static void UpdateAttempted(int qid)
		{

			using (SqliteCommand cmd = connection.CreateCommand ()) {
				// Marks the question attempted; OnDrag calls it on every drag event.
				cmd.CommandText = "UPDATE QuestIds SET Attempted='1' WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.ExecuteNonQuery ();
			}
		}

		public static void RemoveInCorrectFlag(int qid)
		{

			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
				// Incorrect is stored as the string "0" here and "1" in SetIncorrectFlag.
				cmd.Parameters.Add (new SqliteParameter ("@setvalue", "0"));
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.ExecuteNonQuery ();
			}
		}

		public static void SetIncorrectFlag(int qid)
		{

			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
				cmd.Parameters.Add (new SqliteParameter ("@setvalue", "1"));
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));
				cmd.ExecuteNonQuery ();
			}
		}

		/// <summary>
		/// Stores a target's Tag as AnsSel on row AnsSrno i; the close paths pass the target index
		/// j as i, so target j+10 maps to row j.
		/// </summary>
		public static void updateDragNDropAnsSel(int qid, int i, int SelAns){
			using (SqliteCommand cmd = connection.CreateCommand ()) {
				cmd.CommandText = "UPDATE DragNDrop SET AnsSel=@sel WHERE AnsSrno=@i AND Qid=@qid";

				cmd.Parameters.Add (new SqliteParameter ("@sel", SelAns));
				cmd.Parameters.Add (new SqliteParameter ("@i", i));
				cmd.Parameters.Add (new SqliteParameter ("@qid", qid));

				cmd.ExecuteNonQuery ();
			}
		}
	}
}

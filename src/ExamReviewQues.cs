using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Util;
using Mono.Data.Sqlite;       //for working with the sqlite database
using System.IO;
using System.Collections.Generic;
namespace CCNA
{
  //This activity class is for screen which will allow user to review exam questions. User is allowed to save notes.

	[Activity (Label = "Review Questions", MainLauncher = false, Icon = "@drawable/se",Theme = "@android:style/Theme.Light",ConfigurationChanges = (Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize))]			
	public class ExamReviewQues : Activity
    {

		string dbPath = System.IO.Path.Combine (System.Environment.GetFolderPath (System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");//for SQLite dbpath
		/// <summary>
		/// Static so the query helpers and child screens can reach it. It is closed before each
		/// child screen starts; DragNDropActivity2 reopens it on leaving in review mode.
		/// </summary>
		public static SqliteConnection connection;// to connect to SQLite DB
		/// <summary>
		/// serialnumber and qindex start at 1 and change together. serialnumber is displayed;
		/// qindex looks up the QId.
		/// </summary>
		int serialnumber = 1;   //to keep track of Serial Number of questions
        int totQues;           //to keep track of total number of questions
        int RecAnsSel;         //used check answer status for simple radio and checkbox buttons
        int rdoSelected;          // to store index value of answer selected for simple radio buttons
        int qid;               //used for qid
        int qindex;            //used for setting index of the question
        int[] ckSelected;      //to store index values of selected answer options for simple checkbox buttons
        string ExName;          //store name of exam in exam screen
        string qType;          //for keeping track of the question type
        string qImage;         //to store name of image 
        int OptionsNum;        //to store number of options of the question
        int qans = 0;          // to keep track if the question has been answered correctly
        // 0 representes correct, 1 representes wrong and 2 representes unanswered
        Button ckNotesTemp;    //button for notes
        ImageButton cmdFullScreen;
        TextView txtStatus;    //for status of question- right/wrong/incomp
        public float scale;    //scale of device
        public int pix;       // variable to store configuration wise text size
		int NightMode;		//for Day/Night mode
		int fullscreen;		//for fullscreen mode

        
		/// <summary>
		/// Opens the database, reads the exam name and question count, applies the stored night and
		/// full-screen modes, then shows the first question. NightmodeOn and NightmodeOff already
		/// populate the screen, so the final call fills it a second time.
		/// </summary>
		protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            // Set our view from the "main" layout resource
            SetContentView (Resource.Layout.examreviewques);
            connection = new SqliteConnection("Data Source=" + dbPath);
          
            connection.Open();        //opens the exam db

            txtStatus = FindViewById<TextView>(Resource.Id.txtStatus);
            ExName = GetExamName();

			//numbers indicate font size,should be defined in appropriate resource file
			pix = Resources.GetInteger(Resource.Integer.integer_exam_review_screen);  

            TextView txtExam = FindViewById<TextView>(Resource.Id.txtEName);
            txtExam.SetTextSize(ComplexUnitType.Sp,pix);
			txtExam.Text = ExName;


            //When user clicks next or previous buttons
            Button next, prev,end,cmdExhibit,cmdExplain;
            next = FindViewById<Button>(Resource.Id.cmdNext);
            prev = FindViewById<Button>(Resource.Id.cmdPrev);
            end = FindViewById<Button>(Resource.Id.cmdEnd);
            cmdExhibit = FindViewById<Button>(Resource.Id.cmdExhibit);
            cmdExplain = FindViewById<Button>(Resource.Id.cmdExplain);
			ckNotesTemp = FindViewById<Button>(Resource.Id.cmdCkNotes);
			cmdFullScreen = FindViewById<ImageButton>(Resource.Id.cmdFullScreen);

		//event handler for buttons	
            next.Click+=cmdNext_Click;
            prev.Click+=cmdPrev_Click;
            end.Click+=cmdEnd_Click;
            cmdExhibit.Click += cmdExhibit_Click;
            cmdExplain.Click += cmdExplain_Click;
			ckNotesTemp.Click += cmdNotes_Click;
			cmdFullScreen.Click += cmdFullScreen_Click;


			cmdFullScreen.SetBackgroundColor(Android.Graphics.Color.White);

            // Navigation assumes QuestIds.[Index] runs 1..totQues without gaps.
            totQues = GetQuestIdRecCount();

			qindex = 1;
			qid = GetQidIndex(qindex);
			NightMode = GetNightMode();

			Android.Widget.Switch swCheckNight = FindViewById<Android.Widget.Switch>(Resource.Id.switchExamRev);
			if (NightMode == 0){
				swCheckNight.Checked = false; //checks or unchecks the toggle
				NightmodeOff();
			}
			else{
				swCheckNight.Checked = true;
				NightmodeOn();
			}


			int ActFullScreen = GetFullScreenMode();
			if (ActFullScreen == 0)
				ExitFullScreen();
			else 
				MakeFullScreen();
			
			// The handler is attached after Checked is set from the stored mode, so that first
			// assignment does not fire it.
			swCheckNight.CheckedChange += (sender, e) =>{			
				if (e.IsChecked)
					NightmodeOn();
				else
					NightmodeOff();
			};

            populateExamScreen(qid);

        }

		/// <summary>
		/// fullscreen mirrors the window flag and selects the icon that toggles back. It is saved
		/// to AdminConfig on leaving and passed to child screens.
		/// </summary>
		private void MakeFullScreen(){
			Window.AddFlags(WindowManagerFlags.Fullscreen);
			cmdFullScreen.SetImageResource(Resource.Mipmap.fullscreen_exit);
			fullscreen = 1;
		}

		private void ExitFullScreen(){			
			Window.ClearFlags(WindowManagerFlags.Fullscreen);
			cmdFullScreen.SetImageResource(Resource.Mipmap.fullscreen_on);
			fullscreen = 0;
		}

		private void cmdFullScreen_Click(object sender, EventArgs e){
			if (fullscreen == 0)
				MakeFullScreen();
			else
				ExitFullScreen();
		}

		/// <summary>
		/// NightMode must be set before populateExamScreen, because the generated question and
		/// option views read it for their text colour.
		/// </summary>
		public void NightmodeOn(){
			NightMode = 1;
			populateExamScreen(qid);
			//Root activity types
			LinearLayout llex2 = FindViewById<LinearLayout>(Resource.Id.llquestionOptions);				//LinearLayout around LinearLayout generateques llquesType
			llex2.SetBackgroundColor(Android.Graphics.Color.Black);
			LinearLayout llex1 = FindViewById<LinearLayout>(Resource.Id.llWeb);				//LinearLayout around LinearLayout generateques
			llex1.SetBackgroundColor(Android.Graphics.Color.Black);
			TableLayout tlex1 = FindViewById<TableLayout>(Resource.Id.tableLayout33);				//TableLayout1 around questype linearlayout
			tlex1.SetBackgroundColor(Android.Graphics.Color.Black);
			TableLayout tlex2 = FindViewById<TableLayout>(Resource.Id.tableLayout22);				//TableLayoutQ generate question ex-tables
			tlex2.SetBackgroundColor(Android.Graphics.Color.Black);
			TableLayout tlex3 = FindViewById<TableLayout>(Resource.Id.tableLayout333);	
			tlex3.SetBackgroundColor(Android.Graphics.Color.Black);
			TableLayout tlex4 = FindViewById<TableLayout>(Resource.Id.tableLayout23);
			tlex4.SetBackgroundColor(Android.Graphics.Color.Black);
			TableLayout tlex5 = FindViewById<TableLayout>(Resource.Id.tableLayout25);				//TableLayout2 ex tableLL around LL generatequestype
			tlex5.SetBackgroundColor(Android.Graphics.Color.Black);
			TableLayout tlex6 = FindViewById<TableLayout>(Resource.Id.tableLayout33);
			tlex6.SetBackgroundColor(Android.Graphics.Color.Black);
			
			TextView txtID = FindViewById<TextView>(Resource.Id.txtQid);				//Question ID
			txtID.SetTextColor(Android.Graphics.Color.White);
			TextView txtSrNo = FindViewById<TextView>(Resource.Id.txtSlno);				//Question serial number
			txtSrNo.SetTextColor(Android.Graphics.Color.White);
			TextView txtStatus = FindViewById<TextView>(Resource.Id.txtStatus);			//Question status
			txtStatus.SetTextColor(Android.Graphics.Color.White);
			TextView txtExam = FindViewById<TextView>(Resource.Id.txtEName);
			txtExam.SetTextColor(Android.Graphics.Color.White);
			TextView txtFilter = FindViewById<TextView>(Resource.Id.textView1);
			txtFilter.SetTextColor(Android.Graphics.Color.White);

			Android.Widget.Switch swCheckNight = FindViewById<Android.Widget.Switch>(Resource.Id.switchExamRev);
			swCheckNight.SetBackgroundColor(Android.Graphics.Color.White);
		}

		/// <summary>
		/// Mirror of NightmodeOn; the same ordering rule applies.
		/// </summary>
		public void NightmodeOff(){
			NightMode = 0;
			populateExamScreen(qid);
			//Root activity types
			LinearLayout llex2 = FindViewById<LinearLayout>(Resource.Id.llquestionOptions);				//LinearLayout around LinearLayout generateques llquesType
			llex2.SetBackgroundColor(Android.Graphics.Color.White);
			LinearLayout llex1 = FindViewById<LinearLayout>(Resource.Id.llWeb);				//LinearLayout around LinearLayout generateques
			llex1.SetBackgroundColor(Android.Graphics.Color.White);
			TableLayout tlex1 = FindViewById<TableLayout>(Resource.Id.tableLayout33);				//TableLayout1 around questype linearlayout
			tlex1.SetBackgroundColor(Android.Graphics.Color.White);
			TableLayout tlex2 = FindViewById<TableLayout>(Resource.Id.tableLayout22);				//TableLayoutQ generate question ex-tables
			tlex2.SetBackgroundColor(Android.Graphics.Color.White);
			TableLayout tlex3 = FindViewById<TableLayout>(Resource.Id.tableLayout333);	
			tlex3.SetBackgroundColor(Android.Graphics.Color.White);
			TableLayout tlex4 = FindViewById<TableLayout>(Resource.Id.tableLayout23);
			tlex4.SetBackgroundColor(Android.Graphics.Color.White);
			TableLayout tlex5 = FindViewById<TableLayout>(Resource.Id.tableLayout25);				//TableLayout2 ex tableLL around LL generatequestype
			tlex5.SetBackgroundColor(Android.Graphics.Color.White);
			TableLayout tlex6 = FindViewById<TableLayout>(Resource.Id.tableLayout33);
			tlex6.SetBackgroundColor(Android.Graphics.Color.White);
			
			TextView txtID = FindViewById<TextView>(Resource.Id.txtQid);				//Question ID
			txtID.SetTextColor(Android.Graphics.Color.Black);
			TextView txtSrNo = FindViewById<TextView>(Resource.Id.txtSlno);				//Question serial number
			txtSrNo.SetTextColor(Android.Graphics.Color.Black);
			TextView txtStatus = FindViewById<TextView>(Resource.Id.txtStatus);			//Question status
			txtStatus.SetTextColor(Android.Graphics.Color.Black);
			TextView txtExam = FindViewById<TextView>(Resource.Id.txtEName);
			txtExam.SetTextColor(Android.Graphics.Color.Black);
			TextView txtFilter = FindViewById<TextView>(Resource.Id.textView1);
			txtFilter.SetTextColor(Android.Graphics.Color.Black);

			Android.Widget.Switch swCheckNight = FindViewById<Android.Widget.Switch>(Resource.Id.switchExamRev);
			swCheckNight.SetBackgroundColor(Android.Graphics.Color.LightGray);
		}


		/// <summary>
		/// Gets the Screen mode- FullScreen or not
		/// </summary>
		/// <returns>The full screen mode.</returns>
		public static int GetFullScreenMode(){		
			// Reads the first AdminConfig row; a null result converts to 0, so a missing row means
			// not full screen.
			int fullscreen = 0;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT FullScreen FROM AdminConfig";
				fullscreen = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return fullscreen;
		}

		/// <summary>
		/// As above, a missing row converts to 0, meaning night mode off.
		/// </summary>
		public static int GetNightMode(){		
			int result = 0;
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "SELECT Nightmode FROM AdminConfig";				
				result = Convert.ToInt32 (command.ExecuteScalar ());
			}
			return result;
		}

		/// <summary>
		/// No WHERE clause, so every AdminConfig row takes the value; the same holds in
		/// UpdateFullScreen.
		/// </summary>
		public void UpdateNightMode(int value){		
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "UPDATE AdminConfig SET Nightmode=@setvalue";
				command.Parameters.Add (new SqliteParameter ("@setvalue", value));
				command.ExecuteNonQuery ();
			}
		}

		public void UpdateFullScreen(int value){
			using (var command = connection.CreateCommand ()) {
				command.CommandText = "UPDATE AdminConfig SET FullScreen=@setvalue";
				command.Parameters.Add (new SqliteParameter ("@setvalue", value));
				command.ExecuteNonQuery ();
			}
		}

		/// <summary>
		/// The connection is closed before the notes screen starts. qid and both display modes are
		/// passed so that screen matches this one.
		/// </summary>
		private void cmdNotes_Click(object sender, EventArgs e){
			connection.Close();
			int res = 1;  //1 indicates called from Examreviewques screen
			var notesIntent = new Intent(this, typeof(Notes));
			notesIntent.PutExtra("qid1", qid);
			notesIntent.PutExtra("res", res);
			notesIntent.PutExtra("nightmode", NightMode);
			notesIntent.PutExtra("fullscreen", fullscreen);
			StartActivity (notesIntent);
		}

		private void cmdExplain_Click(object sender, EventArgs e)
		{
			// Closed before the flash card screen starts, as with every child screen here.
			connection.Close();
			int ExplainNow =1;
			var Flash = new Intent(this, typeof(FlashCard));
			Flash.PutExtra ("rev", ExplainNow);
			Flash.PutExtra ("qid1", qid);
			Flash.PutExtra ("nightmode", NightMode);
			Flash.PutExtra ("fullscreen", fullscreen);
			StartActivity (Flash);
		}

        /// <summary>
        /// Dispatch is on question type before image. DT1, DT2 and DT3 questions open their drag
        /// screen even when GenerateQues labelled the button "Exhibit". Every branch closes this
        /// connection first.
        /// </summary>
        private void cmdExhibit_Click(Object sender, EventArgs e)
        {
            // qType is set by populateExamScreen, which runs during OnCreate before the button can
            // be pressed.
            if (qType.Trim() == "DT2")
            {
				connection.Close();
                var Dragndrop = new Intent(this, typeof(DragNDropActivity));
                Dragndrop.PutExtra("qid1", qid);
                Dragndrop.PutExtra("rev", 1);  //rev is used to indicate that screen is going to be used for user review
				Dragndrop.PutExtra ("nightmode", NightMode);
				Dragndrop.PutExtra ("fullscreen", fullscreen);
                StartActivity(Dragndrop);
            }
			else if (qType.Trim() == "DT1")
			{
				connection.Close();
				var Dragndrop = new Intent(this, typeof(DragNDropActivity1));
				Dragndrop.PutExtra("qid1", qid);
				Dragndrop.PutExtra("rev", 1);  //rev is used to indicate that screen is going to be used for user review
				Dragndrop.PutExtra ("nightmode", NightMode);
				Dragndrop.PutExtra ("fullscreen", fullscreen);
				StartActivity(Dragndrop);
			}
			else if (qType.Trim() == "DT3")
			{
				connection.Close();
				var Dragndrop = new Intent(this, typeof(DragNDropActivity2));
				Dragndrop.PutExtra("qid1", qid);
				Dragndrop.PutExtra("rev", 1);  //rev is used to indicate that screen is going to be used for user review
				Dragndrop.PutExtra ("nightmode", NightMode);
				Dragndrop.PutExtra ("fullscreen", fullscreen);
				StartActivity(Dragndrop);
			}
            else
            {
				connection.Close();
                var Exhibit = new Intent(this, typeof(ExhibitActivity));
                Exhibit.PutExtra("qid1", qid);
                Exhibit.PutExtra("QImage", qImage);	
                Exhibit.PutExtra("rev", 1);  //rev is used to indicate that screen is going to be used for user review
				Exhibit.PutExtra ("nightmode", NightMode);
				Exhibit.PutExtra ("fullscreen", fullscreen);
                StartActivity(Exhibit);
            }

        }

        /// <summary>
        /// Saves both display modes, releases this connection and reopens GradeActivity's before
        /// finishing; cmdEnd_Click repeats these steps.
        /// </summary>
        public override void OnBackPressed()        // overriding onBackPressed
        {
			UpdateNightMode (NightMode);
			UpdateFullScreen (fullscreen);
			connection.Close ();
			GradeActivity.connection.Open ();
            Finish();
        }
        private void cmdEnd_Click(object sender, EventArgs e)//event handler for cmdEnd
        {
			UpdateNightMode (NightMode);
			UpdateFullScreen (fullscreen);
			connection.Close ();
			GradeActivity.connection.Open ();
            Finish();
        }

        private void cmdPrev_Click(object sender, EventArgs e)//event handler for cmdPrev
        {

            //check if already at first question
            if (serialnumber == 1) 
            {
                var builder = new AlertDialog.Builder(this); //Show alert
                builder.SetMessage("You are at first question");
                builder.SetCancelable(false);
                builder.SetPositiveButton("OK", delegate { });
                builder.Create().Show();
            }
            else
            {
                serialnumber--;         //nav to prev question
                qindex--;               //get qindex for prev question
                // E.g. from serial 3, Prev looks up [Index] 2.
                qid = GetQidIndex(qindex);
                populateExamScreen(qid);
            }
        }
        private void cmdNext_Click(object sender, EventArgs e)//event handler for cmdNext
        {
            //check if user is already in last question
            if (serialnumber == totQues)
            {
                var builder = new AlertDialog.Builder(this); //Show alert
                builder.SetMessage("You are at last question");
                builder.SetCancelable(false);
                builder.SetPositiveButton("OK", delegate { });
                builder.Create().Show();
            }
            else
            {
                serialnumber++;           //nav to next question
                qindex++;                 //get qindex for next question
                qid = GetQidIndex(qindex);
                populateExamScreen(qid);
            }
        }
        /// <summary>
        /// Populates the exam screen.
        /// </summary>
        /// <param name="qid">Qid.</param>
        private void populateExamScreen(int qid)
        {
            
            // These fields must be loaded first, since GenerateQues and the option builders read
            // qType, qImage and OptionsNum.
            qType = GetQuestonType(qid);
            qImage = GetImage(qid);
            OptionsNum = GetOptionNum(qid);

            //for displaying notes buttons green when the question has notes
			
			int NotesCount = CheckForNotes (qid);
			ckNotesTemp = FindViewById<Button>(Resource.Id.cmdCkNotes);
			string Notes = GetNotes (qid);
			// Green only when a note row exists and the first row's text, trimmed, is not "NA".
			if (NotesCount != 0 && Notes.Trim() != "NA") {

				ckNotesTemp.SetTextColor (Android.Graphics.Color.Green);
			} else {
				ckNotesTemp.SetTextColor (Android.Graphics.Color.Black);

			}

			// Rebuilt per question so its length follows this question's option count.
			ckSelected = new int[OptionsNum];  //keep track of options selected


            TextView txtQID = FindViewById<TextView>(Resource.Id.txtQid);      //show question ID
            txtQID.Text = "Question ID: " + qid.ToString();
			txtQID.SetTextSize (ComplexUnitType.Sp, pix);
            TextView txtSrNo = FindViewById<TextView>(Resource.Id.txtSlno);    //show question serial number
            txtSrNo.Text = "Serial No: " + serialnumber.ToString() + " of " + totQues.ToString();
			txtSrNo.SetTextSize (ComplexUnitType.Sp, pix);
            // Reset for each question; the option builders set it to 1 on a wrong attempt.
            qans = 0;
            //generate question
            GenerateQues(qImage, qid);

            //generate options
            if (qType.Trim() == "S") /*check if qtype is single select or multi select */
                GenerateRadioBtn(OptionsNum, qid);
            if (qType.Trim() == "M")
                GenerateChekBox(OptionsNum, qid);
            //Find if answered correctly or wrong or unanswered for simple choice and multiple choice
            if (qType.Trim() == "S" || qType.Trim() == "M")
            {
                // The Incorrect flag is checked before the answer record. A flag of 0 shows
                // "Correctly Answered" whatever AnsSelected holds; "UnAnswered" needs a nonzero
                // flag and no AnsSelected row.
                if (CheckIfQuestionCorrect(qid) == 0)
                {
                    txtStatus.Text = "Correctly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix); 
                }
                else if (CheckIfAnsRecPresent(qid) == 0)
                {
                    txtStatus.Text = "UnAnswered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGray);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
                else
                {
                    txtStatus.Text = "Wrongly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.Red);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
            }
            // DT2 status comes from the DragNDrop table: qans is 0 when every visible slot has a
            // nonzero AnsSel, 2 when none has, and 1 otherwise. E.g. 3 of 4 slots filled gives 1.
            if (qType.Trim() == "DT2")
            {
                clearAnswerOptions();
                int count = GetDragQuesOptionsNum(qid);
                int QuesAttemptCount = 0;
                
                for (int k = 1; k <= count; k++)
                {
                    if (GetDragAnsSel1(qid, k)[0] != 0)
                        QuesAttemptCount++;
                }
                if (QuesAttemptCount == count)
                    qans = 0;
                else if (QuesAttemptCount == 0)
                    qans = 2;
                else
                    qans = 1;
            
                // Only qans 2 is used below. A fully filled question still shows as wrong when its
                // Incorrect flag is nonzero.
                if (CheckIfQuestionCorrect(qid) == 0)
                {
                    txtStatus.Text = "Correctly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                    txtStatus.SetTextSize(ComplexUnitType.Sp,pix);
                }
                else if (qans == 2)
                {
                    txtStatus.Text = "UnAnswered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGray);
                    txtStatus.SetTextSize(ComplexUnitType.Sp,pix);
                }
                else
                {
                    txtStatus.Text = "Wrongly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.Red);
                    txtStatus.SetTextSize(ComplexUnitType.Sp,pix);
                }
            }

            // DT1 counts placeholders from Coordinates rows of type Label and reads each choice
            // from DragDropType1 by Dispcoranssrno 1..count.
            if (qType.Trim() == "DT1")
            {
                clearAnswerOptions();
                int QuesAttemptCount = 0;
                CheckIfImageDragAttempted(qid);
                int count = GetNumPlaceholder(qid);

                for (int k = 1; k <= count; k++)
                {
                    if (GetAnsSelDragImage(qid, k) != 0)
                        QuesAttemptCount++;
                }
                if (QuesAttemptCount == count)
                    qans = 0;
                else if (QuesAttemptCount == 0)
                    qans = 2;
                else
                    qans = 1;

                if (CheckIfQuestionCorrect(qid) == 0)
                {
                    txtStatus.Text = "Correctly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
                else if (qans == 2)
                {
                    txtStatus.Text = "UnAnswered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGray);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
                else
                {
                    txtStatus.Text = "Wrongly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.Red);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
            }
            // DT3 reads DragNDrop1, the table DragNDropActivity2 writes. Slots are AnsInd
            // 1..count, where count leaves out "NA" rows.
            if (qType.Trim() == "DT3")
            {
                clearAnswerOptions();

                int QuesAttemptCount = 0;
                
                CheckIfDT3Attempted(qid);
                
                int count = GetNumOfAOptions(qid);

                for (int k = 1; k <= count; k++)/*iterate through answer options to identify if all were dragged-- indicates attempted*/
                {
                    if (GetDragAnsSelDT3(qid, k) != 0)
                        QuesAttemptCount++;
                }
                if (QuesAttemptCount == count)
                    qans = 0;
                else if (QuesAttemptCount == 0)
                    qans = 2;
                else
                    qans = 1;


                if (CheckIfQuestionCorrect(qid) == 0)
                {
                    txtStatus.Text = "Correctly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
                else if (qans == 2)
                {
                    txtStatus.Text = "UnAnswered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.LightGray);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
                else
                {
                    txtStatus.Text = "Wrongly Answered";
                    txtStatus.SetBackgroundColor(Android.Graphics.Color.Red);
                    txtStatus.SetTextSize(ComplexUnitType.Sp, pix);
                }
            }
         }

        /// <summary>
        /// Gets number o f answer options
        /// </summary>
        /// <returns>The n o f answer options.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetNumOfAOptions(int qid)
        {
            // Same rule as DragNDropActivity2.GetNumOfAOptions: rows whose Answer is "NA" are not
            // slots.
            int count = 0;

            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT COUNT(*) FROM DragNDrop1 WHERE Qid=@qid AND Answer !=@i";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@i", "NA"));//store column value into localvar in the iteration 
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }
        /// <summary>
        /// Checks if dr ag n drop question is attempted
        /// </summary>
        /// <returns>The i f d t3 attempted.</returns>
        /// <param name="qid">Qid.</param>
        public static int CheckIfDT3Attempted(int qid)
        {
            // Counts rows still at AnsSel 0, the empty value; a result of 0 means every row of the
            // question has a choice.
            int count = 0;
            int unanswered = 0;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT COUNT(*) FROM DragNDrop1 WHERE QId=@tempqid AND AnsSel=@reset";
                command.Parameters.Add(new SqliteParameter("@tempqid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@reset", unanswered));//store column value into localvar in the iteration 
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }
        /// <summary>
        /// Gets the index of the user selected answer for drag n drop questions
        /// </summary>
        /// <returns>The drag answer number.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetDragAnsSelDT3(int qid, int i)
        {
            // 0 means slot i is empty; otherwise the value is the AnsInd of the item placed on it.
            int DragAnsIndex=0;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT AnsSel FROM DragNDrop1 WHERE QId=@qid AND AnsInd=@i";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@i", i));
                using (SqliteDataReader DATA= command.ExecuteReader())
                {
                    DATA.Read();
                    DragAnsIndex=int.Parse(DATA["AnsSel"].ToString());
                }

            }
            return DragAnsIndex;
        }
        /// <summary>
        /// Gets the index of the user selected answer for Drag exhibit questions
        /// </summary>
        /// <returns>The drag answer number.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetAnsSelDragImage(int qid, int i)
        {
            // ExecuteScalar returns the first column of the first row; a missing row converts to
            // 0, the same as empty.
            int DragAnsIndex = 0;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT AnsSel FROM DragDropType1 WHERE QId=@qid AND Dispcoranssrno=@i";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@i", i));
                DragAnsIndex = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return DragAnsIndex;
        }
        /// <summary>
        /// Gets number of drop placeholders(labels)
        /// </summary>
        /// <returns>The number of placeholder.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetNumPlaceholder(int qid)
        {
            // Only rows whose CtlType is "Label" are counted.
            int count = 0;
            string ctlType ="Label";
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT COUNT(*) FROM Coordinates WHERE Qid=@qid AND CtlType=@ctype";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@ctype", ctlType));//store column value into localvar in the iteration 
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }
        /// <summary>
        /// Checks if image drag is attempted
        /// </summary>
        /// <returns>The i f image drag attempted.</returns>
        /// <param name="qid">Qid.</param>
        public static int CheckIfImageDragAttempted(int qid)
        {
            // Counts DragDropType1 rows of the question still at AnsSel 0.
            int count = 0;
            int unanswered = 0;
			int j = 1;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT COUNT(*) FROM DragDropType1 WHERE QId=@tempqid AND AnsSel=@reset";
                command.Parameters.Add(new SqliteParameter("@tempqid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@reset", unanswered));//store column value into localvar in the iteration 
				command.Parameters.Add(new SqliteParameter("@tempset", j));//store column value into localvar in the iteration 
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }
        /// <summary>
        /// Generates the question
        /// </summary>
        /// <param name="qImage">Q image.</param>
        /// <param name="qid">Qid.</param>
        private void GenerateQues(string qImage, int qid)
        {
		
			LinearLayout llQuestionType = FindViewById<LinearLayout>(Resource.Id.llquesType);
            // The same layout serves every question, so it is cleared before the new text is
            // added.
            llQuestionType.RemoveAllViews();
            TextView tvQuestion = new TextView(this);
            tvQuestion.Text = GetQuestions(qid);             //output question text
            tvQuestion.SetTextSize(ComplexUnitType.Sp,pix);
		
			if (NightMode == 0)
				tvQuestion.SetTextColor(Android.Graphics.Color.Black);
			else
				tvQuestion.SetTextColor(Android.Graphics.Color.White);
			
            // "NA" in ExhibitPath means no image. Drag types enable the button as "Drag & Drop",
            // other types without an image disable it, and any question with an image gets
            // "Exhibit" enabled.
            if (qImage == "NA")
            {
                if (qType.Trim() == "DT2")
                {
                    Button btnExhibit = FindViewById<Button>(Resource.Id.cmdExhibit);
                    btnExhibit.Enabled = true;
                    btnExhibit.Text = "Drag & Drop";
                    llQuestionType.AddView(tvQuestion);
                }
                else if (qType.Trim() == "DT1")
                {
                    Button btnExhibit = FindViewById<Button>(Resource.Id.cmdExhibit);
                    btnExhibit.Enabled = true;
                    btnExhibit.Text = "Drag & Drop";
                    llQuestionType.AddView(tvQuestion);
                }

                else if (qType.Trim() == "DT3")
                {
                    Button btnExhibit = FindViewById<Button>(Resource.Id.cmdExhibit);
                    btnExhibit.Enabled = true;
                    btnExhibit.Text = "Drag & Drop";
                    llQuestionType.AddView(tvQuestion);
                }
                else
                {
                    Button btnExhibit = FindViewById<Button>(Resource.Id.cmdExhibit);
                    btnExhibit.Text = "Exhibit";
                    btnExhibit.Enabled = false;
                    llQuestionType.AddView(tvQuestion);
                }
            }
            else
            {
                Button btnExhibit = FindViewById<Button>(Resource.Id.cmdExhibit);
                btnExhibit.Text = "Exhibit";
                btnExhibit.Enabled = true;
                llQuestionType.AddView(tvQuestion);
            }
        }
        /// <summary>
        /// Generates the radio btn for single select questions
        /// </summary>
        /// <param name="num">Number of options</param>
        /// <param name="qid">Qid.</param>
        private void GenerateRadioBtn(int num, int qid)
        {
            // A count of 0 means never answered. In that case only the correct option is shown
            // checked and green.
            RecAnsSel = CheckIfAnsRecPresent(qid);
            if (RecAnsSel == 0)
            {
				LinearLayout llAnsOptions = FindViewById<LinearLayout>(Resource.Id.llquesOptions);
                llAnsOptions.RemoveAllViews();
                RadioButton[] rdoQOptions = new RadioButton[num];
                RadioGroup rgAGroup = new RadioGroup(this);
                String corAns = GetCorAnsS(qid);
                for (int i = 0; i < num; i++)
                {
                    rdoQOptions[i] = new RadioButton(this);
                    rdoQOptions[i].Text = GetAnswers(i + 1, qid);
                    // Ids are 0-based while Answers.[Index] is 1-based; e.g. Index 3 is
                    // rdoQOptions[2].
                    rdoQOptions[i].Id = i;
                    rdoQOptions[i].SetTextSize(ComplexUnitType.Sp, pix);
                    // Disabled so the review cannot change an answer.
                    rdoQOptions[i].Enabled = false;
                    // GetCorAnsS returns the first row flagged CorrectAns '1', and it must parse
                    // as an integer.
                    if(i==int.Parse(corAns)-1){
						rdoQOptions[i].SetBackgroundColor(Android.Graphics.Color.LightGreen);
                        rdoQOptions[i].Checked = true;
                    }
					if (NightMode == 0)
						rdoQOptions[i].SetTextColor(Android.Graphics.Color.Black);
					else
						rdoQOptions[i].SetTextColor(Android.Graphics.Color.White);
                    rgAGroup.AddView(rdoQOptions[i]);
                   
                }
               	llAnsOptions.AddView(rgAGroup);
             
				qans = 0;
            }
            else //if the answer for that question was already attempted previously
            {
                int corAns = int.Parse(GetCorAnsS(qid));
                rdoSelected = GetSelAnsFromDBS(qid);         //gets the index of the selected radiobutton
                
				LinearLayout llquesOptions = FindViewById<LinearLayout>(Resource.Id.llquesOptions);
                llquesOptions.RemoveAllViews();
                RadioButton[] rdoQOptions = new RadioButton[num];
                RadioGroup rgAGroup = new RadioGroup(this);

                for (int i = 0; i < num; i++)
                {
                    rdoQOptions[i] = new RadioButton(this);
                    rdoQOptions[i].Text = GetAnswers(i + 1, qid);
                    rdoQOptions[i].Id = i;
                    rdoQOptions[i].SetTextSize(ComplexUnitType.Sp, pix);
					if (NightMode == 0)
						rdoQOptions[i].SetTextColor(Android.Graphics.Color.Black);
					else
						rdoQOptions[i].SetTextColor(Android.Graphics.Color.White);
                    rdoQOptions[i].Enabled = false;
                    rgAGroup.AddView(rdoQOptions[i]);
                }
                
                // rdoSelected comes from AnsSelected.Answer and must lie in 1..num.
                rdoQOptions[rdoSelected - 1].Checked = true;    //set check mark for option which was selected
      
                // On a wrong pick the chosen option is red and the correct one green.
                if (corAns == rdoSelected)                      //check if the correct option was selected
                {
                    rdoQOptions[rdoSelected - 1].SetBackgroundColor(Android.Graphics.Color.LightGreen);
                }
                else
                {
					rdoQOptions[rdoSelected - 1].SetBackgroundColor(Android.Graphics.Color.Red);
					rdoQOptions[corAns - 1].SetBackgroundColor(Android.Graphics.Color.LightGreen);
                    qans = 1;
                }

                llquesOptions.AddView(rgAGroup);
            }
        }

        /// <summary>
        /// Generates the chek box for multiple select questions
        /// </summary>
        /// <param name="num">Num.</param>
        /// <param name="qid">Qid.</param>
        private void GenerateChekBox(int num, int qid)
        {
            
            RecAnsSel = CheckIfAnsRecPresent(qid);
            if (RecAnsSel == 0)
            {
                
				LinearLayout llquesOptions = FindViewById<LinearLayout>(Resource.Id.llquesOptions);
                llquesOptions.RemoveAllViews();
                CheckBox[] cbQOptions = new CheckBox[num];
                ckSelected = new int[num];
                List<String> ansRec = GetCorAnsM(qid);

                for (int i = 0; i < num; i++)
                {
                    cbQOptions[i] = new CheckBox(this);
                    cbQOptions[i].Text = GetAnswers(i + 1, qid);
                    // Ids 0..num-1 let a 1-based answer index c be found with FindViewById(c-1).
                    cbQOptions[i].Id = i;
                    cbQOptions[i].Tag = i.ToString();
                    cbQOptions[i].SetTextSize(ComplexUnitType.Sp, pix);            //set number in sp for the font size
					if (NightMode == 0)
						cbQOptions[i].SetTextColor(Android.Graphics.Color.Black);
					else
						cbQOptions[i].SetTextColor(Android.Graphics.Color.White);
                    cbQOptions[i].Enabled = false;
                    llquesOptions.AddView(cbQOptions[i]);
             
                }
                // Unanswered case: only the correct options are checked, and they are shown green.
                foreach (String temp in ansRec)                                   //for correct answers
                {
                    int c = int.Parse(temp);
                    new CheckBox(this);
                    CheckBox currentCheckBox = FindViewById<CheckBox>((c - 1));
                    currentCheckBox.Checked = true;
					currentCheckBox.SetBackgroundColor (Android.Graphics.Color.LightGreen);
                }
                qans = 0;                                                       //unanswered
            }
            else
            {                                                                  //if the answer for that question was already attempted previously
              
               //Getting response selected answers from DB and storing into a list for identification
                List<String> ansRecSel = GetSelAnsFromDBM(qid);

              
				LinearLayout llAOptions = FindViewById<LinearLayout>(Resource.Id.llquesOptions);
                llAOptions.RemoveAllViews();
                CheckBox[] cbQOptions = new CheckBox[num];

                
                for (int i = 0; i < num; i++)
                {
                    cbQOptions[i] = new CheckBox(this);
                    cbQOptions[i].Text = GetAnswers(i + 1, qid);
                    cbQOptions[i].Id = i;
                    cbQOptions[i].Tag = i.ToString();
                    cbQOptions[i].SetTextSize(ComplexUnitType.Sp, pix);
					if (NightMode == 0)
						cbQOptions[i].SetTextColor(Android.Graphics.Color.Black);
					else
						cbQOptions[i].SetTextColor(Android.Graphics.Color.White);
					
                    cbQOptions[i].Enabled = false;
                    llAOptions.AddView(cbQOptions[i]);
                }

                // Restores the user's checks from AnsSelected before any colouring is applied.
                foreach (String temp in ansRecSel)
                {
                    int c = int.Parse(temp);
                    new CheckBox(this);
                    CheckBox currentCheckBox = FindViewById<CheckBox>((c-1));
                    currentCheckBox.Checked = true;
                }

                //Getting correct answers from DB and storing into a list for identification
                List<String> ansRec = GetCorAnsM(qid);

                // Indexed 0..OptionsNum-1. corSelArray holds 1 where an option was selected,
                // corAnsArray where it is correct. E.g. 4 options, correct {1,3}, selected {1,2}:
                // [1,1,0,0] against [1,0,1,0].
                int[] corSelArray = new int[OptionsNum];
                for (int i = 0; i < OptionsNum; i++)                //init array to have all values 0
                {
                    corSelArray[i] = 0;
                }
                foreach (String temp in ansRecSel)
                {
                    int c = int.Parse(temp);
                    corSelArray[c - 1] = 1;
                }

                int[] corAnsArray = new int[OptionsNum];

                for (int i = 0; i < OptionsNum; i++)                //init array to have all values 0
                {
                    corAnsArray[i] = 0;
                }

                foreach (String temp in ansRec)                //for correct answers
                {
                    int c = int.Parse(temp);                    //c has the correct answer number              
                    corAnsArray[c - 1] = 1;
                    new CheckBox(this);
                    CheckBox currentCheckBox = FindViewById<CheckBox>((c - 1));
                    currentCheckBox.SetBackgroundColor(Android.Graphics.Color.LightGreen);
                }
 

                // Red only where a box is selected but not correct, so it never overwrites a green
                // one. A correct box the user left unselected stays green and unchecked. In the
                // example, option 2 turns red.
                for (int i = 0; i < OptionsNum; i++)                     //mark red for incorrect checkbox selected
                {
                    if (corAnsArray[i] != corSelArray[i] && corSelArray[i] == 1)
                    {
                        new CheckBox(this);
                        CheckBox currentCheckBox = FindViewById<CheckBox>((i));
                        currentCheckBox.Checked = true;
                        currentCheckBox.SetBackgroundColor(Android.Graphics.Color.Red);

                    }
                }

                // Counts positions where selection and key agree; any mismatch sets qans to 1. In
                // the example, 2 of 4 agree.
                int tempcor = 0;
                for (int i = 0; i < OptionsNum; i++)
                {
                    if (corAnsArray[i] == corSelArray[i])
                    {
                        tempcor++;
                    }
                }

                if(tempcor != OptionsNum)                            //if any answer was wrong
                    qans = 1;             
			
            }
        }

        /// <summary>
        /// Clears the answer options for drag n drop questions when screen is loaded
        /// </summary>
        private void clearAnswerOptions()
        {
			
			// Drag questions show no inline options, so whatever the previous question left there
			// is removed.
			LinearLayout llAOptions = FindViewById<LinearLayout>(Resource.Id.llquesOptions);
            llAOptions.RemoveAllViews();
        }

        /// <summary>
        /// Gets name of exam
        /// </summary>
        /// <returns>The exam name.</returns>
        public static string GetExamName()
        {
            string examName = "";
            using (var command = connection.CreateCommand())    //code for connecting to required columns of the DB table
            {
                // The exam name is read from the AdminConfig row with SrNo 1.
                command.CommandText = "SELECT ExamName FROM Adminconfig WHERE SrNo=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", "1"));
            
				using (SqliteDataReader data = command.ExecuteReader())
				{
					data.Read();
					examName = data["ExamName"].ToString();
				}
            }
            return examName;
        }
        /// <summary>
        /// Gets number of records in questid table
        /// </summary>
        /// <returns>The quest identifier rec count.</returns>
        public static int GetQuestIdRecCount()
        {
            int count = 0;
            using (var command = connection.CreateCommand())    //code for connecting to required columns of the DB table
            {
                command.CommandText = "SELECT COUNT(*) FROM QuestIds";
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }


        /// <summary>
        /// Gets question id associated with the index in the Quests table
        /// </summary>
        /// <returns>The quest identifier.</returns>
        /// <param name="qindex">Qindex.</param>
        public static int GetQidIndex(int qindex)
        {
            // A missing [Index] gives a null result, which converts to qid 0.
            int qid = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]=@qindex";
                command.Parameters.Add(new SqliteParameter("@qindex", qindex));
                qid = Convert.ToInt32(command.ExecuteScalar());
            }
            return qid;
        }

        /// <summary>
        /// Getsthe question type of the question for given qid
        /// </summary>
        /// <returns>The quest ontype.</returns>
        /// <param name="qid">Qid.</param>
        public static string GetQuestonType(int qid)
        {
            string qtype = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT QType FROM Questions WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();
                    qtype = data["QType"].ToString();
                }
            }

            return qtype;
        }

        /// <summary>
        /// Gets the image name if the question has an exhibit
        /// </summary>
        /// <returns>The image.</returns>
        /// <param name="qid">Qid.</param>
        public static string GetImage(int qid)
        {
            string qImage = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT ExhibitPath FROM Questions WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));

                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();

                    qImage = data["ExhibitPath"].ToString();
                }
            }


            return qImage;
        }

        /// <summary>
        /// Gets number of options for the question in the answers table for the given question
        /// </summary>
        /// <returns>The option number.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetOptionNum(int qid)
        {
            int num = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM Answers WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                num = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into num
            }
        return num;
        }


        /// <summary>
        /// Gets the number of drop placeholder labels in the drag n drop activity without exhibit
        /// </summary>
        /// <returns>The drag ques options number.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetDragQuesOptionsNum(int qid)
        {
            int count = 0;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE Qid=@qid AND Quesctlvisible=@i";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@i", 1));//store column value into localvar in the iteration 
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }
        /// <summary>
        /// Used in Review Exam to check if the DT2 drag n drop question has been attempted or not
        /// For the user selected dragcaptionnum 
        /// Gets two values-- dragcaption number and random number for the answer option (answer option of the user given)
        /// </summary>
        /// <returns>The drag ans sel1.</returns>
        /// <param name="qid">Qid.</param>
        /// <param name="i">The index.</param>
        public static int[] GetDragAnsSel1(int qid, int i)
        {
            // [0] is AnsSel, nonzero once something was dragged onto slot i; [1] is AnsRand. Only
            // [0] is read in this class.
            int[] DragSel1 = new int[2];

            using (var command = connection.CreateCommand())              //query to get sel table parameters
            {
                command.CommandText = "SELECT AnsSel,AnsRand FROM DragNDrop WHERE QId=@qid AND AnsSrno=@i";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                command.Parameters.Add(new SqliteParameter("@i", i));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();

                    DragSel1[0] = int.Parse(data["AnsSel"].ToString());//to get the ansindex which was dragged
                    DragSel1[1] = int.Parse(data["AnsRand"].ToString());
                }
			}

            return DragSel1;

        }

        /// <summary>
        /// Checks if question anwered correctly
        /// </summary>
        /// <returns>The if question correct.</returns>
        /// <param name="tempqid">Tempqid.</param>
        public static int CheckIfQuestionCorrect(int tempqid)
        {
            // Returns the Incorrect flag, so 0 means correct; a missing row also converts to 0.
            int incorrect = 0;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT Incorrect FROM QuestIds WHERE QId=@tempqid";
                command.Parameters.Add(new SqliteParameter("@tempqid", tempqid));//store column value into localvar in the iteration 
                incorrect = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into incorrect
            }
            return incorrect;
        }
        /// <summary>
        /// Gets the question for given qid
        /// </summary>
        /// <returns>The questions.</returns>
        /// <param name="qid">Qid.</param>
        public static string GetQuestions(int qid)
        {
            string qquestions = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT QName FROM Questions WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();

                    qquestions = data["QName"].ToString();
                }
            }
            return qquestions;
        }
        /// <summary>
        /// Checks if answer for the question has been registered in the SelAns DB table for single select and multi select questions
        /// </summary>
        /// <returns>The if answer rec present.</returns>
        /// <param name="qid">Qid.</param>
        public static int CheckIfAnsRecPresent(int qid)
        {
            // 0 means not attempted. For multi-select the count is the number of options chosen.
            int count = 0;
            using (var command = connection.CreateCommand())      //query to get count
            {
                command.CommandText = "SELECT COUNT(*) FROM AnsSelected WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));//store column value into localvar in the iteration 
                count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
            }
            return count;
        }
        /// <summary>
        /// Gets correct answer for single select questions
        /// </summary>
        /// <returns>The correct answer s.</returns>
        /// <param name="qid">Qid.</param>
        public static string GetCorAnsS(int qid)
        {
            string cans = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())      //query to get count
                {
                    data.Read();

                    cans = data["Index"].ToString();
                }
            }
            return cans;
        }
        /// <summary>
        /// Gets the answer options in the answers table for the given question
        /// </summary>
        /// <returns>The answers.</returns>
        /// <param name="i">The index.</param>
        /// <param name="qid">Qid.</param>
        public static string GetAnswers(int i, int qid)
        {
            string ans = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Answer FROM Answers WHERE [Index]=@i AND QId=@qid";
                command.Parameters.Add(new SqliteParameter("@i", i));
                command.Parameters.Add(new SqliteParameter("@qid", qid));

                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();

                    ans = data["Answer"].ToString();
                }
            }

            return ans;
        }
        /// <summary>
        /// Gets the user sel ans s.
        /// </summary>
        /// <returns>The user sel ans s.</returns>
        /// <param name="qid">Qid.</param>
        public static int GetSelAnsFromDBS(int qid)
        {
            // Single-select keeps one row; its Answer is the 1-based index of the chosen option.
            int radioselected = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Answer FROM AnsSelected WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();

                    radioselected = int.Parse(data["Answer"].ToString());
                }
            }
            return radioselected;


        }
        /// <summary>
        /// Gets the correct answers for multi select question
        /// </summary>
        /// <returns>The correct answer.</returns>
        /// <param name="qid">Qid.</param>
        public static List<String> GetCorAnsM(int qid)
        {
            // All [Index] values flagged CorrectAns '1', as strings that callers parse.
            List<String> corAns = new List<String>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    while (data.Read())
                    {
                        corAns.Add(data["Index"].ToString());
                    }
                }
            }
            return corAns;


        }
        /// <summary>
        /// Gets the user selected answer multi select questions attempted previously
        /// </summary>
        /// <returns>The user sel ans m.</returns>
        /// <param name="qid">Qid.</param>
        public static List<String> GetSelAnsFromDBM(int qid)
        {
            // One row per chosen option, each a 1-based index as a string.
            List<String> selAns = new List<String>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Answer FROM AnsSelected WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    while (data.Read())
                    {
                        selAns.Add(data["Answer"].ToString());

                    }
                }
            }

            return selAns;


        }



        /// <summary>
        /// 0 when the question has no note row.
        /// </summary>
        public static int CheckForNotes(int qid){
			int count = 0;
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT COUNT(*) FROM User_Notes WHERE QId=@qid";
				command.Parameters.Add(new SqliteParameter("@qid", qid));
				count = Convert.ToInt32(command.ExecuteScalar());      //change datatype to int and store into count
			}
			return count;

		}

		public static string GetNotes(int qid){
			// Reads the first note row only; populateExamScreen treats the text "NA" as no note.
			string Notes = "";
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT notesfor_ques FROM User_Notes WHERE QId=@qid";
				command.Parameters.Add(new SqliteParameter("@qid", qid));

				using (SqliteDataReader data = command.ExecuteReader())
				{
					data.Read();

					Notes = data["notesfor_ques"].ToString();
				}
			}
			return Notes;

		}
    }
}

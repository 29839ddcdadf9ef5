/*
 * Runs one learn or exam session against a local SQLite database. OnCreate opens the shared static
 * connection, picks the session's question ids from Questions, writes them with 1-based positions
 * into QuestIds, and shows the question at position qindex; Prev and Next move qindex and redraw
 * from the database. Each answer change is written to AnsSelected at once, and the Attempted and
 * Incorrect flags in QuestIds are recomputed, so the screen keeps no answer state of its own.
 * Before another screen starts, the connection is closed and sqlmain is cleared. Ending the
 * session, by the End button or Back, saves bookmarks in learn modes, stores the night and
 * full-screen modes, stops the timer and hands off to the grade screen.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Util;
using Mono.Data.Sqlite;

namespace CCNA
{
    //This activity class is for the learn and exam session screen: it shows the questions of the session and keeps the answers given

    [Activity(Label = "Exam", MainLauncher = false, Icon = "@drawable/se", Theme = "@android:style/Theme.Light", ConfigurationChanges = (Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize))]
    public class MainActivity : Activity
    {
        /// <summary>
        /// The database file sits in the folder returned for MyDocuments. Every query in this class
        /// goes through the one connection opened on it in OnCreate.
        /// </summary>
        string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");
        /// <summary>
        /// Public and static, so it is shared by every instance and reachable from outside this
        /// class. This class closes it before starting another screen and when the session ends.
        /// </summary>
        public static SqliteConnection connection;   // to connect to SQLite DB
        public static Activity openActivity;         // screen opened over the session (closed by the countdown when time is over)
        public static int cid;                       // candidate id
        public static int glbExamType;               // 0 learn, 500 learn on bookmarked questions, 1 exam, 2 final exam
        public static int exitpoint;                 // 1 when the exam ended because time was over
        public static int NightMode;                 // for Day/Night mode
        public static int fullscreen;                // for fullscreen mode
        public static CountDown timer;               // exam countdown
        public static int blnNotes;                  // 1 while the notes screen is open
        /// <summary>
        /// This position is 1-based and matches the [Index] values written by PopulateQuestIds, so
        /// 1 is the first row and totQues is the last.
        /// </summary>
        public static int qindex;                    // index of the current question in QuestIds
        public static bool sqlmain, sqlflashcard, sqlDrag, sqlDrag1, sqlDrag2, sqlNotes, sqlreview;   // which screen has its connection open

        /// <summary>
        /// Read once in OnCreate from the row count of QuestIds. Next stops at this value, and
        /// OnResume skips redrawing while it is 0.
        /// </summary>
        int totQues;           //to keep track of total number of questions
        int qid;               //used for qid
        string qType;          //for keeping track of the question type
        string qImage;         //to store name of image
        int OptionsNum;        //to store number of options of the question
        /// <summary>
        /// Read from an integer resource in OnCreate and applied as an sp size to the question and
        /// option texts.
        /// </summary>
        public int pix;        // variable to store configuration wise text size
        ImageButton cmdFullScreen;

        /// <summary>
        /// The order of steps matters here. The connection must be open before any query, and
        /// QuestIds must be filled before totQues is counted and qid is looked up. The night switch
        /// gets its handler only after its initial Checked is set.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Exam);
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();
            sqlmain = true;

            // In the intent extras, ques is the 1-based position of the first question, totques is
            // how many to take, random is 1 to shuffle, and extime is the exam time. Missing
            // extras fall back to the defaults shown.
            glbExamType = Intent.GetIntExtra("Exam", 0);
            int ques = Intent.GetIntExtra("ques", 1);
            int totques = Intent.GetIntExtra("totques", 0);
            int random = Intent.GetIntExtra("random", 0);
            cid = Intent.GetIntExtra("cid", -1);
            int extime = Intent.GetIntExtra("extime", 0);
            exitpoint = 0;

            pix = Resources.GetInteger(Resource.Integer.integer_exam_review_screen);

            // The chosen ids are shuffled if requested and written to QuestIds with positions
            // 1..n. totQues then counts the rows of that table.
            PopulateQuestIds(GetSessionQids(glbExamType, ques, totques), random);
            totQues = GetQuestIdRecCount();

            TextView txtExam = FindViewById<TextView>(Resource.Id.ExamName);
            // The exam number comes from integer division. For example, ques 21 with totques 20
            // gives (20 / 20) + 1 = 2, so the title ends in "Exam 2"; ques 1 gives "Exam 1".
            if (glbExamType == 1)
                txtExam.Text = GetExamName() + " - Exam " + ((ques - 1) / totques + 1).ToString();
            else if (glbExamType == 2)
                txtExam.Text = GetExamName() + " - Final Exam";
            else
                txtExam.Text = GetExamName() + " - Learn Mode";

            FindViewById<Button>(Resource.Id.Next).Click += cmdNext_Click;
            FindViewById<Button>(Resource.Id.Prev).Click += cmdPrev_Click;
            FindViewById<Button>(Resource.Id.EndExam).Click += cmdEnd_Click;
            FindViewById<Button>(Resource.Id.butExhibit).Click += cmdExhibit_Click;
            FindViewById<Button>(Resource.Id.ButExplain).Click += cmdExplain_Click;
            FindViewById<Button>(Resource.Id.ShowAns).Click += cmdShowAns_Click;
            FindViewById<Button>(Resource.Id.Notes).Click += cmdNotes_Click;
            FindViewById<Button>(Resource.Id.Review).Click += cmdReview_Click;
            // The handler writes the bookmark of whichever qid is current. It therefore also fires
            // when populateExamScreen sets Checked for a new question, and in that case it writes
            // back the value that was just read.
            FindViewById<CheckBox>(Resource.Id.chkReview).CheckedChange += (sender, e) => UpdateBookmarked(qid, e.IsChecked ? "1" : "0");
            cmdFullScreen = FindViewById<ImageButton>(Resource.Id.cmdFullScreen);
            cmdFullScreen.Click += cmdFullScreen_Click;

            if (glbExamType == 1 || glbExamType == 2)
            {
                //no answers or explanations during an exam
                FindViewById<Button>(Resource.Id.ShowAns).Enabled = false;
                FindViewById<Button>(Resource.Id.ButExplain).Enabled = false;
                // extime is multiplied by 60 * 1000, so 90 becomes 5,400,000, which is minutes
                // turned into milliseconds; 1000 is passed as the second argument. The timer is
                // kept in a static field, and cmdEnd_Click cancels and clears it.
                timer = new CountDown(extime * 60 * 1000, 1000, this);
                timer.Start();
            }
            else
            {
                // Learn modes have no timer, so the time text is hidden.
                FindViewById<TextView>(Resource.Id.txtExamTime).Visibility = ViewStates.Gone;
            }

            NightMode = GetNightMode();
            Android.Widget.Switch swNight = FindViewById<Android.Widget.Switch>(Resource.Id.switch1);
            // Checked is set before the handler below is attached, so this assignment does not
            // redraw the screen before qid is known.
            swNight.Checked = NightMode == 1;
            // Toggling only changes the static NightMode and redraws the screen. The value is
            // written to AdminConfig when the session ends.
            swNight.CheckedChange += (sender, e) =>
            {
                NightMode = e.IsChecked ? 1 : 0;
                populateExamScreen(qid);
            };

            if (GetFullScreenMode() == 0)
                ExitFullScreen();
            else
                MakeFullScreen();

            // OnCreate always opens the session on position 1, which is the first row written to
            // QuestIds.
            qindex = 1;
            qid = GetQidIndex(qindex);
            populateExamScreen(qid);
        }

        //the screen shows the current state again when a screen opened over it closes
        protected override void OnResume()
        {
            base.OnResume();
            // Android calls OnResume right after OnCreate, so the first question is drawn twice at
            // start; after that, this redraws position qindex from the database. This class sets
            // sqlmain to true only in OnCreate, and each handler that starts another screen clears
            // it after closing the connection.
            if (sqlmain && totQues != 0)
            {
                qid = GetQidIndex(qindex);
                populateExamScreen(qid);
            }
        }

        /// <summary>
        /// The window flag, the button icon and the static fullscreen value change together.
        /// fullscreen is what the toggle tests, what goes to other screens as an extra, and what is
        /// saved when the session ends.
        /// </summary>
        private void MakeFullScreen()
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            cmdFullScreen.SetImageResource(Resource.Mipmap.fullscreen_exit);
            fullscreen = 1;
        }

        private void ExitFullScreen()
        {
            Window.ClearFlags(WindowManagerFlags.Fullscreen);
            cmdFullScreen.SetImageResource(Resource.Mipmap.fullscreen_on);
            fullscreen = 0;
        }

        private void cmdFullScreen_Click(object sender, EventArgs e)
        {
            if (fullscreen == 0)
                MakeFullScreen();
            else
                ExitFullScreen();
        }

        private void cmdPrev_Click(object sender, EventArgs e)
        {
            // Positions run from 1 to totQues. At either end, a dialog is shown and qindex stays
            // where it is.
            if (qindex == 1)
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("You are at first question");
                builder.SetCancelable(false);
                builder.SetPositiveButton("OK", delegate { });
                builder.Create().Show();
            }
            else
            {
                qindex--;
                qid = GetQidIndex(qindex);
                populateExamScreen(qid);
            }
        }

        private void cmdNext_Click(object sender, EventArgs e)
        {
            // When qindex equals totQues, the current question is the last row written to
            // QuestIds.
            if (qindex == totQues)
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("You are at last question");
                builder.SetCancelable(false);
                builder.SetPositiveButton("OK", delegate { });
                builder.Create().Show();
            }
            else
            {
                qindex++;
                qid = GetQidIndex(qindex);
                populateExamScreen(qid);
            }
        }

        private void cmdShowAns_Click(object sender, EventArgs e)
        {
            // Option views were given ids 0..n-1 when drawn, one less than their 1-based answer
            // Index, so Index 3 marks the view with id 2. CompoundButton covers both radio buttons
            // and check boxes.
            foreach (string temp in GetCorAnsM(qid))
            {
                FindViewById<CompoundButton>(int.Parse(temp) - 1).SetBackgroundColor(Android.Graphics.Color.LightGreen);
            }
        }

        private void cmdExplain_Click(object sender, EventArgs e)
        {
            // Each handler that opens another screen first closes the shared connection and clears
            // sqlmain, so OnResume does nothing until sqlmain is true again. The current qid,
            // night mode and full-screen state go along as extras.
            connection.Close();
            sqlmain = false;
            var Flash = new Intent(this, typeof(FlashCard));
            Flash.PutExtra("rev", 0);
            Flash.PutExtra("qid1", qid);
            Flash.PutExtra("nightmode", NightMode);
            Flash.PutExtra("fullscreen", fullscreen);
            StartActivity(Flash);
        }

        private void cmdNotes_Click(object sender, EventArgs e)
        {
            connection.Close();
            sqlmain = false;
            blnNotes = 1;
            var notesIntent = new Intent(this, typeof(Notes));
            notesIntent.PutExtra("qid1", qid);
            notesIntent.PutExtra("res", 0);
            notesIntent.PutExtra("nightmode", NightMode);
            notesIntent.PutExtra("fullscreen", fullscreen);
            StartActivity(notesIntent);
        }

        private void cmdReview_Click(object sender, EventArgs e)
        {
            connection.Close();
            sqlmain = false;
            var Review = new Intent(this, typeof(ReviewActivity));
            Review.PutExtra("nightmode", NightMode);
            StartActivity(Review);
        }

        private void cmdExhibit_Click(object sender, EventArgs e)
        {
            Type screen = typeof(ExhibitActivity);
            // The question type picks the screen: DT2, DT1 and DT3 go to the three drag-and-drop
            // screens, and any other type goes to the exhibit screen. Trim lets stored types with
            // surrounding spaces still match.
            if (qType.Trim() == "DT2")
                screen = typeof(DragNDropActivity);
            else if (qType.Trim() == "DT1")
                screen = typeof(DragNDropActivity1);
            else if (qType.Trim() == "DT3")
                screen = typeof(DragNDropActivity2);

            connection.Close();
            sqlmain = false;
            var intent = new Intent(this, screen);
            intent.PutExtra("qid1", qid);
            intent.PutExtra("QImage", qImage);
            intent.PutExtra("rev", 0);
            intent.PutExtra("nightmode", NightMode);
            intent.PutExtra("fullscreen", fullscreen);
            intent.PutExtra("glbexamType", glbExamType);
            StartActivity(intent);
        }

        public override void OnBackPressed()
        {
            // Back ends the session through the same path as the End button instead of just
            // closing the screen.
            cmdEnd_Click(this, EventArgs.Empty);
        }

        private void cmdEnd_Click(object sender, EventArgs e)
        {
            // Only learn sessions copy their bookmarks back to Questions. In exams, the bookmarks
            // stay in QuestIds only.
            if (glbExamType == 0 || glbExamType == 500)
            {
                UpdateBookMarkInQues();
            }
            // These settings are written through the connection, so they must run before
            // connection.Close below.
            UpdateNightMode(NightMode);
            UpdateFullScreen(fullscreen);

            connection.Close();
            sqlmain = false;
            // The timer exists only in exams and is static, so it is cancelled, disposed and set
            // to null to stop it from outliving this screen.
            if (timer != null)
            {
                timer.Cancel();
                timer.Dispose();
                timer = null;
            }

            // The grade screen receives the candidate, the session type and exitpoint, which is 1
            // when time ran out. Finish removes this screen, so Back from the grade screen does
            // not return to the session.
            var intent = new Intent(this, typeof(GradeActivity));
            intent.PutExtra("Canid", cid);
            intent.PutExtra("ExamType", glbExamType);
            intent.PutExtra("res", 0);
            intent.PutExtra("exitpoint", exitpoint);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Populates the session screen with the question and its options
        /// </summary>
        private void populateExamScreen(int qid)
        {
            // The type, exhibit path and option count are kept in fields because the exhibit
            // button, the check box handler and Show Answer use them after drawing.
            qType = GetQuestonType(qid);
            qImage = GetImage(qid);
            OptionsNum = GetOptionNum(qid);

            LinearLayout llmain = FindViewById<LinearLayout>(Resource.Id.layoutmain);
            // Night mode only swaps the background and text colours, and the switch handler calls
            // this method again to apply it.
            llmain.SetBackgroundColor(NightMode == 0 ? Android.Graphics.Color.White : Android.Graphics.Color.Black);
            Android.Graphics.Color txtColor = NightMode == 0 ? Android.Graphics.Color.Black : Android.Graphics.Color.White;

            FindViewById<TextView>(Resource.Id.ExamName).SetTextColor(txtColor);
            FindViewById<TextView>(Resource.Id.txtExamTime).SetTextColor(txtColor);
            TextView txtQID = FindViewById<TextView>(Resource.Id.TxtQid);
            txtQID.Text = "Question ID: " + qid.ToString();
            txtQID.SetTextColor(txtColor);
            TextView txtSrNo = FindViewById<TextView>(Resource.Id.TxtSrNo);
            txtSrNo.Text = "Serial No: " + qindex.ToString() + " of " + totQues.ToString();
            txtSrNo.SetTextColor(txtColor);

            // Bookmarked is stored as text, so it is trimmed and compared with "1". A missing row
            // gives an empty string, which leaves the box unchecked.
            FindViewById<CheckBox>(Resource.Id.chkReview).Checked = GetBookmarked(qid).Trim() == "1";

            LinearLayout llQuestion = FindViewById<LinearLayout>(Resource.Id.layoutQues);
            // The question and option views are rebuilt on every call, and RemoveAllViews drops
            // the ones from the previous question.
            llQuestion.RemoveAllViews();
            TextView tvQuestion = new TextView(this);
            tvQuestion.Text = GetQuestions(qid);
            tvQuestion.SetTextSize(ComplexUnitType.Sp, pix);
            tvQuestion.SetTextColor(txtColor);
            llQuestion.AddView(tvQuestion);

            Button btnExhibit = FindViewById<Button>(Resource.Id.butExhibit);
            // Drag-and-drop types always enable the button. Other types enable it only when the
            // exhibit path is not "NA".
            if (qType.Trim() == "DT1" || qType.Trim() == "DT2" || qType.Trim() == "DT3")
            {
                btnExhibit.Text = "Drag & Drop";
                btnExhibit.Enabled = true;
            }
            else
            {
                btnExhibit.Text = "Exhibit";
                btnExhibit.Enabled = qImage != "NA";
            }
            // Show Answer is enabled only in learn modes (0 and 500) and only for the S (radio
            // button) and M (check box) types, whose option views this method builds.
            FindViewById<Button>(Resource.Id.ShowAns).Enabled = (glbExamType == 0 || glbExamType == 500) && (qType.Trim() == "S" || qType.Trim() == "M");

            LinearLayout llAnsOptions = FindViewById<LinearLayout>(Resource.Id.layoutAns);
            llAnsOptions.RemoveAllViews();
            // Saved answers from AnsSelected restore the selection, so moving away from a question
            // and back keeps what was picked.
            List<string> ansSel = GetSelAnsFromDBM(qid);
            if (qType.Trim() == "S")
            {
                RadioGroup rgAGroup = new RadioGroup(this);
                // Radio ids are 0-based while the answer Index is 1-based, so option i shows Index
                // i + 1 and gets id i.
                for (int i = 0; i < OptionsNum; i++)
                {
                    RadioButton rdoOption = new RadioButton(this);
                    rdoOption.Text = GetAnswers(i + 1, qid);
                    rdoOption.Id = i;
                    rdoOption.SetTextSize(ComplexUnitType.Sp, pix);
                    rdoOption.SetTextColor(txtColor);
                    rgAGroup.AddView(rdoOption);
                    // Checked is restored before the group's handler is attached below, so
                    // redrawing does not write the answer again.
                    rdoOption.Checked = ansSel.Contains((i + 1).ToString());
                }
                rgAGroup.CheckedChange += rgAGroup_CheckedChange;
                llAnsOptions.AddView(rgAGroup);
            }
            if (qType.Trim() == "M")
            {
                for (int i = 0; i < OptionsNum; i++)
                {
                    CheckBox cbOption = new CheckBox(this);
                    cbOption.Text = GetAnswers(i + 1, qid);
                    cbOption.Id = i;
                    // The Tag keeps the 1-based answer Index as text for cbOption_CheckedChange.
                    cbOption.Tag = (i + 1).ToString();
                    cbOption.SetTextSize(ComplexUnitType.Sp, pix);
                    cbOption.SetTextColor(txtColor);
                    // Checked is set before the handler is attached on the next line, so restoring
                    // saved answers writes nothing.
                    cbOption.Checked = ansSel.Contains((i + 1).ToString());
                    cbOption.CheckedChange += cbOption_CheckedChange;
                    llAnsOptions.AddView(cbOption);
                }
            }
        }

        private void rgAGroup_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            // A radio choice replaces all saved answers for the question: DeleteSelAns with no
            // answer number removes every row for qid, then the new Index is stored. For example,
            // picking the third option gives CheckedId 2, which is stored as 3, and Incorrect
            // becomes 0 only if GetCorAnsS also returns 3.
            DeleteSelAns(qid);
            InsertSelAns(qid, e.CheckedId + 1);
            UpdateAttempted(qid, "1");
            if (int.Parse(GetCorAnsS(qid)) == e.CheckedId + 1)
                UpdateIncorrect(qid, "0");
            else
                UpdateIncorrect(qid, "1");
        }

        private void cbOption_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Each box adds or removes only its own answer row, and then the whole question is
            // graded again from the database.
            int ans = int.Parse(((CheckBox)sender).Tag.ToString());
            if (e.IsChecked)
                InsertSelAns(qid, ans);
            else
                DeleteSelAns(qid, ans);

            List<string> selans = GetSelAnsFromDBM(qid);
            List<string> corans = GetCorAnsM(qid);
            // Attempted goes back to "0" when the last box is cleared.
            UpdateAttempted(qid, selans.Count != 0 ? "1" : "0");
            // The question counts as correct only when every option agrees: each option that is
            // both correct and selected, or neither, adds one. For example, with 4 options,
            // correct answers 1 and 3, and only 1 selected, option 3 disagrees, so the count is 3,
            // not 4, and Incorrect is "1".
            int checknumansw = 0;
            for (int i = 1; i <= OptionsNum; i++)
            {
                if (corans.Contains(i.ToString()) == selans.Contains(i.ToString()))
                    checknumansw++;
            }
            UpdateIncorrect(qid, checknumansw == OptionsNum ? "0" : "1");
        }

        /// <summary>
        /// Gets the question ids of the session: by position among all questions, the bookmarked ones, or a random set for the final exam
        /// </summary>
        public static List<int> GetSessionQids(int examType, int ques, int totques)
        {
            List<int> qids = new List<int>();
            using (var command = connection.CreateCommand())
            {
                // Type 500 takes every bookmarked question in QId order. Type 2 takes totques
                // random questions. Other types take a block of totques questions in QId order,
                // starting at position ques.
                if (examType == 500)
                {
                    command.CommandText = "SELECT QId FROM Questions WHERE bkmark=@bk ORDER BY QId";
                    command.Parameters.Add(new SqliteParameter("@bk", 1));
                }
                else if (examType == 2)
                {
                    command.CommandText = "SELECT QId FROM Questions ORDER BY RANDOM() LIMIT @tot";
                    command.Parameters.Add(new SqliteParameter("@tot", totques));
                }
                else
                {
                    // OFFSET is 0-based, hence ques - 1. For example, ques 21 with totques 20
                    // returns the 21st to 40th questions by QId.
                    command.CommandText = "SELECT QId FROM Questions ORDER BY QId LIMIT @tot OFFSET @start";
                    command.Parameters.Add(new SqliteParameter("@tot", totques));
                    command.Parameters.Add(new SqliteParameter("@start", ques - 1));
                }
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    while (data.Read())
                    {
                        qids.Add(Convert.ToInt32(data["QId"].ToString()));
                    }
                }
            }
            return qids;
        }

        /// <summary>
        /// Fills QuestIds with the questions of the session, shuffled when random is 1
        /// </summary>
        public static void PopulateQuestIds(List<int> qids, int random)
        {
            // The loop below is a Fisher-Yates shuffle that runs only when random is 1. Each step
            // swaps position i with a random j from 0 to i, so every order is equally likely. The
            // caller's list is reordered in place, and with random 0 its order is kept.
            Random rnd = new Random();
            for (int i = qids.Count - 1; i > 0 && random == 1; i--)
            {
                int j = rnd.Next(i + 1);
                int temp = qids[i];
                qids[i] = qids[j];
                qids[j] = temp;
            }
            for (int i = 0; i < qids.Count; i++)
            {
                using (var command = connection.CreateCommand())
                {
                    // Each row copies QId, the bookmark and the category from Questions and gets
                    // its 1-based position. Attempted starts at "0" and Incorrect at "1", so an
                    // unanswered question counts as wrong. A qid with no Questions row inserts
                    // nothing.
                    command.CommandText = "INSERT INTO QuestIds ([Index],QId,DiffLvl,Attempted,Bookmarked,Incorrect,CatId) SELECT @i,QId,@dlvl,@atm,bkmark,@Incor,CatInd FROM Questions WHERE QId=@qid";
                    command.Parameters.Add(new SqliteParameter("@i", i + 1));
                    command.Parameters.Add(new SqliteParameter("@qid", qids[i]));
                    command.Parameters.Add(new SqliteParameter("@dlvl", "NA"));
                    command.Parameters.Add(new SqliteParameter("@atm", "0"));
                    command.Parameters.Add(new SqliteParameter("@Incor", "1"));
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Copies the bookmarks of the session to the questions, for the bookmarked questions option of learn mode
        /// </summary>
        public static void UpdateBookMarkInQues()
        {
            using (var command = connection.CreateCommand())
            {
                // The correlated subquery copies each session bookmark onto its question. The
                // outer WHERE limits the update to questions that are in QuestIds, since for any
                // other question the subquery would yield NULL.
                command.CommandText = "UPDATE Questions SET bkmark=(SELECT CAST(Bookmarked AS INTEGER) FROM QuestIds WHERE QuestIds.QId=Questions.QId) WHERE QId IN (SELECT QId FROM QuestIds)";
                command.ExecuteNonQuery();
            }
        }

        public static void UpdateNightMode(int value)
        {
            using (var command = connection.CreateCommand())
            {
                // There is no WHERE clause, so every AdminConfig row gets the value;
                // UpdateFullScreen works the same way.
                command.CommandText = "UPDATE AdminConfig SET Nightmode=@setvalue";
                command.Parameters.Add(new SqliteParameter("@setvalue", value));
                command.ExecuteNonQuery();
            }
        }

        public static void UpdateFullScreen(int value)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE AdminConfig SET FullScreen=@setvalue";
                command.Parameters.Add(new SqliteParameter("@setvalue", value));
                command.ExecuteNonQuery();
            }
        }

        public static int GetNightMode()
        {
            int result = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Nightmode FROM AdminConfig";
                // ExecuteScalar reads the first row's value. With no row it returns null, which
                // Convert.ToInt32 turns into 0.
                result = Convert.ToInt32(command.ExecuteScalar());
            }
            return result;
        }

        public static int GetFullScreenMode()
        {
            int result = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT FullScreen FROM AdminConfig";
                result = Convert.ToInt32(command.ExecuteScalar());
            }
            return result;
        }

        public static string GetExamName()
        {
            string examName = "";
            using (var command = connection.CreateCommand())
            {
                // The exam name is taken from the AdminConfig row whose SrNo is "1".
                command.CommandText = "SELECT ExamName FROM AdminConfig WHERE SrNo=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", "1"));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    data.Read();
                    examName = data["ExamName"].ToString();
                }
            }
            return examName;
        }

        public static int GetQuestIdRecCount()
        {
            int count = 0;
            using (var command = connection.CreateCommand())
            {
                // Counts all rows of QuestIds.
                command.CommandText = "SELECT COUNT(*) FROM QuestIds";
                count = Convert.ToInt32(command.ExecuteScalar());
            }
            return count;
        }

        public static int GetQidIndex(int qindex)
        {
            int qid = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT QId FROM QuestIds WHERE [Index]=@qindex";
                command.Parameters.Add(new SqliteParameter("@qindex", qindex));
                // A position with no row gives null from ExecuteScalar, which becomes qid 0.
                qid = Convert.ToInt32(command.ExecuteScalar());
            }
            return qid;
        }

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

        public static int GetOptionNum(int qid)
        {
            int num = 0;
            using (var command = connection.CreateCommand())
            {
                // The option count is the number of Answers rows for the question.
                // populateExamScreen then asks for Index 1 up to that count, so the indexes are
                // expected to run from 1 without gaps.
                command.CommandText = "SELECT COUNT(*) FROM Answers WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                num = Convert.ToInt32(command.ExecuteScalar());
            }
            return num;
        }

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

        public static string GetCorAnsS(int qid)
        {
            string cans = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    // Only the first correct row is read, which fits a single-answer question;
                    // GetCorAnsM reads all of them.
                    data.Read();
                    cans = data["Index"].ToString();
                }
            }
            return cans;
        }

        public static List<String> GetCorAnsM(int qid)
        {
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

        public static List<String> GetSelAnsFromDBM(int qid)
        {
            List<String> selAns = new List<String>();
            using (var command = connection.CreateCommand())
            {
                // Answers come back as text, so callers compare them with the ToString() of
                // 1-based indexes.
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

        public static void InsertSelAns(int qid, int ans)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO AnsSelected (QId,Answer) VALUES (@qid,@ans)";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.Parameters.Add(new SqliteParameter("@ans", ans));
                command.ExecuteNonQuery();
            }
        }

        public static void DeleteSelAns(int qid, int ans = 0)
        {
            using (var command = connection.CreateCommand())
            {
                // When @ans is 0, the answer filter is off, so the default call deletes every
                // selected answer of the question. Any other value deletes just that one answer.
                command.CommandText = "DELETE FROM AnsSelected WHERE QId=@qid AND (@ans=0 OR Answer=@ans)";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.Parameters.Add(new SqliteParameter("@ans", ans));
                command.ExecuteNonQuery();
            }
        }

        public static void UpdateAttempted(int qid, string value)
        {
            using (var command = connection.CreateCommand())
            {
                // The flags in QuestIds are stored as text "0" or "1" and are keyed by QId rather
                // than by position.
                command.CommandText = "UPDATE QuestIds SET Attempted=@setvalue WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@setvalue", value));
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.ExecuteNonQuery();
            }
        }

        public static void UpdateIncorrect(int qid, string value)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@setvalue", value));
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.ExecuteNonQuery();
            }
        }

        public static string GetBookmarked(int qid)
        {
            string bk = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Bookmarked FROM QuestIds WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                // Convert.ToString turns a missing row, which comes back as null, into an empty
                // string.
                bk = Convert.ToString(command.ExecuteScalar());
            }
            return bk;
        }

        public static void UpdateBookmarked(int qid, string value)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE QuestIds SET Bookmarked=@setvalue WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@setvalue", value));
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.ExecuteNonQuery();
            }
        }
    }
}

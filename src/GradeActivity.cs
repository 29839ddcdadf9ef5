/*
 * Grades an exam and shows the result summary and per-category scores, using a local SQLite
 * database that OnCreate opens into a static connection shared by every helper query. When the
 * intent extra "res" is 1, it reloads a stored result: it reads the summary row from ResultsBrief,
 * empties the working tables, replays the saved text file into QuestIds, AnsSelected, User_Notes
 * and DragNDrop, and regrades each question. Otherwise it grades the exam currently held in those
 * working tables. Both paths then score each category and bind the rows to a list adapter. The
 * save button either stores a ResultsBrief row plus a per-question text file in the format the
 * reload path parses, or, in reload mode, deletes that row and file.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content; 
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Android.Content.Res;
using Android.Database;
using Mono.Data.Sqlite;
using System.Data.Common; 
using System.IO;
using Environment = System.Environment; 

namespace CCNA {
    [Activity(Label = "Grade", MainLauncher = false, Icon = "@drawable/se", Theme="@android:style/Theme.Light", ConfigurationChanges =Android.Content.PM.ConfigChanges.Orientation| Android.Content.PM.ConfigChanges.ScreenSize)]

    public class GradeActivity: Activity {
        /// <summary>
        /// Shared by all the static helpers below. OnCreate opens it and the navigation handlers
        /// close it, so the helpers only work between those two points.
        /// </summary>
        public static SqliteConnection connection;
        /// <summary>
        /// Database file in the Personal folder; the result text files are resolved against
        /// MyDocuments instead.
        /// </summary>
        private string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ccnaexamsim.sqlite");
        /// <summary>
        /// Score, pass score, maximum and percentage, set either by grading or by
        /// populateGradeScreen and converted to int when cmdSave_Click stores them.
        /// </summary>
        private Decimal glbMaxScore, glbPassScore, glbScoreObt, glbperObt;
        private string glbRes = "";
        /// <summary>
        /// totalcats holds the row count of categories and bounds the category loops; tempDel set
        /// to 1 switches the save button to delete mode; tempRec holds the ResultsBrief Index of
        /// the reloaded result.
        /// </summary>
        private int totalcats=0, tempDel=0, tempRec=0;
        private string candname = "";
        private string examname = "";
        private string exnum = "";
        private string dtstr = "";
        private string timestr = "";
        /// <summary>
        /// Full path of the replayed result file, deleted when the result is deleted.
        /// </summary>
        private string tempFname = "";
        /// <summary>
        /// Text size in sp, read from an integer resource and applied to each summary view in the
        /// grading path.
        /// </summary>
        public int pix = 0;


        public string[] CatName = new string[10];
        public double[] CatScores = new double[10];



        protected override void OnCreate(Bundle bundle) {

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Grade);

            // A new connection is opened each time the activity is created and replaces whatever
            // the static field held.
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();

            pix = this.Resources.GetInteger(Resource.Integer.defaultpixels); 

            // Any "res" value other than 1, including the -1 default when the extra is missing,
            // takes the fresh-grading path. An "exitpoint" of 1 only adds the timeout dialog at
            // the end.
            int calledfrom = Intent.GetIntExtra("res", -1);
            int exitpnt = Intent.GetIntExtra("exitpoint", -1);

            Button cmdSave = FindViewById<Button>(Resource.Id.cmdSave);
            cmdSave.Click += cmdSave_Click;

            Button cancel = FindViewById<Button>(Resource.Id.cmdClose);
            cancel.Click += cmdClose_Click;

            Button cmdRevQues = FindViewById<Button>(Resource.Id.cmdReviewQues);
            cmdRevQues.Click += cmdReviewQues_Click;

            ListView listView = FindViewById<ListView>(Resource.Id.listView);

            // Reload path: the button becomes a delete button and the working tables are rebuilt
            // from the saved file.
            if (calledfrom == 1) {

                cmdSave.Enabled = true;
                cmdSave.Text = "Delete Result";
                int getpos = Intent.GetIntExtra("pos", -1);


                // The summary is read from ResultsBrief before the working tables are wiped, using
                // getpos as the row's Index.
                populateGradeScreen(getpos);

                tempDel = 1;
                tempRec = getpos;

                // Empties the working tables so the file alone rebuilds them. DragNDrop rows are
                // kept and only their visible slots are zeroed, because the file replay updates
                // those rows instead of inserting new ones.
                DeleteQuestId();
                DeleteAnsSelected();
                DeleteNotes();
                ClearDragNDrop();


                // The name comes from ResultsBrief.FileName and resolves under MyDocuments, the
                // same folder SaveResToFile writes to.
                string readfile = GetResFileName(getpos);
                string line;
                int qindex = 1;


                string resFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), readfile);

                tempFname = resFilePath;
                StreamReader sr = new StreamReader(resFilePath);


                int qidtemp = 0;
                // Keys are matched by substring, not by prefix. A line such as "qid: 42" splits at
                // ':' into " 42", and int.Parse accepts the surrounding whitespace. qindex numbers
                // the qid lines from 1 so QuestIds.Index follows file order, and qidtemp carries
                // the latest qid so the catid, unotes, selansid and drag lines after it attach to
                // that question. The "Ansid:n" lines that SaveResToFile writes match none of these
                // keys and are skipped.
                while ((line = sr.ReadLine()) != null) {



                    if (line.Contains("qid")) {
                        int qid = int.Parse(line.Split(':')[1]);
                        qidtemp = qid;
                        InsertQidFromFile(qindex, qid);
                        qindex++;
                    }

                    if (line.Contains("qtype")) {
                        string qtype = line.Split(':')[1];

                    }
                    if (line.Contains("catid")) {
                        int catid = int.Parse(line.Split(':')[1]);

                        populateCatQuesID(catid, qidtemp);
                    }

                    if (line.Contains("unotes")) {
                        // The split is capped at two parts, so colons inside the note text stay in
                        // the note. The space after "unotes:" is kept as part of it.
                        string unotes = line.Split(new char[] { ':' }, 2)[1];
                        InsertNotesFromFile(unotes, qidtemp);
                    }

                    if (line.Contains("selansid")) {
                        // The file has one selansid line per chosen option, so a multiple-answer
                        // question gets one AnsSelected row per option.
                        int selansid = int.Parse(line.Split(':')[1]);
                        InsertSelAnsFromFile(selansid, qidtemp);
                    }
                    // Line format "dt1anssno : 2#dtanssel : 4#dtandrand : 4": splitting on '#'
                    // gives the slot, the selected value and the expected value, and each part
                    // then splits on ':'. The arguments are passed as slot, AnsRand, AnsSel,
                    // matching the order SaveResToFile wrote them.
                    if (line.Contains("dt1anssno")) {
                        string[] dt1val = line.Split('#');
                        string dt1anssno = dt1val[0];
                        string dtanssel = dt1val[1];
                        string dtandrand = dt1val[2];

                        string dt1anss = dt1anssno.Split(':')[1];
                        string dtanss = dtanssel.Split(':')[1];
                        string dtandra = dtandrand.Split(':')[1];
                        InsertDragNDropFromFile(qidtemp, int.Parse(dt1anss), int.Parse(dtandra), int.Parse(dtanss));
                    }


                }
                sr.Close();

                // Regrades by Index from 1 to the row count, which matches the contiguous indexes
                // inserted above. Rows start with Incorrect set to 1, so a question that
                // updateincorrect leaves alone stays counted as wrong.
                int totalupdateques = GetQuestIdRecCount();
                for (int i = 1; i <= totalupdateques; i++) {
                    int qid = GetQidIndex(i);
                    string updatequetype = GetQuestonType(qid);
                    updateincorrect(updatequetype, qid);

                }


                // Categories are probed by Index 0 through count-1, so only categories whose Index
                // falls in that range can appear.
                totalcats = GetTotalCats();

                string[] CatName1 = new string[totalcats];
                double[] CatScore = new double[totalcats];
                double[] totalques = new double[totalcats];
                double[] totalcorrectques = new double[totalcats];
                for (int i = 0; i < totalcats; i++) {
                    CatName1[i] = "";
                    totalcorrectques[i] = 0;
                    totalques[i] = 0;
                    CatScore[i] = 0;

                }

                // Only categories with questions are scored. For example, 3 correct of 4 gives 75,
                // and 2 of 3 gives 66.67, which rounds to 67.
                for (int i = 0; i < totalcats; i++) {
                    if (GetCatTotalQues(i) != 0) {
                        CatName1[i] = populateCatNames(i);
                        totalques[i] = GetCatTotalQues(i);
                        totalcorrectques[i] = GetCatCorQues(i);
                        if (totalques[i] == 0)
                            CatScore[i] = 0;
                        else
                            CatScore[i] = Math.Round((totalcorrectques[i] * 100) / totalques[i]);
                    }
                }

                // CreateGradeList skips the same empty categories, so the serial numbers stay
                // consecutive.
                List<GradeList.clsGrade> gradelist = CreateGradeList(CatName1, CatScore);
                listView.Adapter = new GradeAdapter(this, gradelist);

            }
            else{

                // Grading path: the candidate comes from the "Canid" extra and the scoring rule
                // from "ExamType".
                int canid = Intent.GetIntExtra("Canid", -1);
                int exmtype = Intent.GetIntExtra("ExamType", -1);
                candname = GetUserName(canid);
                examname = GetExamName();
                exnum = GetExamNum();

                TextView showexname = FindViewById<TextView>(Resource.Id.textViewEXName);
                showexname.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                showexname.Text= GetExamName();

                TextView showexnum = FindViewById<TextView>(Resource.Id.textViewEXNum);
                showexnum.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                showexnum.Text=GetExamNum();

                TextView showcandidname = FindViewById<TextView>(Resource.Id.textViewCanName);
                showcandidname.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                showcandidname.Text=GetUserName(canid);

                            
                TextView showdt = FindViewById<TextView>(Resource.Id.textViewExDate);
                showdt.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                // Month/day/year with no zero padding, e.g. month 3 and day 7 give "3/7/" followed
                // by the year. The time is shown with colons, and timestr keeps a dash-separated
                // form.
                dtstr = DateTime.Today.Month.ToString() + '/' + DateTime.Today.Day.ToString() + '/' + DateTime.Today.Year.ToString();
                showdt.Text = dtstr;
                timestr = DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;
                string timestr2 = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
                TextView showtime = FindViewById<TextView>(Resource.Id.textViewExTime);
                showtime.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                showtime.Text = timestr2;

                string[] CatName1;
                double[] CatScore , totalques , totalcorrectques;

                // For types 0 and 500, the stored MaxScore and PassPercentage are scaled by 10,
                // and the score is the percentage times 10, rounded up. For example, 45 of 60
                // correct gives 75% and a score of 750, which passes against a PassPercentage of
                // 70 (700). With any other ExamType neither scoring block runs, and the glb fields
                // stay at 0 and "".
                if (exmtype == 0 || exmtype == 500) {

                    TextView showmaxscr = FindViewById<TextView>(Resource.Id.textViewMaxScore);
                    showmaxscr.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    glbMaxScore = GetMaxScore() * 10;
                    showmaxscr.Text = glbMaxScore.ToString();

                    TextView showpassscr = FindViewById<TextView>(Resource.Id.textViewPassScore);
                    showpassscr.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    glbPassScore = GetPassScore() * 10;
                    showpassscr.Text = glbPassScore.ToString();

                    int totcorans = GetCorrectQuestionCount();
                    int totques = GetQuestIdRecCount();

                    TextView showtotalscore = FindViewById<TextView>(Resource.Id.textViewScoreVal);
                    showtotalscore.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    // Decimal division keeps the fraction. 2 of 3 gives 66.666…, times 10 is
                    // 666.66, and the ceiling is 667, while the percentage below rounds separately
                    // to 67. Decimal Math.Round rounds halves to even, so 1 of 8 (12.5%) shows 12.
                    decimal temptottemp = ((decimal)totcorans * 100 / totques);
                    glbScoreObt = Math.Ceiling(temptottemp * 10);
                    showtotalscore.Text = glbScoreObt.ToString();

                    decimal percent = ((decimal)totcorans * 100 / totques);
                    glbperObt = Math.Round(percent, 0);

                    TextView showresult = FindViewById<TextView>(Resource.Id.textViewRes);
                    showresult.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    // The comparison is inclusive, so a score equal to the pass score is a PASS.
                    if (glbScoreObt >= glbPassScore) {
                        glbRes = "PASS";
                        showresult.SetTextColor(Android.Graphics.Color.Green);
                    } else {
                        glbRes = "FAIL";
                        showresult.SetTextColor(Android.Graphics.Color.Red);
                    }
                    showresult.Text = glbRes;
                }

                // For types 1 and 2, the score is MaxScore scaled by the fraction correct, e.g.
                // MaxScore 1000 with 45 of 60 correct gives 750. It is compared with the raw
                // PassPercentage value as stored.
                if (exmtype == 1 || exmtype == 2) {
                    TextView showmaxscr = FindViewById<TextView>(Resource.Id.textViewMaxScore);
                    showmaxscr.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    glbMaxScore = GetMaxScore();
                    showmaxscr.Text = glbMaxScore.ToString();

                    TextView showpassscr = FindViewById<TextView>(Resource.Id.textViewPassScore);
                    showpassscr.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    glbPassScore = GetPassScore() ;
                    showpassscr.Text = glbPassScore.ToString();

                    int totcorans = GetCorrectQuestionCount();
                    int totques = GetQuestIdRecCount();

                    TextView showtotalscore = FindViewById<TextView>(Resource.Id.textViewScoreVal);
                    showtotalscore.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    decimal temptottemp = glbMaxScore * totcorans / totques;
                    glbScoreObt = Math.Round(temptottemp, 0);
                    showtotalscore.Text = glbScoreObt.ToString();

                    decimal percent = ((decimal)totcorans * 100 / totques);
                    glbperObt = Math.Round(percent, 0);

                    TextView showresult = FindViewById<TextView>(Resource.Id.textViewRes);
                    showresult.SetTextSize(Android.Util.ComplexUnitType.Sp,pix);
                    if (glbScoreObt >= glbPassScore) {
                        glbRes = "PASS";
                        showresult.SetTextColor(Android.Graphics.Color.Green);
                    } else {
                        glbRes = "FAIL";
                        showresult.SetTextColor(Android.Graphics.Color.Red);
                    }
                    showresult.Text = glbRes;
                }



                // Same category scoring as the reload path. Names of empty categories are left
                // null here, but CreateGradeList never reads them.
                totalcats = GetTotalCats();
                                
                CatName1 = new string[totalcats];
                CatScore = new double[totalcats];
                totalques= new double[totalcats];
                totalcorrectques= new double[totalcats];
                for (int i = 0; i < totalcats; i++) {                    
                    totalcorrectques[i] = 0;
                    totalques[i] = 0;        
                    CatScore[i] = 0;
                }

                for (int i = 0; i < totalcats; i++) {
                    if (GetCatTotalQues(i) != 0) {
                        CatName1[i] = populateCatNames(i);
                        totalques[i] = GetCatTotalQues(i);
                        totalcorrectques[i] = GetCatCorQues(i);
                        if (totalques[i] == 0)
                            CatScore[i] = 0;
                        else
                            CatScore[i] = Math.Round((totalcorrectques[i] * 100) / totalques[i]);
                    }
                }

                List<GradeList.clsGrade> gradelist = CreateGradeList(CatName1, CatScore);
                listView.Adapter = new GradeAdapter(this, gradelist);
            }

            // The timeout notice is shown after either path has filled the screen.
            if (exitpnt == 1) {
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage("Exam time was over so exam ended.");
                alert.SetCancelable(false);
                alert.SetPositiveButton("OK", delegate { });
                Dialog dialog = alert.Create();
                dialog.Show();
            }

        }

        /// <summary>
        /// Closes the shared connection, returns to LoginActivity with the candidate name in "can",
        /// and finishes this screen.
        /// </summary>
        public override void OnBackPressed()  {

                connection.Close();
                Intent loginIntent = new Intent(this, typeof(LoginActivity));
                loginIntent.PutExtra("can", candname);
                StartActivity(loginIntent);
                Finish();

        }

        private void cmdClose_Click(Object sender, EventArgs e) {


                connection.Close();
                Intent loginIntent = new Intent(this, typeof(LoginActivity));
                loginIntent.PutExtra("can", candname);
                StartActivity(loginIntent);
                Finish();
            

        }

        /// <summary>
        /// Closes the shared connection before opening the review screen. This activity is not
        /// finished, so it stays on the back stack.
        /// </summary>
        private void cmdReviewQues_Click(Object sender, EventArgs e) {

            connection.Close();
            Intent reviewques = new Intent(this, typeof(ExamReviewQues));
            StartActivity(reviewques);


        }

        /// <summary>
        /// tempDel picks the mode: 0 saves the current result, and 1 (reload path) deletes the
        /// reloaded one.
        /// </summary>
        private void cmdSave_Click(Object sender, EventArgs e) {

            if (tempDel == 0) {
                string tempfilename = "";
                int checkresonce = 0;
                // The file name joins candidate, date digits and hour plus minute with no
                // separators, e.g. month 3, day 7, hour 9 and minute 5 give
                // "<candidate>_37<year>_95.txt". Because of that, a second save in the same minute
                // finds the same name and is refused.
                string tempdate = DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString() + DateTime.Today.Year.ToString();
                string temptime = DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString();
                tempfilename = (candname + "_" + tempdate + "_" + temptime + ".txt").Trim();
                String tempdate2 = DateTime.Today.Month.ToString() + "/" + DateTime.Today.Day.ToString() + "/" + DateTime.Today.Year.ToString();
                String temptime2 = DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();

                checkresonce = CheckResPresent(tempfilename);

                if (checkresonce != 0) {
                    Toast.MakeText(this, "Results already saved", ToastLength.Short).Show();
                    return;
                }

                // The row is stored first and the file second. The decimals already hold whole
                // numbers from Ceiling or Round, so Convert.ToInt32 does not change them.
                populateResults(candname, examname, tempdate2, temptime2, Convert.ToInt32(glbScoreObt), Convert.ToInt32(glbPassScore), Convert.ToInt32(glbMaxScore), Convert.ToInt32(glbperObt), glbRes, tempfilename, exnum);

                // The file is built from the current working tables, not from the values on
                // screen.
                SaveResToFile(tempfilename);

                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage("Results Saved");
                alert.SetCancelable(false);
                alert.SetPositiveButton("OK", delegate { });
                Dialog dialog = alert.Create();
                dialog.Show();

                // Disabling the button keeps this screen from saving the same result twice.
                Button cmdSave = FindViewById<Button>(Resource.Id.cmdSave);
                cmdSave.Click += cmdSave_Click;
                cmdSave.Enabled = false;
            } else {


                // Removes the ResultsBrief row at tempRec and the replayed file, then leaves for
                // LoginActivity. File.Delete does not throw when the file is already gone.
                DeleteResults(tempRec);
                File.Delete(tempFname);

                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(this);
                alert.SetMessage("Results Deleted");
                alert.SetCancelable(false);
                alert.SetPositiveButton("OK", delegate { });
                Dialog dialog = alert.Create();
                dialog.Show();

                Button cmdSave = FindViewById<Button>(Resource.Id.cmdSave);
                cmdSave.Click += cmdSave_Click;
                cmdSave.Enabled = false;

                connection.Close();
                Intent loginIntent = new Intent(this, typeof(LoginActivity));
                loginIntent.PutExtra("can", candname);
                StartActivity(loginIntent);
                Finish();


            }

        }

       
        /// <summary>
        /// Fills the summary from the ResultsBrief row with Index pos. The two lists come back in
        /// fixed column order, so pos must match an existing row or the indexing below throws.
        /// </summary>
        private void populateGradeScreen(int pos) {
            List<int> scorelist = GetScores(pos);
            List<String> detailslist = GetDetails(pos);

            glbScoreObt = scorelist[0];
            glbPassScore = scorelist[1];
            glbMaxScore = scorelist[2];
            glbperObt = scorelist[3];

            candname = detailslist[0];
            examname = detailslist[1];
            dtstr = detailslist[2];
            timestr = detailslist[3];
            glbRes = detailslist[4];
            exnum = detailslist[5];




            FindViewById<TextView>(Resource.Id.textViewMaxScore).Text = glbMaxScore.ToString();
            FindViewById<TextView>(Resource.Id.textViewPassScore).Text = glbPassScore.ToString();
            FindViewById<TextView>(Resource.Id.textViewScoreVal).Text = glbScoreObt.ToString();

            FindViewById<TextView>(Resource.Id.textViewEXName).Text = examname;
            FindViewById<TextView>(Resource.Id.textViewEXNum).Text = exnum;
            FindViewById<TextView>(Resource.Id.textViewCanName).Text = candname;
            FindViewById<TextView>(Resource.Id.textViewExDate).Text = dtstr;
            FindViewById<TextView>(Resource.Id.textViewExTime).Text = timestr;

            TextView showres= FindViewById<TextView>(Resource.Id.textViewRes);
            showres.Text = glbRes;
            // Only the exact text "PASS" turns green; any other stored result shows red.
            if(glbRes == "PASS")
                showres.SetTextColor(Android.Graphics.Color.Green);
            else
                showres.SetTextColor(Android.Graphics.Color.Red);

        }
               

        /// <summary>
        /// Builds one row per category that has questions, looping to totalcats and re-querying
        /// each count. The category name is used as a composite format string with the index as its
        /// argument, so a name containing {0} shows the index there.
        /// </summary>
        private List<GradeList.clsGrade> CreateGradeList(string[] catname, double[] catscores) {
            List<GradeList.clsGrade> list = new List<GradeList.clsGrade>();
            int srno = 1;


            for (int i = 0; i < totalcats; i++) {

                if (GetCatTotalQues(i) != 0) {
                    string tempname = catname[i];
                    double tempscores = catscores[i];

                    GradeList.clsGrade data = new GradeList.clsGrade() {
                        SerialNum = srno.ToString(),
                        CategoryName = String.Format(tempname, i),
                        CategoryScore = tempscores.ToString(),
                    };



                    list.Add(data);
                    srno++;
                }
            }

            return list;
        }
        
        /// <summary>
        /// Sets or clears the Incorrect flag in QuestIds for one question. Only types "S", "M" and
        /// "DT2" (after trimming) are graded, and for S and M a question with no AnsSelected row
        /// keeps its current flag.
        /// </summary>
        void updateincorrect(string qType, int qid) {

            if (qType.Trim() == "S") {

                //=== first see even if any answer is selected for current question id ===
                if (CheckIfAnsRecPresent(qid) != 0) {
                    // Compares the Index of the first answer marked correct with the first
                    // selected answer.
                    string getans = GetCorAnsS(qid);
                    if (GetSelAnsFromDBS(qid) == int.Parse(getans))
                        RemoveInCorrectFlag(qid);
                    else
                        SetIncorrectFlag(qid);
                }
            }

            if (qType.Trim() == "M") {
                //=== first see even if any answer is selected for current question id ===
                if (CheckIfAnsRecPresent(qid) != 0) {
                    // Builds 0/1 vectors as long as the option count and requires every position
                    // to match. With 4 options and correct {1,3}, selecting {1,3} gives 1010
                    // against 1010, 4 matches, and the question is correct; selecting {1} gives
                    // 1000, only 3 matches, and it is incorrect. Option numbers must lie between 1
                    // and the option count to fit the arrays.
                    List<string> corans = GetCorAnsM(qid);

                    List<string> selans = GetSelAnsFromDBM(qid);

                    int numofoptions = GetOptionNum(qid);
                    int[] coranss = new int[numofoptions];
                    for (int i = 0; i < numofoptions; i++)
                        coranss[i] = 0;
                    foreach (var item in corans) {
                        int checknum = int.Parse(item);
                        coranss[checknum - 1] = 1;
                    }

                    int[] selansw = new int[numofoptions];
                    for (int i = 0; i < numofoptions; i++)
                        selansw[i] = 0;
                    foreach (var item in selans) {
                        int checknum = int.Parse(item);
                        selansw[checknum - 1] = 1;
                    }

                    int checknumansw = 0;
                    for (int i = 0; i < numofoptions; i++) {
                        if (coranss[i] == selansw[i])
                            checknumansw++;
                    }

                    if (checknumansw == numofoptions)
                        RemoveInCorrectFlag(qid);
                    else
                        SetIncorrectFlag(qid);
                }
            }

            if (qType.Trim() == "DT2") {
                // Counts visible drop slots; each slot is right when AnsSel equals AnsRand and is
                // not 0. For example, slots (2,2), (1,1) and (0,0) give 2 of 3, which is
                // incorrect. With no visible slots, 0 equals 0 and the question counts as correct.
                int totdragques = GetDragQuesOptionsNum(qid);
                int calctotcorclickans = 0;
                for (int ind = 1; ind <= totdragques; ind++) {
                    int[] anss = GetDragAnsSel1(qid, ind);


                    if (anss[0] == anss[1] && anss[0] != 0)
                        calctotcorclickans++;
                }

                if (calctotcorclickans == totdragques)
                    RemoveInCorrectFlag(qid);
                else
                    SetIncorrectFlag(qid);
            }
        }

        /// <summary>
        /// Removes one stored result summary by its Index; the text file is deleted separately by
        /// the caller.
        /// </summary>
        public static void DeleteResults(int pos) {
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "DELETE FROM ResultsBrief WHERE [Index]=@pos";
                cmd.Parameters.Add(new SqliteParameter("@pos", pos));
                cmd.ExecuteNonQuery();

            }
        }

        /// <summary>
        /// Empties the whole table rather than one exam's rows; the next two helpers do the same
        /// for their tables.
        /// </summary>
        public static void DeleteQuestId() {
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "DELETE FROM QuestIds";
                cmd.ExecuteNonQuery();
            }
        }

        public static void DeleteAnsSelected() {
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "DELETE FROM AnsSelected";
                cmd.ExecuteNonQuery();
            }
        }

        public static void DeleteNotes() {
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "DELETE FROM User_Notes";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sets CatId on an existing QuestIds row. If no row has that qid, such as a catid line
        /// read before any qid line (qidtemp 0), nothing changes.
        /// </summary>
        public static void populateCatQuesID(int cat, int qid) {
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "UPDATE QuestIds SET CatId=@catid WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@catid", cat));
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The row count doubles as the highest Index, since Index runs from 1 without gaps when
        /// rows are inserted in order.
        /// </summary>
        public static int GetQuestIdRecCount() {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM QuestIds";

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// ExecuteScalar gives null when no row matches, and Convert.ToInt32 turns that into 0.
        /// </summary>
        public static int GetQidIndex(int qindex) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT QId FROM QuestIds WHERE [Index]=@qindex";
                cmd.Parameters.Add(new SqliteParameter("@qindex", qindex));

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }
        /// <summary>
        /// Reads the first matching row, so a Questions row must exist for qid.
        /// </summary>
        public static string GetQuestonType(int qid) {
            string st = "";

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT QType FROM Questions WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    st = dr["QType"].ToString();
                }

            }
            return st;
        }
        /// <summary>
        /// Looks up the candidate's display name by User_Id in Singuser_login.
        /// </summary>
        public static string GetUserName(int cid) {
            string st = "";

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT User_Name FROM Singuser_login WHERE User_Id=@cid";
                cmd.Parameters.Add(new SqliteParameter("@cid", cid));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    st = dr["User_Name"].ToString();
                }

            }
            return st;
        }

        /// <summary>
        /// Reads the configuration row with SrNo 1. GetExamNum below reads the same row.
        /// </summary>
        public static string GetExamName() {
            string st = "";

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT ExamName FROM Adminconfig WHERE SrNo=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", "1"));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    st = dr["ExamName"].ToString();
                }

            }
            return st;
        }

        public static string GetExamNum() {
            string st = "";

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT ExamNum FROM Adminconfig WHERE SrNo=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", "1"));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    st = dr["ExamNum"].ToString();
                }

            }
            return st;
        }

        /// <summary>
        /// The row count of AnsSelected for the question; any nonzero value means an answer was
        /// recorded.
        /// </summary>
        public static int CheckIfAnsRecPresent(int qid) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM AnsSelected WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Index of the first answer flagged CorrectAns '1', returned as text for the caller to
        /// parse.
        /// </summary>
        public static string GetCorAnsS(int qid) {
            string corans = "";
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    corans = dr["Index"].ToString();
                }



            }
            return corans;
        }

        /// <summary>
        /// Reads only the first AnsSelected row, which is all a single-answer question needs.
        /// </summary>
        public static int GetSelAnsFromDBS(int qid) {
            int selans = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT Answer FROM AnsSelected WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    selans = int.Parse(dr["Answer"].ToString());
                }


            }
            return selans;
        }

        /// <summary>
        /// Incorrect is written as the text "0" here and "1" in SetIncorrectFlag, and
        /// GetCorrectQuestionCount counts the "0" rows.
        /// </summary>
        public static void RemoveInCorrectFlag(int qid) {
            using (var cmd = connection.CreateCommand()) {

                cmd.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@setvalue", "0"));
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.ExecuteNonQuery();
            }
        }

        public static void SetIncorrectFlag(int qid) {
            using (var cmd = connection.CreateCommand()) {

                cmd.CommandText = "UPDATE QuestIds SET Incorrect=@setvalue WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@setvalue", "1"));
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every correct option Index, in reader order.
        /// </summary>
        public static List<string> GetCorAnsM(int qid) {
            List<string> corans = new List<string>();

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT [Index] FROM Answers WHERE CorrectAns='1' AND QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    while (dr.Read()) {
                        corans.Add(dr["Index"].ToString());
                    }
                }


            }
            return corans;
        }

        public static List<string> GetSelAnsFromDBM(int qid) {
            List<string> selans = new List<string>();
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT Answer FROM AnsSelected WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    while (dr.Read()) {
                        selans.Add(dr["Answer"].ToString());
                    }
                }

            }
            return selans;
        }
        /// <summary>
        /// Finds a ResultsBrief Index by name, date, time, percentage and result; ExecuteScalar's
        /// null becomes 0 when nothing matches.
        /// </summary>
        public static int GetRecordNum(string tempname, string tempexdt, string tempextime, string tempexper, string tempexres) {
            int pos = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT [Index] FROM ResultsBrief WHERE CandidateName=@tempname AND ExDate=@tempexdt AND ExTime=@tempextime AND Percentage=@tempexper AND Result=@tempexres";



                cmd.Parameters.Add(new SqliteParameter("@tempname", tempname));
                cmd.Parameters.Add(new SqliteParameter("@tempexdt", tempexdt));
                cmd.Parameters.Add(new SqliteParameter("@tempextime", tempextime));
                cmd.Parameters.Add(new SqliteParameter("@tempexper", tempexper));
                cmd.Parameters.Add(new SqliteParameter("@tempexres", tempexres));


                pos = Convert.ToInt32(cmd.ExecuteScalar());

            }
            return pos;

        }

        /// <summary>
        /// Number of answer options, which sizes the vectors in multiple-answer grading and sets
        /// the count of Ansid lines in the saved file.
        /// </summary>
        public static int GetOptionNum(int qid) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {

                cmd.CommandText = "SELECT COUNT(*) FROM Answers WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Counts only rows with Quesctlvisible 1. Callers then read slots 1 through that count by
        /// AnsSrno.
        /// </summary>
        public static int GetDragQuesOptionsNum(int qid) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {

                cmd.CommandText = "SELECT COUNT(*) FROM DragNDrop WHERE Qid=@qid AND Quesctlvisible=@i";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.Parameters.Add(new SqliteParameter("@i", 1));
                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }
        /// <summary>
        /// Returns AnsSel in element 0 and AnsRand in element 1 for one slot.
        /// </summary>
        public static int[] GetDragAnsSel1(int qid,int i) {
            int[] retval=new int[2];
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT AnsSel,AnsRand FROM DragNDrop WHERE QId=@qid AND AnsSrno=@i";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.Parameters.Add(new SqliteParameter("@i",i));

                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    retval[0] = int.Parse(dr["AnsSel"].ToString());
                    retval[1] = int.Parse(dr["AnsRand"].ToString());
                }
            }
            return retval;
        }

        /// <summary>
        /// Zeroes AnsRand and AnsSel on every visible DragNDrop row for all questions; the rows
        /// themselves remain for InsertDragNDropFromFile to update.
        /// </summary>
        public static void ClearDragNDrop() {
            int clearans = 0;
            int diffset = 1;
            using (var cmd = connection.CreateCommand()) {

                cmd.CommandText = "UPDATE DragNDrop SET AnsRand=@reset, AnsSel=@reset WHERE Quesctlvisible=@tempset";
                cmd.Parameters.Add(new SqliteParameter("@reset", clearans));
                cmd.Parameters.Add(new SqliteParameter("@tempset", diffset));
               
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// File name stored with the ResultsBrief row at Index pos, used by the reload path.
        /// </summary>
        public static string GetResFileName(int pos) {
            string fname="";
            using (var cmd = connection.CreateCommand()) {
               
                cmd.CommandText = "SELECT FileName FROM ResultsBrief WHERE [Index]=@k";
                cmd.Parameters.Add(new SqliteParameter("@k", pos));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    fname = dr["FileName"].ToString();
                }

            }
            return fname;
        }

        /// <summary>
        /// New rows start with DiffLvl "NA", Attempted and Bookmarked "0", and Incorrect "1". CatId
        /// is filled later by populateCatQuesID, and the flag by updateincorrect.
        /// </summary>
        public static void InsertQidFromFile(int qindex, int qid) {

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "INSERT INTO QuestIds ([Index],QId,DiffLvl,Attempted,Bookmarked,Incorrect) VALUES (@i,@qid,@dlvl,@atm,@bkmark,@Incor)";
                cmd.Parameters.Add(new SqliteParameter("@i", qindex));
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.Parameters.Add(new SqliteParameter("@dlvl", "NA"));
                cmd.Parameters.Add(new SqliteParameter("@atm", "0"));
                cmd.Parameters.Add(new SqliteParameter("@bkmark", "0"));
                cmd.Parameters.Add(new SqliteParameter("@Incor", "1"));

                cmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// The note is stored as read. A note saved as "NA" comes back as " NA", with the space
        /// that followed the colon in the file.
        /// </summary>
        public static void InsertNotesFromFile(string notes, int qid) {

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "INSERT INTO User_Notes (notesfor_ques,QId) VALUES(@notes,@qid)";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.Parameters.Add(new SqliteParameter("@notes", notes));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// One AnsSelected row per call, so repeated selansid lines give a multiple-answer question
        /// several rows.
        /// </summary>
        public static void InsertSelAnsFromFile(int selans, int qid) {

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "INSERT INTO AnsSelected (QId,Answer) VALUES (@qid,@rdosel)";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.Parameters.Add(new SqliteParameter("@rdosel", selans));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Updates rather than inserts, so it only changes an existing DragNDrop row with that qid
        /// and slot.
        /// </summary>
        public static void InsertDragNDropFromFile(int qid, int srno, int ansrand, int selans) {

            
            using (var cmd = connection.CreateCommand()) {


                cmd.CommandText = "UPDATE DragNDrop SET AnsRand=@ansrand, AnsSel=@selans WHERE Qid=@qid AND AnsSrno=@srno";
                cmd.Parameters.Add(new SqliteParameter("@ansrand", ansrand));
                cmd.Parameters.Add(new SqliteParameter("@selans", selans));
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));
                cmd.Parameters.Add(new SqliteParameter("@srno", srno));
                cmd.ExecuteNonQuery();
                
            }
        }

        /// <summary>
        /// No WHERE clause: ExecuteScalar returns the first column of the first AdminConfig row,
        /// and 0 when the table is empty.
        /// </summary>
        public static int GetMaxScore() {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT MaxScore FROM AdminConfig";

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Reads the raw PassPercentage value; the grading path may scale it by 10.
        /// </summary>
        public static int GetPassScore() {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT PassPercentage FROM AdminConfig";

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Counts correct questions across all of QuestIds.
        /// </summary>
        public static int GetCorrectQuestionCount() {
            int retval = 0;

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM QuestIds WHERE Incorrect=@corans";
                cmd.Parameters.Add(new SqliteParameter("@corans", "0"));

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Total row count of categories; the category loops use it as their upper bound.
        /// </summary>
        public static int GetTotalCats() {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM categories";

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Returns how many categories rows have the given Index.
        /// </summary>
        public static int checkifcatpresent(int k) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM categories WHERE [Index]=@k";
                cmd.Parameters.Add(new SqliteParameter("@k", k));
                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Reads the first matching row, so a category with that Index must exist.
        /// </summary>
        public static string populateCatNames(int k) {
            string st="";
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT CatName FROM categories WHERE [Index]=@k";
                cmd.Parameters.Add(new SqliteParameter("@k", k));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    st = dr["CatName"].ToString();
                }

            }
            return st;
        }

        /// <summary>
        /// Question count per category, taken from CatId in QuestIds.
        /// </summary>
        public static int GetCatTotalQues(int catid) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM QuestIds WHERE CatId=@cid";
                cmd.Parameters.Add(new SqliteParameter("@cid", catid));

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// Counts the category's questions whose Incorrect flag is 0.
        /// </summary>
        public static int GetCatCorQues(int catid) {
            int retval = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM QuestIds WHERE CatId=@cid AND Incorrect=0";
                cmd.Parameters.Add(new SqliteParameter("@cid", catid));

                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        /// <summary>
        /// A nonzero count means a result with this file name is already stored, and cmdSave_Click
        /// then refuses to save again.
        /// </summary>
        public static int CheckResPresent(string fname) {
            int retval = 0;

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT COUNT(*) FROM ResultsBrief WHERE FileName=@fname";
                cmd.Parameters.Add(new SqliteParameter("@fname", fname));
                retval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return retval;
        }

        public static void populateResults(string cname, string exname, string exdate, string extime, int score, int pscore, int mscore, int per, string res, string fname, string examnum) {

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "INSERT INTO ResultsBrief (CandidateName,UserName,ExamName,ExDate,ExTime,Score,PassScore,MaxScore,Percentage,Result,FileName,ExamNum) VALUES (@cname,@cname,@exname,@exdate,@extime,@scr,@pscr,@mscr,@per,@res,@fname,@exnum)";
                cmd.Parameters.Add(new SqliteParameter("@cname", cname));
                cmd.Parameters.Add(new SqliteParameter("@exname", exname));
                cmd.Parameters.Add(new SqliteParameter("@exdate", exdate));
                cmd.Parameters.Add(new SqliteParameter("@extime", extime));
                cmd.Parameters.Add(new SqliteParameter("@scr", score));
                cmd.Parameters.Add(new SqliteParameter("@pscr", pscore));
                cmd.Parameters.Add(new SqliteParameter("@mscr", mscore));
                cmd.Parameters.Add(new SqliteParameter("@per", per));
                cmd.Parameters.Add(new SqliteParameter("@res", res));
                cmd.Parameters.Add(new SqliteParameter("@fname", fname));
                cmd.Parameters.Add(new SqliteParameter("@exnum", examnum));
                cmd.ExecuteNonQuery();

            }

        }

        /// <summary>
        /// Writes one block per question in Index order: "qid: ", "qtype: ", "catid: " and "unotes:
        /// " lines, one "Ansid:n" line per option, then answer lines. For example, a single-answer
        /// question 42 in category 3 with 4 options and answer 2 writes qid: 42, qtype: S, catid:
        /// 3, unotes: NA, Ansid:1 to Ansid:4, and selansid : 2.
        /// </summary>
        public static int SaveResToFile(string fname) {
            int retresult = 0;

            string tempstring = "";
            fname.Trim();

            int totinq = GetQuestIdRecCount();
            for (int i = 1; i <= totinq; i++) {
                int tempqid = GetQidIndex(i);
                // The category here comes from Questions.CatInd, not from QuestIds.CatId.
                int tempcat = GetCatId(tempqid);
                string tempqtype = GetQuestonType(tempqid);
                string tempnote = GetNotes(tempqid);
                CheckIfQuestionCorrect(tempqid);

                // An empty note is written as "NA", so the unotes line always carries text.
                if (tempnote == "")
                    tempnote = "NA";
                int cansnum = GetOptionNum(tempqid);

                string tempfilestr = "";
                int tempansid = 0;

                List<string> templist = new List<string>();
                string tempDTString = "";

                for (int kk = 1; kk <= cansnum; kk++)
                    tempfilestr = tempfilestr + "Ansid:" + kk.ToString() + "\n";

                if (tempqtype.Trim() == "S") {
                    if (CheckIfAnsRecPresent(tempqid) != 0) {
                        tempansid = GetSelAnsFromDBS(tempqid);
                        // A stored single answer of 0 is not written.
                        if (tempansid != 0)
                            tempDTString = ("selansid : " + tempansid.ToString() + "\n");
                    }
                }

                if (tempqtype.Trim() == "M") {
                    if (CheckIfAnsRecPresent(tempqid) != 0) {
                        templist = GetSelAnsFromDBM(tempqid);
                        if (templist.Count != 0) {
                            foreach (var item in templist) {
                                tempDTString = tempDTString + ("selansid : " + item + "\n");
                            }
                        }
                    }
                }

                // Each visible slot is written as slot#selected#expected, the format the reload
                // loop splits on '#'.
                if (tempqtype.Trim() == "DT2") {
                    int totdragques = GetDragQuesOptionsNum(tempqid);
                    for (int ind = 1; ind <= totdragques; ind++) {
                        int[] anss = GetDragAnsSel1(tempqid, ind);
                        tempDTString = tempDTString + ("dt1anssno : " + ind.ToString() + "#dtanssel : " + anss[0].ToString() + "#dtandrand : " + anss[1].ToString() + "\n");
                    }
                }

                tempstring = tempstring + "qid: " + tempqid.ToString() + "\nqtype: " + tempqtype + "\ncatid: " + tempcat.ToString() + "\nunotes: " + tempnote + "\n" + tempfilestr + tempDTString;

            }

            string resFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fname);

            // Opens in append mode, so an existing file of the same name gets the new blocks added
            // to its end. The method returns 1 once writing finishes; any exception passes to the
            // caller.
            using (StreamWriter writer = new StreamWriter(resFilePath, true)) {
                writer.WriteLine(tempstring);
                retresult = 1;
            }
            return retresult;
        }
        /// <summary>
        /// Returns Score, PassScore, MaxScore and Percentage in that order. It is empty when no row
        /// matches, and a second matching row would append four more values.
        /// </summary>
        public static List<int> GetScores(int pos) {

            List<int> retlist = new List<int>();
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT Score,PassScore,MaxScore,Percentage FROM ResultsBrief WHERE [Index]=@pos";
                cmd.Parameters.Add(new SqliteParameter("@pos", pos));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    while (dr.Read()) {
                        int tempscr = Convert.ToInt32(dr["Score"].ToString());
                        int temppass = Convert.ToInt32(dr["PassScore"].ToString());
                        int tempmax = Convert.ToInt32(dr["MaxScore"].ToString());
                        int tempper = Convert.ToInt32(dr["Percentage"].ToString());

                        retlist.Add(tempscr);
                        retlist.Add(temppass);
                        retlist.Add(tempmax);
                        retlist.Add(tempper);

                    }
                }

            }
            return retlist;
        }

        /// <summary>
        /// Returns CandidateName, ExamName, ExDate, ExTime, Result and ExamNum in that order, the
        /// order populateGradeScreen indexes.
        /// </summary>
        public static List<String> GetDetails(int pos) {
            List<string> retlist = new List<string>();
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT CandidateName,ExamName,ExDate,ExTime,Result,ExamNum FROM ResultsBrief WHERE [Index]=@pos";
                cmd.Parameters.Add(new SqliteParameter("@pos", pos));
                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    while (dr.Read()) {
                        retlist.Add(dr["CandidateName"].ToString());
                        retlist.Add(dr["ExamName"].ToString());
                        retlist.Add(dr["ExDate"].ToString());
                        retlist.Add(dr["ExTime"].ToString());
                        retlist.Add(dr["Result"].ToString());
                        retlist.Add(dr["ExamNum"].ToString());
                    }
                }
            }
            return retlist;
        }

        /// <summary>
        /// Reads CatInd from Questions and returns 0 when the question is absent.
        /// </summary>
        public static int GetCatId(int tempqid) {
            int returnval = 0;

            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT CatInd FROM Questions WHERE QId=@tempqid";
                cmd.Parameters.Add(new SqliteParameter("@tempqid", tempqid));

                returnval = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return returnval;
        }

        /// <summary>
        /// Returns the first note stored for the question.
        /// </summary>
        public static String GetNotes(int qid) {
            String retNotes = "";
            using (var cmd = connection.CreateCommand()) {

                cmd.CommandText = "SELECT notesfor_ques FROM User_Notes WHERE QId=@qid";
                cmd.Parameters.Add(new SqliteParameter("@qid", qid));

                using (SqliteDataReader dr = cmd.ExecuteReader()) {
                    dr.Read();
                    retNotes = dr["notesfor_ques"].ToString();
                }

            }
            return retNotes;
        }

        /// <summary>
        /// Returns the stored Incorrect flag itself, so 1 means the question was graded wrong and 0
        /// means right. A missing row also gives 0.
        /// </summary>
        public static int CheckIfQuestionCorrect(int tempqid) {
            int incorrect = 0;
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = "SELECT Incorrect FROM QuestIds WHERE QId=@tempqid";
                cmd.Parameters.Add(new SqliteParameter("@tempqid", tempqid));

                incorrect = Convert.ToInt32(cmd.ExecuteScalar());
            }
            return incorrect;
        }

        
    }
}

/*
 * Lets the user choose how to start a session and launches the matching activity with extras that
 * describe the question range. The choices are learn mode over all questions, over bookmarked
 * questions or over a typed range, a numbered or final exam, or the results screen. OnCreate opens
 * the static SQLite connection and reads from it the question count, the questions per exam and
 * the exam time. It also builds the exam and learning radio buttons in code. The three top-level
 * radio handlers enable one group, disable the others and set glbExamMode, glbResults and
 * ExamSelected, which cmdSubmit_Click then reads. Every path that leaves the screen closes the
 * shared connection first, and the static query helpers depend on it having been opened here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Mono.Data.Sqlite;
using System;
using System.IO;

using Path = System.IO.Path;
using Android.Content.PM;

namespace CCNA
{
    /// <summary>
    /// With orientation and screen size handled by the activity, a rotation does not run OnCreate
    /// again. The connection is therefore not reopened, and the generated buttons are not rebuilt.
    /// </summary>
    [Activity(Label = "Mode", MainLauncher = false, Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ModeActivity : Activity
    {
        /// <summary>
        /// Shared by the static Get helpers. It is opened in OnCreate and closed before each
        /// navigation away from this screen.
        /// </summary>
        public static SqliteConnection connection;

        public int pix;
        public int cid;
        int ques, totques, prodActive;
        string dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "ccnaexamsim.sqlite");
        /// <summary>
        /// The Exam extra for exam mode: 1 for a numbered exam and 2 for the final exam. The learn
        /// paths pass 0 or 500 directly instead.
        /// </summary>
        int Exam = 1;
        public bool glbExamMode, glbResults;
        /// <summary>
        /// Holds the Id of the checked exam button. Ids equal the button index, so Exam 1 is 0 and
        /// Final Exam is numExam.
        /// </summary>
        public int glbExamNum;
        /// <summary>
        /// The upper bound for the typed range check in learn option 2.
        /// </summary>
        int temptot;
        RadioButton rdoLearn, rdoExam,rdoResults;
        RadioGroup radioExamGrp, radioLearnGrp;
        /// <summary>
        /// The learning option that was picked: 0 for all questions, 1 for bookmarked, 2 for a
        /// typed range. It keeps the default 0 if no option was picked, so Submit then takes the
        /// all-questions path.
        /// </summary>
        int learnmodeoption;
        EditText SelQuestion, StartQuestion;
        TextView txtSel1, txtSel2, txtTot;
        LinearLayout grpExam;

        //For exam option
        int numExam;
        public bool ExamSelected;
        int numQExam, totalExamQues;
        int ExamTime;
        Button confEx;
        CheckBox chkRQuestion;
        int randomize;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.zMode);
            // Must open before GetExamTime, GetTotQues and GetNumOfQPExam run below, because they
            // all query through this connection.
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();
            // -1 if the extra is missing. The value is only passed on to the next activity.
            cid = Intent.GetIntExtra("cid", -1);

            pix = Resources.GetInteger(Resource.Integer.fontSize);
            prodActive = 1;
            FindViewById<Button>(Resource.Id.button1).Click += cmdSubmit_Click;
            FindViewById<Button>(Resource.Id.cmdExitM).Click += cmdExit_Click;

            chkRQuestion = FindViewById<CheckBox>(Resource.Id.chkRQuestion);
            // Randomizing stays off until learning option 0 or 2 is chosen.
            chkRQuestion.Enabled = false;
            chkRQuestion.Checked = false;

            rdoLearn = FindViewById<RadioButton>(Resource.Id.rdoLearn);
            rdoExam = FindViewById<RadioButton>(Resource.Id.rdoExam);
            rdoResults = FindViewById<RadioButton>(Resource.Id.rdoResults);

            rdoLearn.CheckedChange += rdoLearn_CheckedChange;
            rdoExam.CheckedChange += rdoExam_CheckedChange;
            rdoResults.CheckedChange += rdoResults_CheckedChange;

            //Exam Grp
            grpExam = FindViewById<LinearLayout>(Resource.Id.grpExam);
            // Disabling the group layout does not disable its children, which is why disableRadio
            // is called once the buttons exist.
            grpExam.Enabled = false;

            ExamSelected = false;
            ExamTime = GetExamTime();
            totalExamQues = GetTotQues();

            numQExam = GetNumOfQPExam();
            // Integer division, so 130 questions at 30 per exam gives 4 numbered exams, and the
            // remaining 10 questions fall in none of them. If NofQuesPerExam reads as 0, this
            // throws DivideByZeroException.
            numExam = totalExamQues / numQExam;

            // One extra slot holds the Final Exam button.
            RadioButton[] rdo = new RadioButton[numExam + 1];

            radioExamGrp = FindViewById<RadioGroup>(Resource.Id.grpExam);

            for (int i = 0; i < numExam; i++)
            {
                rdo[i] = new RadioButton(this);
                rdo[i].Text = "Exam " + (i + 1).ToString();
                // Setting Id to the index lets radioExamGrp_CheckedChange use CheckedId directly
                // as the exam number.
                rdo[i].Id = i;
                rdo[i].SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
                radioExamGrp.Orientation = Android.Widget.Orientation.Vertical;
                radioExamGrp.AddView(rdo[i]);
                // Final Exam is added only after the last numbered exam. If numExam is 0 the loop
                // never runs and no exam buttons appear.
                if (i == numExam - 1)
                {
                    rdo[i + 1] = new RadioButton(this);
                    rdo[i + 1].Text = "Final Exam";
                    rdo[i + 1].Id = i + 1;
                    rdo[i + 1].SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
                    radioExamGrp.AddView(rdo[i + 1]);
                }
            }

            // The exam buttons stay disabled until rdoExam is checked.
            disableRadio();

            radioExamGrp.CheckedChange += radioExamGrp_CheckedChange;

            // Ids 0 to 2 match the learnmodeoption branches in cmdSubmit_Click.
            RadioButton[] rdl = new RadioButton[3];
            radioLearnGrp = FindViewById<RadioGroup>(Resource.Id.grpLearning);
            for (int i = 0; i < 3; i++)
            {
                

                rdl[i] = new RadioButton(this);
                rdl[i].Id = i;
                rdl[i].SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

                radioLearnGrp.Orientation = Android.Widget.Orientation.Vertical;

                if(i==0)
                {
                    rdl[i].Text = "Select All Questions";

                }else if(i==1)
                {
                    rdl[i].Text = "Select Bookmarked Questions";
                }else
                {
                    rdl[i].Text = "Select Questions";
                }

                radioLearnGrp.AddView(rdl[i]);
            }

          

            disableRadiolearn();
            radioLearnGrp.CheckedChange += radioLearnGrp_CheckedChange;

            //Disable the Questions and Start Number fields when no radio button is selected
            txtSel1 = FindViewById<TextView>(Resource.Id.txtSel1);
            txtSel2 = FindViewById<TextView>(Resource.Id.txtSel2);
            txtTot = FindViewById<TextView>(Resource.Id.txtTot);
            SelQuestion = FindViewById<EditText>(Resource.Id.selQues);
            // InputTypes.Null keeps the keyboard from opening until option 2 switches these fields
            // to ClassNumber.
            SelQuestion.InputType = Android.Text.InputTypes.Null;
            SelQuestion.Enabled = false;
            chkRQuestion.Enabled = false;
            chkRQuestion.Checked = false;

            txtSel1.SetTextColor(Android.Graphics.Color.LightGray);
            txtSel2.SetTextColor(Android.Graphics.Color.LightGray);
            txtTot.SetTextColor(Android.Graphics.Color.LightGray);

            // This field holds the start question number, and the selQues field holds how many
            // questions to take.
            StartQuestion = FindViewById<EditText>(Resource.Id.ediEndQ);
            StartQuestion.InputType = Android.Text.InputTypes.Null;
            StartQuestion.Enabled = false;

            // With prodActive 0 the range is limited to 25 questions. Otherwise it uses the real
            // row count, shown as "OF n".
            if (prodActive == 0)
            {
                temptot = 25;
                txtTot.Text = "OF 25";
            }
            else
            {
                temptot = GetTotQues();
                txtTot.Text = "OF " + temptot.ToString();
            }


        }
        /// <summary>
        /// Enabled is set on each child, since the group's own flag does not reach them.
        /// </summary>
        void disableRadiolearn()
        {
            for (int i = 0; i < radioLearnGrp.ChildCount; i++)
            {
                radioLearnGrp.GetChildAt(i).Enabled = false;
            }
        }
        void disableRadio()
        {
            for (int i = 0; i < radioExamGrp.ChildCount; i++)
            {
                radioExamGrp.GetChildAt(i).Enabled = false;
            }
        }

        void enableRadio()
        {
            for (int i = 0; i < radioExamGrp.ChildCount; i++)
            {
                radioExamGrp.GetChildAt(i).Enabled = true;
            }

        }
        void enableRadiolearn()
        {
            for (int i = 0; i < radioLearnGrp.ChildCount; i++)
            {
                radioLearnGrp.GetChildAt(i).Enabled = true;
            }
        }
        /// <summary>
        /// Only records the choice. The question range is worked out on Submit.
        /// </summary>
        private void radioExamGrp_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            glbExamNum = e.CheckedId;
            ExamSelected = true;
        }

        private void radioLearnGrp_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            learnmodeoption = e.CheckedId;

            // All questions: the range fields stay off, but randomizing may be chosen.
            if (e.CheckedId == 0)
            {
                SelQuestion = FindViewById<EditText>(Resource.Id.selQues);
                SelQuestion.Enabled = false;
                chkRQuestion.Enabled = true;
                StartQuestion = FindViewById<EditText>(Resource.Id.ediEndQ);
                StartQuestion.Enabled = false;
                txtSel1.SetTextColor(Android.Graphics.Color.LightGray);
                txtSel2.SetTextColor(Android.Graphics.Color.LightGray);
                txtTot.SetTextColor(Android.Graphics.Color.LightGray);
            }
            // Bookmarked: randomizing is turned off and unchecked, and this path sends no "random"
            // extra.
            if (e.CheckedId == 1)
            {
                SelQuestion = FindViewById<EditText>(Resource.Id.selQues);
                SelQuestion.Enabled = false;
                StartQuestion = FindViewById<EditText>(Resource.Id.ediEndQ);
                StartQuestion.Enabled = false;
                chkRQuestion.Enabled = false;
                chkRQuestion.Checked = false;
                txtSel1.SetTextColor(Android.Graphics.Color.LightGray);
                txtSel2.SetTextColor(Android.Graphics.Color.LightGray);
                txtTot.SetTextColor(Android.Graphics.Color.LightGray);
            }
            // Typed range: both fields take numbers, and the labels turn black to show they are
            // active.
            if (e.CheckedId == 2)
            {
                SelQuestion = FindViewById<EditText>(Resource.Id.selQues);
                SelQuestion.Enabled = true;
                StartQuestion = FindViewById<EditText>(Resource.Id.ediEndQ);
                StartQuestion.Enabled = true;
                chkRQuestion.Enabled = true;
                chkRQuestion.Checked = false;
                SelQuestion.InputType = Android.Text.InputTypes.ClassNumber;
                StartQuestion.InputType = Android.Text.InputTypes.ClassNumber;
                txtSel1.SetTextColor(Android.Graphics.Color.Black);
                txtSel2.SetTextColor(Android.Graphics.Color.Black);
                txtTot.SetTextColor(Android.Graphics.Color.Black);
            }
        }

        /// <summary>
        /// Checking Results hides the keyboard and disables the other choices. Unchecking only
        /// clears glbResults, because the handler of the newly checked button enables its own
        /// group.
        /// </summary>
        private void rdoResults_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if(e.IsChecked)
            {
                glbResults = true;
                SelQuestion = FindViewById<EditText>(Resource.Id.selQues);
                var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(SelQuestion.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                StartQuestion = FindViewById<EditText>(Resource.Id.ediEndQ);
                imm.HideSoftInputFromWindow(StartQuestion.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                StartQuestion.Enabled = false;
                txtSel1.SetTextColor(Android.Graphics.Color.LightGray);
                txtSel2.SetTextColor(Android.Graphics.Color.LightGray);
                txtTot.SetTextColor(Android.Graphics.Color.LightGray);

                grpExam.Enabled = false;
                ExamSelected = false;

                chkRQuestion.Enabled = false;
                chkRQuestion.Checked = false;

                disableRadio();
                disableRadiolearn();
            }else
            {
                glbResults = false;
            }
        }

        /// <summary>
        /// Both Back and Exit close the connection and return to LoginActivity. ClearTop removes
        /// any activities above LoginActivity in the task.
        /// </summary>
        public override void OnBackPressed()
        {
            connection.Close();
            
            Intent intent = new Intent(this, typeof(LoginActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }
        void cmdExit_Click(object sender, EventArgs e)
        {
            connection.Close();
            
            Intent intent = new Intent(this, typeof(LoginActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();

           
        }

        void cmdSubmit_Click(object sender, EventArgs e)
        {
            // Nothing is checked until one of the three top-level buttons is picked.
            if (!rdoLearn.Checked && !rdoExam.Checked && !rdoResults.Checked)
            {
                Toast.MakeText(this, "Please select an option", ToastLength.Short).Show();
                return;
            }

            Intent intent;

            // Results is checked first and returns at once, so the mode flags are ignored.
            if (glbResults)
            {
                connection.Close();
                intent = new Intent(this, typeof(ResultsActivity));
                intent.PutExtra("cid", cid);
                StartActivity(intent);
                Finish();
                return;
            }
            if (!glbExamMode)
            {
                int startans = 0, endans = 0;



                if (chkRQuestion.Checked)
                {
                    randomize = 1;
                }
                else
                {
                    randomize = 0;
                }


                // All questions start at 1. With 200 rows the extras are ques 1 and totques 200.
                if (learnmodeoption == 0)
                {
                    endans = 1;
                    startans = GetTotQues();
                    connection.Close();



                    intent = new Intent(this, typeof(MainActivity));
                    intent.PutExtra("Exam", 0);
                    intent.PutExtra("ques", endans);
                    intent.PutExtra("totques", startans);
                    intent.PutExtra("random", randomize);
                    intent.PutExtra("cid", cid);
                    StartActivity(intent);
                    Finish();
                }
                else if (learnmodeoption == 2)
                {
                    EditText SelQues =FindViewById<EditText>(Resource.Id.selQues);
                    EditText StartQues = FindViewById<EditText>(Resource.Id.ediEndQ);
                    string tempselques = SelQues.Text;
                    string tempstrqu = StartQues.Text;
                  
                    
                    // Empty or "0" in either field stops the launch, and the user stays on this
                    // screen.
                    if (SelQues.Text == "" || SelQues.Text == "0")
                    {
                        Toast.MakeText(this, "Please check number of questions", ToastLength.Short).Show();
                    }
                    else if (StartQues.Text == "" || StartQues.Text == "0")
                    {
                        Toast.MakeText(this, "Please enter start question", ToastLength.Short).Show();
                    }
                    else
                    {
                        // startans is the number of questions and endans is the first one. They go
                        // out as "totques" and "ques".
                        startans = int.Parse(tempselques);
                        endans = int.Parse(tempstrqu);

                        // The count limit is 25 when prodActive is 0 and 60 otherwise.
                        if (prodActive == 0)
                        {
                            if (startans > 25)
                            {
                                Toast.MakeText(this, "You cannot select more than 25 questions", ToastLength.Long).Show();
                            }
                            else if (startans + endans - 1 > temptot)
                            {
                                Toast.MakeText(this, "Sufficient questions are not available", ToastLength.Short).Show();
                            }
                            else
                            {
                                connection.Close();
                                intent = new Intent(this, typeof(MainActivity));
                                intent.PutExtra("Exam", 0);
                                intent.PutExtra("ques", endans);
                                intent.PutExtra("totques", startans);
                                intent.PutExtra("cid", cid);
                                intent.PutExtra("random", randomize);
                                StartActivity(intent);
                                Finish();
                            }
                        }
                        else
                        {
                            if (startans > 60)
                            {
                                Toast.MakeText(this, "You cannot select more than 60 questions", ToastLength.Short).Show();
                            }
                            else if (startans + endans - 1 > temptot)
                            {
                                Toast.MakeText(this, "Sufficient questions are not available", ToastLength.Short).Show();
                            }
                            else
                            {
                                connection.Close();
                                intent = new Intent(this, typeof(MainActivity));
                                intent.PutExtra("Exam", 0);
                                intent.PutExtra("ques", endans);
                                intent.PutExtra("totques", startans);
                                intent.PutExtra("random", randomize);
                                intent.PutExtra("cid", cid);
                                StartActivity(intent);
                                Finish();
                            }
                        }
                    }
                }
                else if (learnmodeoption == 1)
                {
                    //Check Bookmarked Questions and its number
                    int totbkq = GetTotQuesBookmarked();
                    // No rows with bkmark = 1 keeps the user here. Otherwise the session starts at
                    // 1 and takes every bookmarked question, with Exam 500.
                    if (totbkq == 0)
                    {
                        Toast.MakeText(this, "No bookmarked questions available", ToastLength.Short).Show();
                    }
                    else
                    {
                        connection.Close();
                        endans = 1;
                        startans = totbkq;
                        intent = new Intent(this, typeof(MainActivity));
                        intent.PutExtra("Exam", 500);
                        intent.PutExtra("ques", endans);
                        intent.PutExtra("totques", startans);                      
                        intent.PutExtra("cid", cid);
                        StartActivity(intent);
                        Finish();
                    }
                }

            }

            // The learn branches above do not return. Control reaches this check, but it skips
            // them because glbExamMode is false there.
            if (glbExamMode)
            {
                if (ExamSelected)
                {
                    int i = glbExamNum;
                    // Final Exam: with 30 per exam it sends Exam 2, ques 1 and totques 30.
                    if (i == numExam)
                    {
                        Exam = 2;
                        ques = 1;
                        totques = numQExam; //will be set on the basis of No of Ques per Exam
                    }
                    else
                    {
                        Exam = 1;

                        // Numbered exams take consecutive blocks. With 30 per exam, the third exam
                        // (i = 2) starts at question 61 and takes 30.
                        ques = (i * numQExam) + 1;
                        totques = numQExam;
                    }


                    connection.Close();

                    intent = new Intent(this, typeof(MainActivity));
                    intent.PutExtra("Exam", Exam);
                    intent.PutExtra("ques", ques);
                    intent.PutExtra("totques", totques);
                    intent.PutExtra("cid", cid);
                    intent.PutExtra("extime", ExamTime);
                    StartActivity(intent);
                    Finish();
                }
                else
                {
                    Toast.MakeText(this, "Please select one exam", ToastLength.Short).Show();
                }
            }

        }

        void rdoExam_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                enableRadio();
                disableRadiolearn();
                for (int i = 0; i < radioLearnGrp.ChildCount; i++)
                {
                    radioLearnGrp.GetChildAt(i).Enabled = false;
                }

                glbExamMode = true;
                // A pick made earlier in the exam group still counts. -1 means no button is
                // checked.
                ExamSelected = radioExamGrp.CheckedRadioButtonId != -1;
                SelQuestion = FindViewById<EditText>(Resource.Id.selQues);
                var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(SelQuestion.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                SelQuestion.Enabled = false;
                StartQuestion = FindViewById<EditText>(Resource.Id.ediEndQ);
                imm.HideSoftInputFromWindow(StartQuestion.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                StartQuestion.Enabled = false;
                chkRQuestion.Enabled = false;
                txtSel1.SetTextColor(Android.Graphics.Color.LightGray);
                txtSel2.SetTextColor(Android.Graphics.Color.LightGray);
                txtTot.SetTextColor(Android.Graphics.Color.LightGray);


            }
        }

        /// <summary>
        /// The learning group opens up and the exam group is disabled. The exam group's check mark
        /// is not cleared, so ExamSelected is worked out again when Exam is rechecked.
        /// </summary>
        void rdoLearn_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                disableRadio();
                enableRadiolearn();
                glbExamMode = false;
                ExamSelected = false;
            }
        }

        /// <summary>
        /// Counts every row in Questions. It is used both for the exam count and as the learn-mode
        /// range limit.
        /// </summary>
        public static int GetTotQues()
        {
            int loaddt = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM Questions";
                loaddt = Convert.ToInt32(command.ExecuteScalar());
            }
            return loaddt;
        }

        /// <summary>
        /// Counts the rows in Activation whose Activated value is 1.
        /// </summary>
        public static int GetActField()
        {
            int search = 1, res = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM Activation WHERE Activated=@i";
                command.Parameters.Add(new SqliteParameter("@i", search));
                res = Convert.ToInt32(command.ExecuteScalar());
            }
            return res;
        }

        /// <summary>
        /// Counts questions whose bkmark is 1. A result of 0 blocks the bookmarked learn path.
        /// </summary>
        public static int GetTotQuesBookmarked()
        {
            int loaddt = 0, bk = 1;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM Questions Where bkmark=@bk";
                command.Parameters.Add(new SqliteParameter("@bk", bk));
                loaddt = Convert.ToInt32(command.ExecuteScalar());
            }
            return loaddt;
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row, so only the first AdminConfig
        /// row counts. With no row, Convert.ToInt32 turns null into 0.
        /// </summary>
        public static int GetNumOfQPExam()
        {
            int loaddt = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT NofQuesPerExam FROM AdminConfig";

                loaddt = Convert.ToInt32(command.ExecuteScalar());
            }
            return loaddt;
        }

        /// <summary>
        /// Read from the first AdminConfig row and passed unchanged as the "extime" extra.
        /// </summary>
        public static int GetExamTime()
        {
            int loaddt = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT MaxTime FROM AdminConfig";

                loaddt = Convert.ToInt32(command.ExecuteScalar());
            }
            return loaddt;
        }

    }
}

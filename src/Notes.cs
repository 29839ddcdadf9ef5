/*
 * Lets the user view, add, replace and delete a free-text note tied to one question ID, stored in
 * the User_Notes table of a SQLite file in the personal documents folder. OnCreate opens the
 * shared static connection, reads the question ID and display options from the intent, and loads
 * any existing note. The static query helpers all run on that connection, so OnCreate must have
 * run before any of them is called. The notesflag field records whether a row exists, and that
 * decides whether a save inserts or updates. Closing by button or back key closes this connection,
 * then reopens the caller's connection, chosen by the res extra, before finishing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Media;
using System.IO;
using Mono.Data.Sqlite;

namespace CCNA
{
    [Activity(Label = "Notes",Icon="@drawable/se", Theme="@android:style/Theme.Light",ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Notes : Activity
    {
        
        
        /// <summary>
        /// Database file path: the fixed file name joined to the platform's personal documents
        /// folder; OnCreate opens this file.
        /// </summary>
        private string dbPath = System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");
        
        
        /// <summary>
        /// Static so the static helper methods below can reach it; it is null until OnCreate
        /// assigns and opens it.
        /// </summary>
        public static SqliteConnection connection;

        /// <summary>
        /// globalqid is the question being edited; notesflag is 1 once a User_Notes row is known to
        /// exist for it and 0 otherwise; res is the intent's "res" value, where 1 makes the screen
        /// read-only and chooses which connection to reopen on close.
        /// </summary>
        int globalqid,notesflag,res;
        
        
        TextView txtNotes;
        
        
        /// <summary>
        /// pix is the text size in sp from the txtsize integer resource; nightmode and fullscreen
        /// come from the intent and act as zero or nonzero switches.
        /// </summary>
        int pix,nightmode,fullscreen;
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.notes);
            
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();

            // Registers this activity and raises MainActivity's sqlNotes flag; both close paths
            // lower sqlNotes again.
            MainActivity.openActivity = this;
            MainActivity.sqlNotes = true;

            // Missing extras default to -1, so an absent "qid1" gives ID -1, which the header
            // shows as "Question ID: -1" and which matches only rows stored under that ID.
            int passedqid = Intent.GetIntExtra("qid1", -1);
            res = Intent.GetIntExtra("res", -1);
            nightmode = Intent.GetIntExtra("nightmode", -1);
            fullscreen=Intent.GetIntExtra("fullscreen", -1);
            pix = Resources.GetInteger(Resource.Integer.txtsize);
            globalqid = passedqid;

            TextView head = (TextView)FindViewById(Resource.Id.txtQid);
            head.SetTextSize(Android.Util.ComplexUnitType.Sp, pix);
            head.Text = "Question ID: " + passedqid.ToString();

            txtNotes = (TextView)this.FindViewById(Resource.Id.txtNotes);
            txtNotes.SetTextSize(Android.Util.ComplexUnitType.Sp, pix);

            Button savebut = (Button)this.FindViewById(Resource.Id.butSave);
            savebut.Click += cmdSave_Click;

            Button closebut = (Button)this.FindViewById(Resource.Id.butCancel);
            closebut.Click += cmdClose_Click;

            Button delbut = (Button)this.FindViewById(Resource.Id.butDel);
            delbut.Click += cmdDelete_Click;

            // Any count above zero counts as an existing note; the flag set here makes a later
            // save update that row rather than insert another.
            if (CheckForNotes(passedqid) != 0)
            {
                notesflag = 1;
                string outputNotes = GetNotes(passedqid);
                txtNotes.Text = outputNotes;
            }


            // With res equal to 1 the note is shown but save, delete and the text box are
            // disabled; a missing extra (-1) leaves them enabled.
            if (res == 1)
            {
                savebut.Enabled = false;
                delbut.Enabled = false;
                txtNotes.Enabled = false;
            }

            // Only an explicit 0 leaves full screen; a missing extra (-1) falls to the else branch
            // and turns full screen on.
            if (fullscreen == 0)
            {
                this.Window.ClearFlags(WindowManagerFlags.Fullscreen);
            }
            else
            {
                this.Window.AddFlags(WindowManagerFlags.Fullscreen);
            }


            // Same rule for colours: 0 gives black text on white, while 1 or a missing extra (-1)
            // gives white text on black.
            if (nightmode == 0)
            {
                TableLayout tl = FindViewById<TableLayout>(Resource.Id.tableLayout1);
                tl.SetBackgroundColor(Android.Graphics.Color.White);

                LinearLayout ll = FindViewById<LinearLayout>(Resource.Id.Lay1);
                ll.SetBackgroundColor(Android.Graphics.Color.White);


                FindViewById<TextView>(Resource.Id.txtQid).SetTextColor(Android.Graphics.Color.Black);
                FindViewById<TextView>(Resource.Id.txtinfo).SetTextColor(Android.Graphics.Color.Black);

                EditText notesBox = FindViewById<EditText>(Resource.Id.txtNotes);
                notesBox.SetTextColor(Android.Graphics.Color.Black);
                notesBox.SetBackgroundColor(Android.Graphics.Color.White);
            }
            else
            {
                TableLayout tl = FindViewById<TableLayout>(Resource.Id.tableLayout1);
                tl.SetBackgroundColor(Android.Graphics.Color.Black);

                LinearLayout ll = FindViewById<LinearLayout>(Resource.Id.Lay1);
                ll.SetBackgroundColor(Android.Graphics.Color.Black);

                FindViewById<TextView>(Resource.Id.txtQid).SetTextColor(Android.Graphics.Color.White);
                FindViewById<TextView>(Resource.Id.txtinfo).SetTextColor(Android.Graphics.Color.White);

                EditText notesBox = FindViewById<EditText>(Resource.Id.txtNotes);
                notesBox.SetTextColor(Android.Graphics.Color.White);
                notesBox.SetBackgroundColor(Android.Graphics.Color.Black);
            }
        }
        /// <summary>
        /// When notesflag says no row exists, nothing touches the database and the user is only
        /// told so; otherwise the box is cleared, every row for the question is removed and the
        /// flag is reset so the next save inserts.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            if (notesflag == 0)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                alert.SetMessage("No notes present for this question");
                alert.SetCancelable(false);
                alert.SetPositiveButton("OK", delegate { return; });


                alert.Create();
                alert.Show();
            }
            else
            {
                txtNotes.Text = "";
                DeleteNotes(globalqid);
                notesflag = 0;

                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                alert.SetMessage("Notes deleted for this question");
                alert.SetCancelable(false);
                alert.SetPositiveButton("OK", delegate { return; });


                alert.Create();
                alert.Show();
            }
        }
        private void cmdSave_Click(object sender, EventArgs e)
        {
            // Reads the same text box as the txtNotes field, looked up again by its ID.
            TextView txtNotes = (TextView)FindViewById(Resource.Id.txtNotes);
            string notesText = txtNotes.Text;
            

            // Empty text is refused, so a note can be cleared only through delete; blank text
            // never reaches the table.
            if (notesText == "")
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);

                alert.SetMessage("Please enter some notes to save");
                alert.SetCancelable(false);
                alert.SetPositiveButton("OK", delegate { return; });


                alert.Create();
                alert.Show();
                return;
            }
            else
            {
                // notesflag picks the statement: 0 inserts a row and sets the flag to 1, so a
                // second save in the same session goes to the UPDATE branch.
                if (notesflag == 0)
                {
                    InsertNotes(notesText, globalqid);
                    notesflag = 1;

                    AlertDialog.Builder alert = new AlertDialog.Builder(this);

                    alert.SetMessage("Notes saved");
                    alert.SetCancelable(false);
                    alert.SetPositiveButton("OK", delegate { return; });


                    alert.Create();
                    alert.Show();
                }
                else
                {
                    SaveNotes(notesText, globalqid);


                    AlertDialog.Builder alert = new AlertDialog.Builder(this);

                    alert.SetMessage("Notes saved");
                    alert.SetCancelable(false);
                    alert.SetPositiveButton("OK", delegate { return; });


                    alert.Create();
                    alert.Show();
                }
            }
        }
        /// <summary>
        /// Closes this screen's connection first, then reopens ExamReviewQues's connection when res
        /// is 1, or MainActivity's otherwise (also raising sqlmain), clears blnNotes and finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            connection.Close();
            MainActivity.sqlNotes = false;

            if (res == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
                MainActivity.sqlmain = true;
            }

            MainActivity.blnNotes = 0;

            Finish();
        }
        /// <summary>
        /// Repeats OnBackPressed step for step, so a change to one close path should be made to the
        /// other as well.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
           

            connection.Close();
            MainActivity.sqlNotes = false;

            if (res == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
                MainActivity.sqlmain = true;
            }

            MainActivity.blnNotes = 0;
            
            this.Finish();
        }
        /// <summary>
        /// Returns how many User_Notes rows carry this question ID, with 0 meaning none; the scalar
        /// result is converted with Convert.ToInt32.
        /// </summary>
        public static int CheckForNotes(int qid)
        {
            int count = 0;

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT COUNT(*) FROM User_Notes WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                count = Convert.ToInt32(command.ExecuteScalar());
            }
            return count;
        }
        /// <summary>
        /// Reads notesfor_ques from the first row the reader returns for the ID; OnCreate calls it
        /// only after CheckForNotes has found a row.
        /// </summary>
        public static string GetNotes(int qid)
        {
            string outputNotes = "";
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "SELECT notesfor_ques FROM User_Notes WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (SqliteDataReader r = command.ExecuteReader())
                {
                    r.Read();
                    outputNotes = r["notesfor_ques"].ToString(); 
                }
            }
            return outputNotes;
        }
        /// <summary>
        /// Overwrites the note text on every row with this question ID and changes nothing when no
        /// row exists, which is why the save handler inserts instead while notesflag is 0.
        /// </summary>
        public static void SaveNotes(string notes, int qid)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE User_Notes SET notesfor_ques=@notes WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.Parameters.Add(new SqliteParameter("@notes", notes));
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Adds one row pairing the text with the question ID; the save handler calls it only while
        /// notesflag is 0.
        /// </summary>
        public static void InsertNotes(string notes, int qid)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO User_Notes (notesfor_ques,QId) VALUES(@notes,@qid)";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.Parameters.Add(new SqliteParameter("@notes", notes));
                command.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Removes every row with this question ID; an ID with no rows leaves the table unchanged.
        /// </summary>
        public static void DeleteNotes(int qid)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM User_Notes WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                command.ExecuteNonQuery();
            }
        }
    }
}

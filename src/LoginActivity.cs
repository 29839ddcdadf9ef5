/*
 * Runs the app's launcher screen. On first start it copies a bundled SQLite database from the
 * assets into the documents folder, then opens one static connection to it. It shows the stored
 * candidate name (or Guest) and wipes the tables and answer flags left by earlier exam sessions.
 * Submitting registers the name if it is new, looks up its id and hands that id to ModeActivity as
 * "cid". Leaving through Exit or Back reads the Reviews row SrNo 1 to decide whether to show
 * alertdialogActivity or end the process. All database helpers here run their SQL on the shared
 * static connection, so they depend on OnCreate having opened it and can't be used after a path
 * out of this screen has closed it.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mono.Data.Sqlite;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.IO;
using Android.Content.Res;
using Android.Text;

namespace CCNA
{
    /// <summary>
    /// ConfigChanges covers orientation and keyboard, so rotating the device does not recreate the
    /// activity; OnCreate, which wipes session data and opens a new connection, runs again only
    /// when the activity is really created anew.
    /// </summary>
    [Activity(Label = "CCNA Exam Simulator", MainLauncher = true, Icon = "@drawable/se", ConfigurationChanges=ConfigChanges.Orientation|ConfigChanges.KeyboardHidden, Theme="@android:style/Theme.Light")]
	public class LoginActivity : Activity
	{
        Button cmdLoginSubmit;
        Button cmdLoginExit;
 		/// <summary>
 		/// The database file lives in the app's documents folder; CopyDatabase builds the same path
 		/// from its argument, so the file name must match in both places.
 		/// </summary>
 		string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");
        /// <summary>
        /// Static so the static helpers below can reach it; it is opened in OnCreate and closed on
        /// every path that leaves this screen.
        /// </summary>
        public static SqliteConnection connection;
        /// <summary>
        /// Filled from the Singuser_login row matching the submitted name and passed on as the
        /// "cid" extra.
        /// </summary>
        int CandID;
        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
            // The ActionBar feature has to be requested before SetContentView, because Android
            // refuses window features once content has been set.
            RequestWindowFeature(WindowFeatures.ActionBar);
            // Set our view from the "login" layout resource
            
			SetContentView(Resource.Layout.login);

            // A transparent background with title, logo and up button all turned off leaves the
            // action bar showing little more than the options menu.
            ColorDrawable colorDrawable = new ColorDrawable(Color.Transparent);
            ActionBar ab = this.ActionBar;
            ab.SetDisplayHomeAsUpEnabled(false);
            ab.SetDisplayShowTitleEnabled(false);
            ab.SetDisplayUseLogoEnabled(false);
            ab.SetBackgroundDrawable(colorDrawable);
            ab.NavigationMode = ActionBarNavigationMode.Standard;

            //Create database and open connetiom
            if (CheckDbPresent(dbPath) == 0)
            {
                // The copy has to happen before opening, since SQLite creates an empty file at a
                // missing path, and CheckDbPresent would then report a database with none of the
                // expected tables as present.
                CopyDatabase("ccnaexamsim.sqlite");
            }
            connection = new SqliteConnection("Data Source=" + dbPath);
             connection.Open();

            cmdLoginSubmit = FindViewById<Button>(Resource.Id.cmdLoginSubmit);
            cmdLoginExit = FindViewById<Button>(Resource.Id.cmdLoginExit);

            ImageView imgFullVersion = FindViewById<ImageView>(Resource.Id.imageView);
            // Tapping this image opens the store listing through imgFullVersion_Click.
            imgFullVersion.Click += new EventHandler(imgFullVersion_Click);

            //wire up events
            cmdLoginSubmit.Click += new EventHandler(cmdLoginSubmit_Click);
            cmdLoginExit.Click += new EventHandler(cmdLoginExit_Click);

            // label1 both shows the remembered name and supplies the name that
            // cmdLoginSubmit_Click reads.
            TextView CanName = FindViewById<TextView>(Resource.Id.label1);

            LinearLayout linearLayout1 = FindViewById<LinearLayout>(Resource.Id.linearLayout1);
            linearLayout1.RequestFocus();

            // An empty name from GetCandidate falls back to "Guest", which submit will then accept
            // as a real name.
            string retcandidate = GetCandidate();
            if (retcandidate != "")
            {
                CanName.Text = retcandidate;
            }
            else
            {
                CanName.Text = "Guest";
            }
            // Each creation of this screen clears answers, notes, bookmarks and drag-and-drop
            // state, so a new exam starts without leftovers from the previous one.
            DeleteQuestId();
            DeleteAnsSelected();
            DeleteUserNotes();
            DeleteDragNDropRand();
            DeleteDragNDrop1();
            DeleteDragNDrop2();
            DeleteBookMark();
            DeleteBookMark1();

        }

        /// <summary>
        /// No WHERE clause, so every row of QuestIds is removed while the table itself stays.
        /// </summary>
        public static void DeleteQuestId()
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM QuestIds";
                command.ExecuteNonQuery();

            }
        }

        public static void DeleteAnsSelected()
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM AnsSelected";
                command.ExecuteNonQuery();

            }
        }

        public static void DeleteUserNotes()
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM User_Notes";
                command.ExecuteNonQuery();
            }
        }

        public static void DeleteDragNDropRand()
        {
           int resetint = 0;
           int settemp = 1;
           using (var command = connection.CreateCommand())
           {
               command.CommandText = "UPDATE DragNDrop SET AnsRand=@reset, AnsSel=@reset, AnsCor=@tempset";
               command.Parameters.Add(new SqliteParameter("@reset", resetint));
               command.Parameters.Add(new SqliteParameter("@tempset", settemp));
               command.ExecuteNonQuery();

           }
        }
        /// <summary>
        /// Sets AnsSel to 0 on every row of DragDropType1, keeping the rows.
        /// </summary>
        public static void DeleteDragNDrop1()
        {
           int setreset = 0;
           using (var command = connection.CreateCommand())
           {
               command.CommandText = "UPDATE DragDropType1 SET AnsSel=@reset";
               command.Parameters.Add(new SqliteParameter("@reset", setreset));
               command.ExecuteNonQuery();

           }
        }
        /// <summary>
        /// Same AnsSel reset, applied to DragNDrop1.
        /// </summary>
        public static void DeleteDragNDrop2()
        {
           int setreset = 0;
           using (var command = connection.CreateCommand())
           {
               command.CommandText = "UPDATE DragNDrop1 SET AnsSel=@reset";
               command.Parameters.Add(new SqliteParameter("@reset", setreset));
               command.ExecuteNonQuery();

           }
        }

        /// <summary>
        /// Empties BookMarkExam; DeleteBookMark1 below does the same for BookMark.
        /// </summary>
        public static void DeleteBookMark()
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM BookMarkExam";
                command.ExecuteNonQuery();

            }
        }

        public static void DeleteBookMark1()
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "DELETE FROM BookMark";
                command.ExecuteNonQuery();

            }
        }
        void imgFullVersion_Click(object sender, EventArgs e)
        {
            string strappid = "YOUR_FULL_VERSION_APP_ID";
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + strappid)));
        }

        void CanName_Click(object sender, EventArgs e)
        {
            EditText numSender = (EditText)sender;
        }

        /// <summary>
        /// Inflates loginmenu, which supplies the item ids handled in OnOptionsItemSelected.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.loginmenu, menu);
            return base.OnPrepareOptionsMenu(menu);
        }

        /// <summary>
        /// Each handled id returns true to mark the selection consumed; any other id goes to the
        /// base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.faq:
                    Android.Net.Uri webaddress = Android.Net.Uri.Parse("https://www.faqsite.example/android/faq.htm");

                    Intent gotoWebPage = new Intent(Intent.ActionView);
                    gotoWebPage.SetData(webaddress);

                    // A chooser makes the user pick the app each time instead of going straight to
                    // a default.
                    Intent chooser = Intent.CreateChooser(gotoWebPage, "Open with");
                    StartActivity(chooser);
                    return true;
                case Resource.Id.about:
                    Dialog about = new Dialog(this);
                    about.SetContentView(Resource.Layout.about);
                    about.SetTitle("About Exam Simulator");
                    // Touching outside the dialog dismisses it.
                    about.SetCanceledOnTouchOutside(true);
                    about.Show();
                    return true;
                case Resource.Id.disclaimer:
                    Dialog disclaim = new Dialog(this);
                    disclaim.SetContentView(Resource.Layout.disclaimer);
                    disclaim.SetTitle("Disclaimer");
                    disclaim.SetCanceledOnTouchOutside(true);
                    disclaim.Show();
                    return true;
                case Resource.Id.feedback:
                    Intent gotofeed = new Intent(this, typeof(Feedback));
                    StartActivity(gotofeed);
                    return true;
                case Resource.Id.help:
                    StartActivity(new Intent(this, typeof(FrequentQuesActivity)));
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Same decision as cmdLoginExit_Click, so the two must be changed together.
        /// </summary>
        public override void OnBackPressed()
        {
            // NeverAsk equal to 1 skips the prompt entirely: close the connection, finish, and
            // kill the process outright.
            int neverRemind = CheckNeverRemind();
            if (neverRemind == 1)
            {
                connection.Close();
                this.Finish();
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                return;
            }
            // Only the time of day is kept; DateTime.Parse below turns it into today's date at
            // that time with seconds dropped. Example: at 4:30 PM with RemindAgain "5:00 PM", curr
            // < again and the app just quits; at 5:00 PM or later the prompt activity is shown.
            string currdate = DateTime.Now.ToShortTimeString();
            string remindagain = Checkremindagain();
            // A stored "0" means no reminder time is set, so the prompt is shown at once.
            if (remindagain.Trim() == "0")
            {
                connection.Close();
                // The connection is closed before handing over, so the static helpers here can't
                // run again until it is reopened.
                Intent intent = new Intent(this, typeof(alertdialogActivity));
                this.StartActivity(intent);
                this.Finish();
            }
            else
            {
                DateTime curr = DateTime.Parse(currdate);
                DateTime again = DateTime.Parse(remindagain);

                if (curr >= again)
                {
                    connection.Close();
                    Intent intent = new Intent(this, typeof(alertdialogActivity));
                    this.StartActivity(intent);
                    this.Finish();
                }
                else
                {
                    connection.Close();
                    this.Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                }
            }
        }

 		/// <summary>
 		/// Mirrors OnBackPressed step for step.
 		/// </summary>
 		void cmdLoginExit_Click(object sender, EventArgs e)
		{
            int neverRemind = CheckNeverRemind();
            if (neverRemind == 1)
            {
                connection.Close();
                this.Finish();
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                return;
            }
            string currdate = DateTime.Now.ToShortTimeString();
            string remindagain = Checkremindagain();
            if (remindagain.Trim() == "0")
            {
                connection.Close();
                Intent intent = new Intent(this, typeof(alertdialogActivity));
                this.StartActivity(intent);
                this.Finish();
            }
            else
            {
                DateTime curr = DateTime.Parse(currdate);
                DateTime again = DateTime.Parse(remindagain);

                if (curr >= again)
                {
                    connection.Close();
                    Intent intent = new Intent(this, typeof(alertdialogActivity));
                    this.StartActivity(intent);
                    this.Finish();
                }
                else
                {
                    connection.Close();
                    this.Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                }
            }
        }

        /// <summary>
        /// Returns User_Name for User_id 2, bound as the string "2", read from the first result
        /// row.
        /// </summary>
        public static string GetCandidate()
        {
            string retstring = "";
            using (var exc = connection.CreateCommand())
            {
                exc.CommandText = "SELECT User_Name FROM Singuser_login WHERE User_id=@uid";
                exc.Parameters.Add(new SqliteParameter("@uid", "2"));
                using (SqliteDataReader dbEnum = exc.ExecuteReader())
                {
                    dbEnum.Read();
                    retstring = dbEnum["User_Name"].ToString();
                }
            }
            return retstring;
        }

        /// <summary>
        /// Stores the given text in RemindAgain of Reviews row SrNo 1, the value Checkremindagain
        /// reads back and the exit paths either compare to "0" or parse as a time.
        /// </summary>
        public static void GetRemindLater(string again)
        {
            using (var update = connection.CreateCommand())
            {
                update.CommandText = "UPDATE Reviews SET RemindAgain=@again WHERE SrNo=@i";
                update.Parameters.Add(new SqliteParameter("@again", again));
                update.Parameters.Add(new SqliteParameter("@i", 1));

                update.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads NeverAsk from Reviews row 1; if no row matches, ExecuteScalar returns null and
        /// Convert.ToInt32 turns that into 0, the same as "ask again".
        /// </summary>
        public static int CheckNeverRemind()
        {
            int inevr = 0;
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT NeverAsk FROM Reviews WHERE SrNo=@one";
                command.Parameters.Add(new SqliteParameter("@one", 1));
                inevr = Convert.ToInt32(command.ExecuteScalar());
            }
            return inevr;
        }

        /// <summary>
        /// Returns RemindAgain from row 1 as text; callers trim it, treat "0" specially and
        /// otherwise parse it with DateTime.Parse.
        /// </summary>
        public static string Checkremindagain()
        {
            string remindagain = "";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT RemindAgain FROM Reviews WHERE SrNo=@one";
                command.Parameters.Add(new SqliteParameter("@one", 1));
                remindagain = command.ExecuteScalar().ToString();
            }
            return remindagain;
        }

        /// <summary>
        /// The name is whatever label1 shows, so "Guest" passes the checks below like any other
        /// name.
        /// </summary>
        void cmdLoginSubmit_Click(object sender, EventArgs e)
        {
            TextView label1 = FindViewById<TextView>(Resource.Id.label1);
            string candidName = label1.Text;

            // An empty name or one over 20 characters stops here with a toast, and the connection
            // stays open.
            if (candidName == "")
            {
                Toast.MakeText(this, "Please enter a user name", ToastLength.Short).Show();
                return;
            }

            if (candidName.Length > 20)
            {
                Toast.MakeText(this, "user name length cannot be more than 20", ToastLength.Short).Show();
                return;
            }

            // COUNT of matching rows: 0 means a new name, and any larger count, duplicates
            // included, takes the existing-name path.
            int isCanExists = CheckCanExists(candidName);
            if(isCanExists == 0)
            {
                // The insert comes first so GetCanID can find the new row; User_id is not supplied
                // and is left for the database to fill.
                AddCandidate(candidName);
                CandID = GetCanID(candidName);

                // Closed before leaving; ModeActivity receives only the id, through the "cid"
                // extra.
                connection.Close();

                Intent intent = new Intent(this, typeof(ModeActivity));
                intent.PutExtra("cid", CandID);
                this.StartActivity(intent);
                this.Finish();
            }
            else
            {
                CandID = GetCanID(candidName);

                connection.Close();

                Intent intent = new Intent(this, typeof(ModeActivity));
                intent.PutExtra("cid", CandID);
                this.StartActivity(intent);
                this.Finish();
            }
        }

        /// <summary>
        /// Counts rows whose User_Name equals the argument exactly; with SQLite's default binary
        /// collation the match is case-sensitive.
        /// </summary>
        public static int CheckCanExists(string CandName)
        {
            int noofcand = 0;

            using (var check = connection.CreateCommand())
            {
                check.CommandText = "SELECT COUNT(*) FROM Singuser_login WHERE User_Name=@CanName";
                check.Parameters.Add(new SqliteParameter("@CanName", CandName));
                noofcand = Convert.ToInt32(check.ExecuteScalar());
            }
            return noofcand;
        }

        /// <summary>
        /// Returns 1 once ExecuteNonQuery completes; a failing insert throws instead of returning
        /// 0.
        /// </summary>
        public static int AddCandidate(string CandName)
        {
            int statusvar = 0;
            using (var pin = connection.CreateCommand())
            {
                pin.CommandText = "INSERT INTO Singuser_login (User_Name) VALUES (@CanName)";
                pin.Parameters.Add(new SqliteParameter("@CanName", CandName));

                pin.ExecuteNonQuery();
                statusvar = 1;
            }
            return statusvar;
        }

        /// <summary>
        /// Reads User_id from the first matching row, so with duplicate names it is whichever row
        /// SQLite returns first; the value goes through ToString before Convert.ToInt32.
        /// </summary>
        public static int GetCanID(string CandName)
        {
            int retcanid = 0;
            using (var sel = connection.CreateCommand())
            {
                sel.CommandText = "SELECT User_id FROM Singuser_login WHERE User_Name=@CandName";
                sel.Parameters.Add(new SqliteParameter("@CandName", CandName));
                using (SqliteDataReader dbEnum = sel.ExecuteReader())
                {
                    dbEnum.Read();
                    retcanid = Convert.ToInt32(dbEnum["User_id"].ToString());
                }
            }
            return retcanid;
        }

        // returns 0 if file does not exists
        // returns 1 if file exists
        public static int CheckDbPresent(string pathdb)
        {
            int checkpath = 0;
            // Only the existence of the path is checked, so an empty or partial file also counts
            // as present.
            bool exists = File.Exists(pathdb);
            if (!exists)
            {
                checkpath = 0;
            }
            else
            {
                checkpath = 1;
            }

            return checkpath;
        }

        /// <summary>
        /// Copies the asset of the same name into the documents folder, and only when no file is
        /// there yet.
        /// </summary>
        void CopyDatabase(string dataBaseName)
        {
           var documentsPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
           var dbFile = System.IO.Path.Combine(documentsPath, dataBaseName);
           if (!System.IO.File.Exists(dbFile))
           {             
              using (System.IO.Stream dbFileStream = this.Assets.Open(dataBaseName))
              {
                 // OpenOrCreate does not truncate, but the Exists check above means this only runs
                 // when no file is present.
                 using (System.IO.FileStream sw = new System.IO.FileStream(dbFile, System.IO.FileMode.OpenOrCreate))
                 {
                    // Copies in 1024-byte chunks until Read returns 0; writing r bytes rather than
                    // the buffer length keeps the short last chunk exact, e.g. a 2500-byte asset
                    // is written as 1024, 1024 and 452 bytes.
                    byte[] b = new byte[1024];
                    int l = b.Length;
                    int r;
                    while ((r = dbFileStream.Read(b, 0, l)) > 0)
                    {
                       sw.Write(b, 0, r);
                    }
                    sw.Flush();
                    sw.Close();
                    dbFileStream.Close();
                 }
              }
           }
        }
	}
}

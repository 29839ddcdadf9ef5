/*
 * Shows a question's explanation as a flash card. The text comes from the local SQLite file, is
 * looked up by question id and is rendered as HTML in a WebView with light or dark colors.
 * OnCreate opens a new static connection first, because GetQuesExpln queries through that field.
 * It also sets MainActivity.sqlflashcard and registers itself as the open activity. Both exits
 * close this connection, clear the flag and then open either ExamReviewQues's or MainActivity's
 * connection, depending on rev. The window title is chosen by rev once the window is attached.
 */
using System;
using System.Linq;
using System.IO;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Mono.Data.Sqlite;
using Android.Webkit;

namespace CCNA
{
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        Label = "Flash Card",
            Icon = "@drawable/se",
                Theme = "@android:style/Theme.Light")]
    public class FlashCard : Activity
    {
        /// <summary>
        /// Built from the Personal special folder, which on Android is the app's private files
        /// directory.
        /// </summary>
        string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
            "ccnaexamsim.sqlite"); // Location of Database File .

        /// <summary>
        /// The field is static so that the static GetQuesExpln can use it. Every OnCreate replaces
        /// it with a new connection.
        /// </summary>
        public static SqliteConnection connection;

        /// <summary>
        /// A value of 1 sets the title to "Explanation" and opens ExamReviewQues's connection on
        /// exit. Any other value uses MainActivity's connection.
        /// </summary>
        public int rev;   // Called from ExamReviewQues acitvity?
        private int pix;  // Points of font size
        int nightmode;
        int fullscreen;

        // Code Functionality Starts Here

        // Method to load and display Explanation Extracted from Database
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.flashcard);

            connection = new SqliteConnection("Data Source=" + dbPath); // Creating connection object
            // The connection must be open before GetQuesExpln runs below, because the query uses
            // this same field.
            connection.Open();

            MainActivity.openActivity = this;
            // The flag stays true while this activity's connection is open, and both exit paths
            // set it back to false.
            MainActivity.sqlflashcard = true;  

            pix = Resources.GetInteger(Resource.Integer.points);

            rev = Intent.GetIntExtra("rev",-1);   // Called from ExamReviewQues?
            nightmode = Intent.GetIntExtra("nightmode", -1);
            fullscreen = Intent.GetIntExtra("fullscreen", -1);

            int qid = Intent.GetIntExtra("qid1",-1);

            string quesexpln=GetQuesExpln(qid);   // Got the Explanation in String..  GetQuesExpln() is a function,

            WebView wvExpln = FindViewById<WebView>(Resource.Id.webView1);

            // Make Full Screen Mode
            if (fullscreen == 0)
                Window.ClearFlags(WindowManagerFlags.Fullscreen);

            else
                Window.AddFlags(WindowManagerFlags.Fullscreen);


            // Only 0 selects the light scheme. Any other value, including a missing extra, gives
            // black backgrounds with white text.
            if (nightmode == 0)
            {
                //Attach Background Color Here:
                FindViewById<TableLayout>(Resource.Id.tablelayout1flashcard).SetBackgroundColor(Android.Graphics.Color.White);
                wvExpln.SetBackgroundColor(Android.Graphics.Color.White);

                //Load the DATA in webView from String   :)
                string htmlData = "<html><head><style>body {background-color:white ; color : black;}</style></head><body>" + quesexpln + "</body></html>";
                wvExpln.LoadDataWithBaseURL("", htmlData, "text/html", "UTF-8", "");
            }
            else
            {
                //Attach Background Color Here:
                FindViewById<TableLayout>(Resource.Id.tablelayout1flashcard).SetBackgroundColor(Android.Graphics.Color.Black);
                wvExpln.SetBackgroundColor(Android.Graphics.Color.Black);

                //Load the DATA in webView from String   :)
                string htmlData = "<html><head><style>body {background-color:black ; color : white;}</style></head><body>" + quesexpln + "</body></html>";
                wvExpln.LoadDataWithBaseURL("", htmlData, "text/html", "UTF-8", "");
            }

            Button flashclose = FindViewById<Button>(Resource.Id.btnCloseFlashCard);
            flashclose.Click += cmdClose_Click;
        }

        //// When pressed Back Button
        public override void OnBackPressed()
        {
            // This connection is closed before the caller's connection is opened, so only one of
            // them is open at a time.
            connection.Close(); // Close Local Database

            MainActivity.sqlflashcard = false;
            // The rev flag selects which activity's static connection to reopen. sqlmain is set
            // only when MainActivity's connection is the one reopened.
            if(rev==1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
                MainActivity.sqlmain = true;
            }

            Finish();
            return;
        }

        /// <summary>
        /// This repeats OnBackPressed step for step, so both exit paths must be kept in step.
        /// </summary>
        private void cmdClose_Click(object sender, EventArgs e)
        {
            connection.Close();     // Close Local Database
            MainActivity.sqlflashcard = false;
            if (rev == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();
                MainActivity.sqlmain = true;
            }

            Finish();
        }

        public override void OnAttachedToWindow()
        {
            // The title is set here rather than in OnCreate, after the window is attached.
            base.OnAttachedToWindow();

            if (rev == 1)
                Window.SetTitle("Explanation");
            else
                Window.SetTitle("Flash Card");

        }

        /// <summary>
        /// The query binds qid as a parameter. For example, qid 42 returns Expln from the row whose
        /// QId is 42. Only the first row read is used, and ToString turns a database NULL into an
        /// empty string.
        /// </summary>
        public static string GetQuesExpln(int qid)
        {
            string explText= "";

            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT Expln FROM Questions WHERE QId=@qid";
                command.Parameters.Add(new SqliteParameter("@qid", qid));
                using (var reader = command.ExecuteReader())
                {
                    reader.Read();

                    explText= reader["Expln"].ToString();
                }

            } //using SqliteCommand: C# calls dispose() automatically, It's in doc.

            return explText;
        }
    }
}

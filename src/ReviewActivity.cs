/*
 * Shows the questions of the running session, joined from QuestIds and Questions, on a white or
 * black background chosen by night mode. While it is open, it takes over the database from
 * MainActivity through shared static members: OnCreate opens its own connection and sets
 * MainActivity.sqlreview. Every way out (a row, the Close button or Back) runs cmdClose_Click,
 * which closes that connection, clears the flag, reopens MainActivity.connection and sets sqlmain.
 * A picked row leaves its number in MainActivity.qindex before closing.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Mono.Data.Sqlite;

namespace CCNA
{
    //This activity lists the questions of the running session; picking one returns to that question
    [Activity(Label = "Review", MainLauncher = false, Icon = "@drawable/se", Theme = "@android:style/Theme.Light", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ReviewActivity : Activity
    {
        string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");
        public static SqliteConnection connection;
        int nightmode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Review);
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();

            MainActivity.openActivity = this;
            MainActivity.sqlreview = true;

            nightmode = Intent.GetIntExtra("nightmode", -1);

            // Only 0 gives white; any other value gives black, including the -1 that means the
            // extra was missing.
            if (nightmode == 0)
                FindViewById<LinearLayout>(Resource.Id.Layout1).SetBackgroundColor(Android.Graphics.Color.White);
            else
                FindViewById<LinearLayout>(Resource.Id.Layout1).SetBackgroundColor(Android.Graphics.Color.Black);

            ListView listQues = FindViewById<ListView>(Resource.Id.listQues);
            // GetReviewList reads through connection, so this call must come after the Open above.
            listQues.Adapter = new ReviewAdapter(this, GetReviewList(nightmode));
            listQues.ItemClick += listQues_ItemClick;

            FindViewById<Button>(Resource.Id.ListClose).Click += cmdClose_Click;
        }

        private void listQues_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Numbers start from 1: tapping the third row (position 2) sets qindex to 3.
            MainActivity.qindex = e.Position + 1;
            cmdClose_Click(sender, e);
        }

        public override void OnBackPressed()
        {
            // Back takes the same close path as the Close button instead of calling
            // base.OnBackPressed.
            cmdClose_Click(this, EventArgs.Empty);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            connection.Close();
            MainActivity.sqlreview = false;
            MainActivity.connection.Open();
            MainActivity.sqlmain = true;
            Finish();
        }

        /// <summary>
        /// Uses an inner join, so an id with no Questions row is left out. Attempted becomes text:
        /// a trimmed "1" gives "Attempted", and any other value, empty included, gives "Not
        /// Attempted". Bookmarked stays as stored.
        /// </summary>
        public static List<ReviewScreen.ReviewList> GetReviewList(int nightmode)
        {
            List<ReviewScreen.ReviewList> list = new List<ReviewScreen.ReviewList>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT QuestIds.[Index],QuestIds.QId,QName,Attempted,Bookmarked FROM QuestIds,Questions WHERE QuestIds.QId=Questions.QId ORDER BY QuestIds.[Index]";
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    while (data.Read())
                    {
                        list.Add(new ReviewScreen.ReviewList()
                        {
                            SerNo = data["Index"].ToString(),
                            QuestionID = data["QId"].ToString(),
                            Question = data["QName"].ToString(),
                            Attempted = data["Attempted"].ToString().Trim() == "1" ? "Attempted" : "Not Attempted",
                            bkmarked = data["Bookmarked"].ToString(),
                            NightMode = nightmode,
                        });
                    }
                }
            }
            return list;
        }
    }
}

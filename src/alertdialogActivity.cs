/*
 * Shows a dialog-style prompt asking the user to review the app, and records the choice in a local
 * SQLite database in the Documents folder. OnCreate opens the shared static connection and wires
 * three buttons: one opens the store listing, one stores a reminder time two hours ahead, and one
 * sets the NeverAsk flag. Both updates touch only row SrNo 1 of Reviews. Every button handler, and
 * the Back key, ends by killing the whole process.
 */
using System;
using Android.Runtime;
using Android.OS;
using Android.Views;
using Android.Util;
using Android.Webkit;
using Android.Content;
using Android.App;

using Android.Text.Format;
using Android.Widget;

using Mono.Data.Sqlite;
using System.IO;
using Android.Graphics;
using Android.Net;

namespace CCNA
{
    [Activity(Label = "alertdialogActivity", Theme = "@android:style/Theme.Dialog")]
    public class alertdialogActivity : Activity
    {
        Button ratenow;
        Button later;
        Button neverask;
        string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");
        /// <summary>
        /// Assigned only in OnCreate, so calling the static update methods before this activity is
        /// created throws a NullReferenceException.
        /// </summary>
        public static SqliteConnection connection;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.reviewalert);
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();

            ratenow = FindViewById<Button>(Resource.Id.ratenow);
            later = FindViewById<Button>(Resource.Id.later);
            neverask = FindViewById<Button>(Resource.Id.neverask);
            ratenow.Click += ratenow_Click;
            later.Click += later_Click;
            neverask.Click += neverask_Click;
        }

        private void ratenow_Click(object sender, EventArgs e)
        {
            var packageName = Application.PackageName;
            try
            {
                // The market scheme opens the store app; if no app handles it,
                // ActivityNotFoundException triggers the web URL fallback.
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + packageName)));
            }
            catch (ActivityNotFoundException)
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + packageName)));
            }
            Finish();
            // Killing the process after Finish ends the whole app, not just this dialog.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }
        public override void OnBackPressed()
        {

            // Closes the app without writing to Reviews, so the stored reminder and NeverAsk
            // values stay unchanged.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }
        private void later_Click(object sender, EventArgs e)
        {
            DateTime current = DateTime.Now;
            // At 10:00 this stores 12:00 as DateTime.ToString text, whose format depends on the
            // current culture.
            DateTime remindTime = current.AddHours(2);
            RemindLater(remindTime.ToString());
            Finish();
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }
        private void neverask_Click(object sender, EventArgs e)
        {
            NeverAskReview();
            Finish();
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        public static void NeverAskReview()
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "UPDATE Reviews SET NeverAsk=@one WHERE SrNo=@i";
                cmd.Parameters.Add(new SqliteParameter("@one", 1));
                // If no row has SrNo 1, the UPDATE affects zero rows and nothing is stored.
                cmd.Parameters.Add(new SqliteParameter("@i", 1));
                cmd.ExecuteNonQuery();
            }
        }
        public static void RemindLater(string again)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "UPDATE Reviews SET RemindAgain=@again WHERE SrNo=@i";
                cmd.Parameters.Add(new SqliteParameter("@again", again));
                cmd.Parameters.Add(new SqliteParameter("@i", 1));
                cmd.ExecuteNonQuery();
            }
        }
    }

    public delegate void FinishEvent();
    public delegate void TickEvent(long millisUntilFinished);
}

/*
 * Shows one question's exhibit image in a zoomable WebView, taking the question id, image path and
 * display flags from the Intent that started it. OnCreate sets the text size, full-screen state
 * and light or dark colors from those values and registers the activity in
 * MainActivity.openActivity. Both ways out, the back button and the close button, run the same
 * steps in the same order. They open the database connection held by another activity, chosen by
 * the drag and rev flags, then dispose the WebView and finish.
 */
using System;
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using Mono.Data.Sqlite;


namespace CCNA

{
    /// <summary>
    /// Because the activity handles orientation and screen size changes itself, Android does not
    /// recreate it on rotation, so OnCreate runs once and the loaded WebView keeps its content and
    /// zoom.
    /// </summary>
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        Label = "Exhibit",
            Icon = "@drawable/se",
                Theme = "@android:style/Theme.Light")]

    public class ExhibitActivity : Activity
    {
        // Defined Class Level Variables Others ...

        int rev;
        /// <summary>
        /// Loaded from the integer resource points and used as the size, in sp, of the question id
        /// text.
        /// </summary>
        public int pix;    // Points to be used in WebView Loaded
        /// <summary>
        /// Disposed on both exit paths, so nothing may use it after OnBackPressed or cmdClose_Click
        /// has run.
        /// </summary>
        WebView view1;
        /// <summary>
        /// A value of 1 selects DragNDropActivity1's connection on exit. It is checked before rev,
        /// so it wins when both flags are 1.
        /// </summary>
        int drag;
        /// <summary>
        /// A value of 0 gives white backgrounds with black text. Any other value, including -1 for
        /// a missing extra, gives the dark scheme.
        /// </summary>
        int nightmode;
        /// <summary>
        /// Only 0 leaves full screen off. A missing extra (-1) turns it on.
        /// </summary>
        int fullscreen;


        // Code Functionality Starts here
        // Logic Start to Load Exhibit
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.exhibit);

            MainActivity.openActivity = this;

            pix =  Resources.GetInteger(Resource.Integer.points); // Points from resources

            // If the extra is absent the default of -1 is used, and the label reads "Question ID:
            // -1".
            int qid = Intent.GetIntExtra("qid1",-1);    // Question Id passed
            rev = Intent.GetIntExtra("rev",-1);     // Activity is called from ExamReviewQues? :0=No, 1=Yes
            nightmode = Intent.GetIntExtra("nightmode", -1);
            fullscreen = Intent.GetIntExtra("fullscreen", -1);
            drag = Intent.GetIntExtra("Drag",-1);   // Drag Feature Status: 1=on
            string imagePath=Intent.GetStringExtra("QImage");  // Image Location to be loaded in WebView

            TextView txtQid=FindViewById<TextView>(Resource.Id.tvQuesid);

            txtQid.Text="Question ID: "+qid.ToString();
            
            txtQid.SetTextSize(ComplexUnitType.Sp,pix);

            view1=(WebView) FindViewById(Resource.Id.webView1);
            view1.LoadDataWithBaseURL(null, "<body><img src=" + "\"file:///android_asset/" + imagePath + "\"" + "></body>", "text/html", "utf-8", null);

            view1.Settings.SetSupportZoom(true);                 // Makes Image Zoomable ..

            // With a wide viewport and the built-in zoom controls, a large exhibit can be laid out
            // at full size and then pinched or zoomed.
            view1.Settings.UseWideViewPort = true;
            view1.Settings.BuiltInZoomControls = true;

            // Implement Full Screen Mode Exhibit
            if (fullscreen == 0)
                Window.ClearFlags(WindowManagerFlags.Fullscreen);
            else
                Window.AddFlags(WindowManagerFlags.Fullscreen);

            Button exhibitclose=FindViewById<Button>(Resource.Id.btnCloseExhibit);
            exhibitclose.Click += cmdClose_Click; 

            if (nightmode == 0)
            {
                //Attach Background Color Here:
                FindViewById<TableLayout>(Resource.Id.tablelayout0).SetBackgroundColor(Android.Graphics.Color.White);

                FindViewById<TableLayout>(Resource.Id.tablelayout01).SetBackgroundColor(Android.Graphics.Color.White);

                FindViewById<TableLayout>(Resource.Id.tablelayout1).SetBackgroundColor(Android.Graphics.Color.White);

                view1.SetBackgroundColor(Android.Graphics.Color.White);

                FindViewById<TextView>(Resource.Id.tvQuesid).SetTextColor(Android.Graphics.Color.Black);
            }
            else
            {
                FindViewById<TableLayout>(Resource.Id.tablelayout0).SetBackgroundColor(Android.Graphics.Color.Black); 

                FindViewById<TableLayout>(Resource.Id.tablelayout01).SetBackgroundColor(Android.Graphics.Color.Black);

                FindViewById<TableLayout>(Resource.Id.tablelayout1).SetBackgroundColor(Android.Graphics.Color.Black);

                view1.SetBackgroundColor(Android.Graphics.Color.Black);

                FindViewById<TextView>(Resource.Id.tvQuesid).SetTextColor(Android.Graphics.Color.White);

            }

        }

        //// When pressed Back Button
        public override void OnBackPressed()
        {

           // Exactly one connection is opened, by priority: drag 1 first, then rev 1, otherwise
           // MainActivity's.
           if (drag == 1)
            {
                DragNDropActivity1.connection.Open();
            }
           else if(rev==1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open(); // Open Database
                // The sqlmain flag is set only when MainActivity's connection is the one reopened.
                MainActivity.sqlmain = true;

            }

            // The WebView is released before Finish so its resources are not kept while the
            // activity is torn down.
            view1.RemoveAllViews();
            view1.Dispose();

           Finish();
           return;
        }


        // Getting Closed with Close Button ..
        private void cmdClose_Click(object sender, EventArgs e)
        {
            // This repeats OnBackPressed step for step, so a change to one exit path must be made
            // in the other as well.
            if (drag == 1)
            {
                DragNDropActivity1.connection.Open();
            }
            else if (rev == 1)
            {
                ExamReviewQues.connection.Open();
            }
            else
            {
                MainActivity.connection.Open();  // Open Database Connection
                MainActivity.sqlmain = true;
            }

            view1.RemoveAllViews();
            view1.Dispose();

            Finish();
        }
    }
}

/*
 * Shows a feedback form and passes what the user typed to an email app that the user picks.
 * OnCreate loads the layout, fills in the recipient field and hooks up the two buttons. Cancel and
 * the back key both just close the screen. Send reads the three fields again at click time, packs
 * them into a send intent and opens the system chooser.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CCNA
{
    /// <summary>
    /// Handling screen size and orientation changes here means rotating the device does not
    /// recreate the activity, so OnCreate does not run again and typed text stays in place.
    /// </summary>
    [Activity(Label = "Feedback", Icon = "@drawable/se", Theme = "@android:style/Theme.Light",
ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    public class Feedback : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Feedback);
            EditText txt_to = FindViewById<EditText>(Resource.Id.txt_to);
            EditText txt_subject = FindViewById<EditText>(Resource.Id.txt_subject);
            EditText txt_message = FindViewById<EditText>(Resource.Id.txt_message);

            txt_to.Text = "cs@feedback.example";

            Button btnCancel = FindViewById<Button>(Resource.Id.cmd_cancel);
            Button btnSend = FindViewById<Button>(Resource.Id.cmd_send);

            btnCancel.Click += cmdCancel_Click;
            btnSend.Click += cmdSend_Click;

        }

        public override void OnBackPressed()
        {
            this.Finish();
            
        }

        private void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            this.Finish();

        }

        private void cmdSend_Click(System.Object sender, System.EventArgs e)
        {
            // The fields are looked up again rather than kept from OnCreate, so the values sent
            // are whatever is in them at the moment of the click.
            EditText txt_to = FindViewById<EditText>(Resource.Id.txt_to);
            EditText txt_subject = FindViewById<EditText>(Resource.Id.txt_subject);
            EditText txt_message = FindViewById<EditText>(Resource.Id.txt_message);

            string toAddress = txt_to.Text;
            string subject = txt_subject.Text;
            string message = txt_message.Text;

            Intent email = new Intent(Android.Content.Intent.ActionSend);
            // ExtraEmail expects an array of recipients, so the single address from the field is
            // wrapped in a one-element array.
            email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { toAddress });
            email.PutExtra(Android.Content.Intent.ExtraSubject, subject);
            email.PutExtra(Android.Content.Intent.ExtraText, message);

            //need this to prompts email client only
            email.SetType("message/rfc822");

            // CreateChooser shows a picker titled "Send Using" instead of launching one default
            // handler directly.
            StartActivity(Android.Content.Intent.CreateChooser(email, "Send Using"));
        }

    }
}

/*
 * Runs an exam countdown that shows the time left as HH:MM:SS in the owner activity's txtExamTime
 * view and, when time runs out, ends the exam. OnTick raises Tick and then redraws the text.
 * OnFinish closes the SQLite connections of the other screens that are flagged open, makes sure
 * MainActivity's connection is open for the final updates, and then closes it. It then cancels the
 * shared timer, starts GradeActivity and finishes the owner before raising Finish.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Content;

namespace CCNA
{
    public class CountDown : CountDownTimer
    {
        /// <summary>
        /// Used to find the time view and as the context that starts and finishes activities.
        /// </summary>
        private Activity m_owner;

        public event TickEvent Tick;
        public event FinishEvent Finish;

        public CountDown(long totaltime, long interval, Activity owner)
            : base(totaltime, interval)
        {
            m_owner = owner;
        }

        public override void OnTick(long millisUntilFinished)
        {
            if (Tick != null)
                Tick(millisUntilFinished);

            // Whole-unit integer division, so 5,025,000 ms gives 1 hour, 83 % 60 = 23 minutes and
            // 5025 % 60 = 45 seconds, shown as "01:23:45".
            var hours = millisUntilFinished / (1000 * 60 * 60);
            var minutes = millisUntilFinished / (1000 * 60) % 60;
            var seconds = millisUntilFinished / 1000 % 60;

            TextView textTime = m_owner.FindViewById<TextView>(Resource.Id.txtExamTime);

            textTime.Text = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }

        public override void OnFinish()
        {

            // A timeout always reports exitpoint 1 and a result of 0 to GradeActivity.
            MainActivity.exitpoint = 1;
            int finalres =0;
            var intent = new Intent(m_owner, typeof(GradeActivity));
            intent.PutExtra("Canid",MainActivity.cid);
            intent.PutExtra("ExamType",MainActivity.glbExamType);
            intent.PutExtra("res",finalres);
            intent.PutExtra("exitpoint",MainActivity.exitpoint);

            if (MainActivity.sqlflashcard == true)
            {
                FlashCard.connection.Close();
            }

            if (MainActivity.sqlDrag == true)
            {
                DragNDropActivity.connection.Close();
            }
            if (MainActivity.sqlDrag1 == true)
            {
                DragNDropActivity1.connection.Close();
            }
            if (MainActivity.sqlDrag2 == true)
            {
                DragNDropActivity2.connection.Close();
            }
            if (MainActivity.sqlNotes == true)
            {
                Notes.connection.Close();
            }
            if (MainActivity.sqlreview == true)
            {
                ReviewActivity.connection.Close();
            }
            // The bookmark, night mode and full-screen updates below use MainActivity's
            // connection, so it is reopened here if it is flagged closed.
            if (MainActivity.sqlmain == false)
            {
                MainActivity.connection.Open();
                MainActivity.sqlmain = true;
            }


            if (MainActivity.openActivity != null)
            {
                MainActivity.openActivity.Finish();
            }


            //Update the bookmark and other information before launching the grading intent
            if (MainActivity.glbExamType == 0 || MainActivity.glbExamType == 500)
            {

                MainActivity.UpdateBookMarkInQues();
            }

            
            MainActivity.UpdateNightMode(MainActivity.NightMode);
            MainActivity.UpdateFullScreen(MainActivity.fullscreen);

            // Closing the connection and cancelling the timer come before the new screen starts,
            // so no further ticks reach the finished owner.
            MainActivity.connection.Close();
            MainActivity.sqlmain = false;
            MainActivity.timer.Cancel();
            MainActivity.timer.Dispose();
            m_owner.StartActivity(intent);
            m_owner.Finish();

            if (Finish != null)
                Finish();
        }
    }
}

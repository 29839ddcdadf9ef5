/*
 * Shows a fixed list of frequently asked questions, grouped under headings, in an expandable list.
 * OnCreate first builds the data: dictGroup maps each heading to its entries, and lstKeys lists
 * the headings. The adapter is then created from that dictionary. The child-click handler uses
 * lstKeys to turn a group position into a dictionary key. A close button ends the activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CCNA
{
    [Activity(Label = "Frequently Asked Questions", Icon = "@drawable/se", MainLauncher = false,
ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation,Theme = "@android:style/Theme.Light")]
    public class FrequentQuesActivity : Activity
    {
        /// <summary>
        /// Maps each group heading to its entries, and is the data handed to ExpendListAdapter.
        /// </summary>
        Dictionary<string, List<string>> dictGroup = new Dictionary<string, List<string>>();
        /// <summary>
        /// Holds the headings so a numeric group position can be turned into a dictionary key.
        /// </summary>
        List<string> lstKeys = new List<string>();
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.FrequentQuestions);
            
            // This must run before SetAdapter so the adapter is built from the filled dictionary.
            CreateExpendableListData();
            ExpandableListView explstFAQ = FindViewById<ExpandableListView>(Resource.Id.explstFAQ);
            
            explstFAQ.SetAdapter(new ExpendListAdapter(this, dictGroup));
            Button btnclose = FindViewById<Button>(Resource.Id.cmdclose);
            btnclose.Click += new EventHandler(cmdclose_click);

            // This resolves the clicked entry. For example, GroupPosition 1 and ChildPosition 0
            // give "Saving Results", which gives the first entry of finalFaq.
            explstFAQ.ChildClick += (sender, e) => {
                var select_parent = lstKeys[e.GroupPosition];
                var select_child = dictGroup[select_parent][e.ChildPosition];
            };
        }


        void cmdclose_click(object sender, EventArgs e)
        {           
            this.Finish();                
        }
        void CreateExpendableListData()
        {
            List<string> chapterFaq = new List<string>();
            // Each entry is one string: the question, a newline, then its answer.
            chapterFaq.Add("What is learn mode?\nLearn mode allows you to view all question with correct answers and explainations. This mode can be used for learning various concepts");
            chapterFaq.Add("What is Exam mode?\nExam mode simulates actual exam environment with time limits");
           
            
            List<string> finalFaq = new List<string>();
            finalFaq.Add("How can i save results?\nOnce the exam is over candidate will be shown a grade sheet with summary of the scores and an option to save the results.");
            finalFaq.Add("How can i view saved results?\nOnce the results are saved candidate can select option from mode screen to open previous results.");

           

            // Dictionary.Add throws on a duplicate key, and dictGroup is a field, so this method
            // must run only once per activity instance.
            dictGroup.Add("Taking Exam", chapterFaq);
            dictGroup.Add("Saving Results", finalFaq);

            // This is rebuilt after both groups are added so it holds every heading in the
            // dictionary's key order.
            lstKeys = new List<string>(dictGroup.Keys);
        }
    }
}

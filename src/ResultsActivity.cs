/*
 * Lists every row of the ResultsBrief table in the app's SQLite file and opens a grade sheet for
 * the row that is picked. OnCreate opens the static connection first, because GetResults reads
 * through it. It then fills two lists in step: the rows to show and their stored Index values. A
 * row tap or Back closes the connection before starting the next activity and finishing, so each
 * way out leaves it closed.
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
    //This activity lists the saved results; a picked result opens its grade sheet rebuilt from its file
    [Activity(Label = "Results", MainLauncher = false, Icon = "@drawable/se", Theme = "@android:style/Theme.Light", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ResultsActivity : Activity
    {
        string dbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "ccnaexamsim.sqlite");
        public static SqliteConnection connection;
        int cid;
        List<ResultList.clsResults> results;
        /// <summary>
        /// Kept in the same order as results, so entry i is the Index of row i; for example, Index
        /// values 2 and 5 show at positions 0 and 1.
        /// </summary>
        List<int> resIndex = new List<int>();     //[Index] of ResultsBrief for each row

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Results);
            connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();

            // This is -1 when the extra is missing, and it is only handed back to ModeActivity on
            // Back.
            cid = Intent.GetIntExtra("cid", -1);

            results = GetResults(resIndex);
            ListView listRes = FindViewById<ListView>(Resource.Id.listRes);
            listRes.Adapter = new ResAdapter(this, results);
            listRes.ItemClick += listRes_ItemClick;
        }

        private void listRes_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ResultList.clsResults item = results[e.Position];
            connection.Close();

            Intent intent = new Intent(this, typeof(GradeActivity));
            intent.PutExtra("res", 1);
            // The row's stored Index goes out here, not its list position.
            intent.PutExtra("pos", resIndex[e.Position]);
            intent.PutExtra("tempname", item.CName);
            intent.PutExtra("tempexdt", item.EDate);
            intent.PutExtra("tempextime", item.ETime);
            intent.PutExtra("tempexper", item.Percentage);
            intent.PutExtra("tempexres", item.Result);
            StartActivity(intent);
            Finish();
        }

        public override void OnBackPressed()
        {
            connection.Close();
            // Back starts ModeActivity explicitly with the cid this screen received, instead of
            // calling base.OnBackPressed.
            Intent intent = new Intent(this, typeof(ModeActivity));
            intent.PutExtra("cid", cid);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Needs connection to be open; it appends to the given index list without clearing it, and
        /// an empty table gives empty lists.
        /// </summary>
        public static List<ResultList.clsResults> GetResults(List<int> index)
        {
            List<ResultList.clsResults> list = new List<ResultList.clsResults>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT [Index],CandidateName,ExDate,ExTime,Percentage,Result FROM ResultsBrief ORDER BY [Index]";
                using (SqliteDataReader data = command.ExecuteReader())
                {
                    while (data.Read())
                    {
                        // A null Index reads as an empty string, which Convert.ToInt32 rejects
                        // with a FormatException.
                        index.Add(Convert.ToInt32(data["Index"].ToString()));
                        list.Add(new ResultList.clsResults()
                        {
                            CName = data["CandidateName"].ToString(),
                            EDate = data["ExDate"].ToString(),
                            ETime = data["ExTime"].ToString(),
                            Percentage = data["Percentage"].ToString(),
                            Result = data["Result"].ToString(),
                        });
                    }
                }
            }
            return list;
        }
    }
}

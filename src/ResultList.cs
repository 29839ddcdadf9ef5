/*
 * A saved exam result row, with every column held as a string; ResultsActivity fills it and passes
 * its fields on.
 */
namespace CCNA
{
    public class ResultList
    {
        public class clsResults
        {
            public string CName { get; set; }
            public string EDate { get; set; }
            public string ETime { get; set; }
            public string Percentage { get; set; }
            public string Result { get; set; }
        }
    }
}

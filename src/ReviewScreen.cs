/*
 * A row of the question review list: its fields are strings read from the database, plus the
 * night-mode value used for styling.
 */
namespace CCNA
{
    public class ReviewScreen
    {
        public class ReviewList
        {
            public string SerNo { get; set; }
            public string QuestionID { get; set; }
            public string Question { get; set; }
            public string Attempted { get; set; }
            public string bkmarked { get; set; }
            public int NightMode { get; set; }
        }
    }
}

/*
 * A plain holder of three strings: serial number, category name and category score.
 */
namespace CCNA
{
    public class GradeList
    {
        public class clsGrade
        {
            public string SerialNum { get; set; }
            public string CategoryName { get; set; }
            public string CategoryScore { get; set; }
        }
    }
}

/*
 * Runs whole sessions through the device interpreter and checks the rendered grade sheet, the
 * ResultsBrief row and results file written on save, the review screens and the list of saved
 * results. Exam and Learn build the commands that log in and start a session, and Go runs commands
 * and fails on a device error or a crash. Rows, Cat and Sheet cut out or build the expected parts
 * of a sheet. Each test uses its own AppSession, and one of them edits AdminConfig before it
 * starts.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace CCNA.Tests
{
    // The grade sheet and saving it, the exam review, the saved results.
    public class GradeTests
    {
        /// <summary>
        /// Month, day and year, unpadded and slash-separated, as the sheet and ResultsBrief show
        /// the date.
        /// </summary>
        static readonly string Today = DateTime.Today.Month + "/" + DateTime.Today.Day + "/" + DateTime.Today.Year;
        /// <summary>
        /// Drags QId 3's items by their text onto the slot labels in the right order, then closes
        /// the DT2 screen with cmdClose2.
        /// </summary>
        static readonly string[] DragQ3Right = { "tap butExhibit", "drag \"Hub\" \"Layer 1 - Physical\"", "drag \"Switch\" \"Layer 2 - Data Link\"",
            "drag \"Router\" \"Layer 3 - Network\"", "drag \"TCP\" \"Layer 4 - Transport\"", "tap cmdClose2" };

        /// <summary>
        /// Here n is grpExam's item index from 0, unlike Exam in DragTests, which counts from 1.
        /// </summary>
        static string[] Exam(string name, int n) => new[] { "type label1 " + name, "tap cmdLoginSubmit", "tap rdoExam", "tap grpExam/" + n, "tap button1" };
        /// <summary>
        /// Asks for count questions from QId start, so Learn(name, 3, 4) covers QId 4 to 6.
        /// </summary>
        static string[] Learn(string name, int count, int start) => new[] { "type label1 " + name, "tap cmdLoginSubmit", "tap rdoLearn", "tap grpLearning/2",
            "type selQues " + count, "type ediEndQ " + start, "tap button1" };

        // Each command must be taken without a device error or a crash.
        static string Go(AppSession app, params string[] commands)
        {
            foreach (string command in commands)
            {
                string screen = app.Do(command);
                // The failure message carries the command and the screen it produced.
                Assert.False(screen.StartsWith("error:") || screen.StartsWith("app crashed"), command + "\n" + screen);
            }
            return app.Screen;
        }

        /// <summary>
        /// Cuts out the category rows, from the list's start up to the Save button; if either text
        /// is missing, IndexOf gives -1 and Substring throws.
        /// </summary>
        static string Rows(string s) => s.Substring(s.IndexOf("ListView listView"), s.IndexOf("Button cmdSave") - s.IndexOf("ListView listView"));
        /// <summary>
        /// Expected text of one category row: serial, name and score as consecutive TextViews at
        /// the six-space indent.
        /// </summary>
        static string Cat(int n, string name, string score) => $"txtSerial \"{n}\"\n      TextView txtname \"{name}\"\n      TextView txtscore \"{score}\"";

        static void Sheet(string s, string max, string pass, string score, bool passed)
        {
            // The newline after each value means the line carries no colour attributes, while the
            // result line must show its colour.
            Assert.Contains("textViewMaxScore \"" + max + "\"\n", s);
            Assert.Contains("textViewPassScore \"" + pass + "\"\n", s);
            Assert.Contains("textViewScoreVal \"" + score + "\"\n", s);
            Assert.Contains(passed ? "textViewRes \"PASS\" fg=Green" : "textViewRes \"FAIL\" fg=Red", s);
        }

        [Fact]
        public void LearnSessionIsGradedOutOfTenTimesMaxScoreWithCategoriesThatHadQuestions()
        {
            using (var app = new AppSession())
            {
                Go(app, Learn("Bob", 3, 4));
                string s = Go(app, "tap layoutAns/2", "tap Next", "tap Next", "tap layoutAns/0", "tap EndExam");   // Q4 right, Q5 left, Q6 wrong
                foreach (string v in new[] { "CanName \"Bob", "EXName \"CCNA Exam Simulator", "EXNum \"200-301", "ExDate \"" + Today })
                    Assert.Contains("textView" + v + "\"", s);
                Assert.Matches("textViewExTime \"\\d+:\\d+:\\d+\"", s);
                // One right of three: 100/3 = 33.33 percent, times 10 = 333.3, rounded up to 334
                // of 1000 against a pass mark of 700.
                Sheet(s, "1000", "700", "334", false);
                // Only categories with questions in the session are listed: with three questions
                // and Security present, IP Connectivity had two and one right, hence 50.
                Assert.Contains(Cat(1, "IP Connectivity", "50"), s);
                Assert.Contains(Cat(2, "Security Fundamentals", "0"), s);
                Assert.DoesNotContain("Network Fundamentals", s);
                // Back from the grade returns to login with the name still typed.
                Assert.Contains("EditText label1 \"Bob\"", Go(app, "back"));
            }
        }

        [Fact]
        public void ExamIsGradedPassInGreenAndTimedOutExamFailInRed()
        {
            using (var app = new AppSession())
            {
                Go(app, Exam("Bob", 0));
                Go(app, "tap layoutAns/1", "tap Next", "tap layoutAns/1", "tap layoutAns/3", "tap Next");
                Go(app, DragQ3Right);
                string s = Go(app, "tap Next", "tap layoutAns/2", "tap EndExam");   // Q1 to Q4 right, Q5 left
                // Four right of five gives 80 of 100, which beats the 70 mark, so PASS shows in
                // Green.
                Sheet(s, "100", "70", "80", true);
                Assert.Contains(Cat(1, "Network Fundamentals", "100"), s);
                Assert.Contains(Cat(2, "IP Connectivity", "50"), s);
                // A normal end shows no dialog.
                Assert.DoesNotContain("-- dialog", s);

                Assert.Contains("EditText label1", Go(app, "tap cmdClose"));
                Go(app, Exam("Bob", 1));
                s = Go(app, "tap layoutAns/1", "tap Next", "tap Next", "tap layoutAns/0", "wait 1800");   // Q6 right, Q8 one of two, time runs out
                Assert.Contains("message \"Exam time was over so exam ended.\"", s);
                // One right of five gives 20, so picking only one of Q8's two answers earns
                // nothing.
                Sheet(s, "100", "70", "20", false);
                Assert.Contains(Cat(1, "Network Fundamentals", "0"), s);
                Assert.Contains(Cat(3, "Security Fundamentals", "50"), s);
            }
        }

        [Fact]
        public void SaveStoresRowAndFileThenASheetOfTheSameCandidateInTheSameMinuteIsRefused()
        {
            using (var app = new AppSession())
            {
                while (DateTime.Now.Second > 45)
                    Thread.Sleep(1000);   // both saves fall in one minute
                Go(app, Exam("Bob", 0));
                string s = Go(app, "tap layoutAns/1", "tap Next", "tap layoutAns/0", "tap EndExam", "tap cmdSave");   // Q1 right, Q2 wrong
                DateTime now = DateTime.Now;
                // Candidate name, then unpadded month, day and year run together, then hour and
                // minute run together.
                string file = "Bob_" + now.Month + now.Day + now.Year + "_" + now.Hour + now.Minute + ".txt";
                Assert.Contains("message \"Results Saved\"", s);
                Assert.Contains("Button cmdSave \"Save Results\" disabled", s);
                // One right of five: score and percentage are both 20 against a pass mark of 70
                // and a maximum of 100, so FAIL.
                Assert.Equal("Bob|CCNA Exam Simulator|200-301|" + Today + "|20|70|100|20|FAIL|" + file,
                    app.Scalar("SELECT CandidateName||'|'||ExamName||'|'||ExamNum||'|'||ExDate||'|'||Score||'|'||PassScore||'|'||MaxScore||'|'||Percentage||'|'||Result||'|'||FileName FROM ResultsBrief"));
                string text = File.ReadAllText(Path.Combine(app.Dir, "Documents", file));
                // Each question in the file gives qid, qtype, catid and unotes, then its Ansid
                // lines and the picked selansid.
                Assert.Contains("qid: 1\nqtype: S\ncatid: 0\nunotes: NA\nAnsid:1\nAnsid:2\nAnsid:3\nAnsid:4\nselansid : 2\nqid: 2\nqtype: M", text);
                Assert.Contains("selansid : 1\nqid: 3\nqtype: DT2", text);

                Go(app, "press OK", "back");
                Go(app, Learn("Bob", 1, 1));
                // A second sheet for the same candidate within the same minute is refused with a
                // toast and adds no row.
                Assert.Contains("toast: \"Results already saved\"", Go(app, "tap EndExam", "tap cmdSave"));
                Assert.Equal("1", app.Scalar("SELECT COUNT(*) FROM ResultsBrief"));
            }
        }

        [Fact]
        public void ReviewShowsEachStatusColoursReadOnlyNoteAndKeepsNightModeOnEnd()
        {
            using (var app = new AppSession())
            {
                Go(app, Learn("Bob", 6, 1));
                Go(app, "tap layoutAns/1", "tap Notes", "type txtNotes OSI layer 3", "tap butSave", "press OK", "tap butCancel");   // Q1 right, a note
                Go(app, "tap Next", "tap layoutAns/1", "tap layoutAns/2", "tap Next", "tap Next", "tap layoutAns/0", "tap EndExam");   // Q2 a wrong pick, Q3 left, Q4 wrong, Q5 Q6 left
                string s = Go(app, "tap cmdReviewQues");
                // Review colours the status: LightGreen for right, Red for wrong, LightGray for
                // unanswered.
                Assert.Contains("txtStatus \"Correctly Answered\" bg=LightGreen", s);
                Assert.Contains("TextView txtEName \"CCNA Exam Simulator\"\n", s);
                Assert.Contains("RadioButton 1 \"Network layer\" checked disabled bg=LightGreen", s);
                // The Notes button turns Green when the question has a note.
                Assert.Contains("Button cmdCkNotes \"Notes\" fg=Green", s);
                // cmdPrev on the first question shows a message instead of moving.
                Assert.Contains("message \"You are at first question\"", Go(app, "tap cmdPrev"));
                s = Go(app, "press OK", "tap cmdCkNotes");
                // The note opens read-only, with its text and Save button disabled.
                Assert.Contains("EditText txtNotes \"OSI layer 3\" disabled", s);
                Assert.Contains("Button butSave \"Save\" disabled", s);
                Assert.Contains("The network layer adds logical (IP) addresses", Go(app, "tap butCancel", "tap cmdExplain"));

                s = Go(app, "tap btnCloseFlashCard", "tap cmdNext");
                Assert.Contains("txtStatus \"Wrongly Answered\" bg=Red", s);
                // Check boxes: a right pick is checked and LightGreen, a wrong pick checked and
                // Red, and a right answer left unpicked is LightGreen but unchecked.
                Assert.Matches("CheckBox 1 \"[^\"]*\" checked disabled bg=LightGreen\n.*CheckBox 2 \"[^\"]*\" checked disabled bg=Red\n.*CheckBox 3 \"[^\"]*\" disabled bg=LightGreen\n", s);
                Assert.Contains("Button cmdCkNotes \"Notes\"\n", s);
                Assert.Contains("txtStatus \"UnAnswered\" bg=LightGray", Go(app, "tap cmdNext"));
                s = Go(app, "tap cmdNext");
                Assert.Contains("RadioButton 0 \"192.168.1.2\" checked disabled bg=Red", s);
                Assert.Contains("RadioButton 2 \"192.168.3.2\" disabled bg=LightGreen", s);
                Assert.Contains("[image exhibit1.png]", Go(app, "tap cmdExhibit"));

                // After switchExamRev every line gains fg=White, and cmdFullScreen changes the
                // screen's title.
                s = Go(app, "tap btnCloseExhibit", "tap switchExamRev", "tap cmdFullScreen", "tap cmdNext", "tap cmdNext");
                Assert.Contains("== Review Questions (full screen) ==", s);
                Assert.Contains("txtStatus \"UnAnswered\" bg=LightGray fg=White", s);
                Assert.Contains("\"service password-encryption\" checked disabled bg=LightGreen fg=White", s);
                Assert.Contains("message \"You are at last question\"", Go(app, "tap cmdNext"));
                Assert.Contains("message \"Results Saved\"", Go(app, "press OK", "tap cmdEnd", "tap cmdSave"));   // Grade, its connection open again
                // Both settings are stored in AdminConfig, and the switch shows as checked when
                // review is opened again.
                Assert.Equal("1|1", app.Scalar("SELECT Nightmode||'|'||FullScreen FROM AdminConfig"));
                Assert.Contains("Switch switchExamRev \"\" checked", Go(app, "press OK", "tap cmdReviewQues"));
            }
        }

        [Fact]
        public void SavedResultIsListedReopenedWithItsScoresReviewedAndDeleted()
        {
            using (var app = new AppSession())
            {
                Go(app, Exam("Ann", 0));
                Go(app, "tap layoutAns/1", "tap Next", "tap layoutAns/1", "tap Next");
                Go(app, DragQ3Right);
                string graded = Go(app, "tap Next", "tap layoutAns/2", "tap EndExam", "tap cmdSave");   // Q1, Q3, Q4 right
                // The only row's file and time are kept to check the list later and to check that
                // deleting removes the file.
                string annFile = Path.Combine(app.Dir, "Documents", app.Scalar("SELECT FileName FROM ResultsBrief"));
                string annTime = app.Scalar("SELECT ExTime FROM ResultsBrief");
                Go(app, "press OK", "tap cmdClose");
                Go(app, Learn("Bob", 3, 1));
                string bobRows = Rows(Go(app, "tap layoutAns/1", "tap EndExam"));   // Q1 right, Q2 left, the drag Q3 never opened
                Go(app, "tap cmdSave", "press OK", "tap cmdClose");

                string list = Go(app, "tap cmdLoginSubmit", "tap rdoResults", "tap button1");
                // Each saved result shows name, date, time, percentage and result, and the sheet
                // saved first is item 0.
                Assert.Contains("[0] LinearLayout\n      TextView canName \"Name: Ann\"\n      TextView ExDate \"Exam Date : " + Today + "\"\n      TextView ExTime \"Exam Time : "
                    + annTime + "\"\n      TextView Percentage \"Percentage Obtained : 60\"\n      TextView Result \"Result : FAIL\"", list);
                Assert.Contains("[1] LinearLayout\n      TextView canName \"Name: Bob\"", list);
                // Back from the list returns to the mode choice.
                Assert.Contains("== Mode ==", Go(app, "back"));

                string s = Go(app, "tap rdoResults", "tap button1", "item listRes 0");
                Assert.Contains("textViewCanName \"Ann\"", s);
                Assert.Contains("textViewExTime \"" + annTime + "\"", s);
                Sheet(s, "100", "70", "60", false);
                // A reopened sheet rebuilds the same category rows as the original grade, and its
                // Save button reads Delete Result.
                Assert.Equal(Rows(graded), Rows(s));
                Assert.Contains("Button cmdSave \"Delete Result\"", s);
                // The review of a saved result walks its questions: the second was answered wrong,
                // the third right.
                Assert.Contains("txtStatus \"Wrongly Answered\"", Go(app, "tap cmdReviewQues", "tap cmdNext"));
                Assert.Contains("txtStatus \"Correctly Answered\"", Go(app, "tap cmdNext"));

                // Deleting returns to login and removes both the row and the results file.
                Assert.Contains("EditText label1", Go(app, "back", "tap cmdSave"));
                Assert.Equal("Bob", app.Scalar("SELECT group_concat(CandidateName) FROM ResultsBrief"));
                Assert.False(File.Exists(annFile));
                Assert.DoesNotContain("Ann", Go(app, "tap cmdLoginSubmit", "tap rdoResults", "tap button1"));
                s = Go(app, "item listRes 0");
                Assert.Contains("textViewCanName \"Bob\"", s);
                Assert.Equal(bobRows, Rows(s));
            }
        }

        [Fact]
        public void ExamRoundsItsShareOfMaxScoreLearnRoundsTenTimesThePercentageUpAndAScoreEqualToPassPasses()
        {
            using (var app = new AppSession())
            {
                // Three questions per exam and a pass mark of 67 percent.
                app.Exec("UPDATE AdminConfig SET NofQuesPerExam=3, PassPercentage=67");
                string[] twoOfThree = { "tap layoutAns/1", "tap Next", "tap layoutAns/1", "tap layoutAns/3", "tap EndExam" };   // Q1, Q2 right, Q3 left
                Go(app, Exam("Bob", 0));
                // Two of three is 66.67 percent, which the exam rounds to 67 of 100; that equals
                // the pass score, so it passes.
                Sheet(Go(app, twoOfThree), "100", "67", "67", true);
                Go(app, "tap cmdSave", "press OK", "tap cmdClose");
                // The stored percentage is the rounded 67.
                Assert.Equal("67", app.Scalar("SELECT Percentage FROM ResultsBrief"));
                Go(app, Learn("Bob", 3, 1));
                // The learn sheet shows ten times each: a pass mark of 670, and 66.67 times 10 =
                // 666.7 rounded up to 667, below 670, so FAIL.
                Sheet(Go(app, twoOfThree), "1000", "670", "667", false);
            }
        }

        [Fact]
        public void ReopenedSheetJudgesMultipleChoiceByTheExactSetAndKeepsTheNote()
        {
            using (var app = new AppSession())
            {
                Go(app, Learn("Bob", 4, 8));
                Go(app, "tap layoutAns/0", "tap layoutAns/2", "tap Notes", "type txtNotes two picks", "tap butSave", "press OK", "tap butCancel");   // Q8 exact
                string rows = Rows(Go(app, "tap Next", "tap Next", "tap layoutAns/0", "tap Next", "tap layoutAns/0", "tap layoutAns/1", "tap layoutAns/2", "tap EndExam"));   // Q9 left, Q10 wrong, Q11 one extra
                // A multiple-choice question counts only when the picks match the right set
                // exactly, so Q8 counts and Q11 with one extra pick does not.
                Assert.Contains(Cat(1, "IP Connectivity", "0"), rows);
                Assert.Contains(Cat(2, "Security Fundamentals", "100"), rows);
                // Saving, closing and reopening the result from the list gives the same rows, so
                // the stored picks are judged the same way.
                Assert.Equal(rows, Rows(Go(app, "tap cmdSave", "press OK", "tap cmdClose", "tap cmdLoginSubmit", "tap rdoResults", "tap button1", "item listRes 0")));
                // The note written on Q8 is shown read-only in the reopened review.
                Assert.Contains("two picks\" disabled", Go(app, "tap cmdReviewQues", "tap cmdCkNotes"));
            }
        }
    }
}

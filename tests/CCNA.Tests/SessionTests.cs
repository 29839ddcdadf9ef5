/*
 * Tests the Mode screen and the question sessions that follow login, using the same
 * command-and-SQL approach. LoggedIn leaves each test on Mode with a fixed name. Learn picks the
 * third learning option and fills in a question count and a start question. The session's state is
 * checked in its tables: QuestIds holds the session's questions in [Index] order with an Incorrect
 * flag per question, AnsSelected holds the picks, Questions.bkmark holds bookmarks, AdminConfig
 * holds the night and full-screen settings, and User_Notes holds notes. The database holds 12
 * questions.
 */
using System;
using Xunit;

namespace CCNA.Tests
{
    // The Mode screen, learn and exam sessions (MainActivity), notes, explanation, exhibit, review list.
    public class SessionTests
    {
        /// <summary>
        /// The caller owns the returned session and must dispose it; every test wraps it in using.
        /// </summary>
        static AppSession LoggedIn()
        {
            var app = new AppSession();
            app.Do("type label1 Bob", "tap cmdLoginSubmit");
            return app;
        }

        /// <summary>
        /// The count is typed into selQues and the start into ediEndQ, the field that the "Please
        /// enter start question" toast refers to.
        /// </summary>
        static string Learn(AppSession app, int count, int start)
        {
            return app.Do("tap rdoLearn", "tap grpLearning/2", "type selQues " + count, "type ediEndQ " + start, "tap button1");
        }

        [Fact]
        public void ModeRefusesEachIncompleteChoiceAndExitsToLogin()
        {
            using (var app = LoggedIn())
            {
                Assert.Contains("RadioButton 2 \"Final Exam\" disabled", app.Screen);
                // Checks run in order: no mode chosen, no bookmarks, count missing, start missing,
                // too few questions, more than 60. Each toast is reached by filling in only the
                // field the previous check asked for.
                Assert.Contains("toast: \"Please select an option\"", app.Do("tap button1"));
                Assert.Contains("toast: \"No bookmarked questions available\"", app.Do("tap rdoLearn", "tap grpLearning/1", "tap button1"));
                Assert.Contains("toast: \"Please check number of questions\"", app.Do("tap grpLearning/2", "tap button1"));
                Assert.Contains("toast: \"Please enter start question\"", app.Do("type selQues 3", "tap button1"));
                // Three questions from 11 need questions 11 to 13, but only 12 exist.
                Assert.Contains("toast: \"Sufficient questions are not available\"", app.Do("type ediEndQ 11", "tap button1"));
                // The 60-question cap applies even when the start question is 1.
                Assert.Contains("toast: \"You cannot select more than 60 questions\"", app.Do("type selQues 61", "type ediEndQ 1", "tap button1"));
                Assert.Contains("toast: \"Please select one exam\"", app.Do("tap rdoExam", "tap button1"));
                Assert.Contains("== Results ==", app.Do("tap rdoResults", "tap button1"));
                Assert.Contains("== Mode ==", app.Do("back"));
                Assert.Contains("EditText label1 \"Bob\"", app.Do("tap cmdExitM"));
                // Back on Mode returns to login just as cmdExitM does.
                Assert.Contains("EditText label1 \"Bob\"", app.Do("tap cmdLoginSubmit", "back"));
            }
        }

        [Fact]
        public void LearnSessionStoresAnswersAndGradesTheRightCount()
        {
            using (var app = LoggedIn())
            {
                string first = Learn(app, 4, 1);
                Assert.Contains("TextView TxtSrNo \"Serial No: 1 of 4\"", first);
                // The boundary message is a dialog, which is why the next step starts with press
                // OK.
                Assert.Contains("You are at first question", app.Do("tap Prev"));

                // single choice: a second pick replaces the first
                app.Do("press OK", "tap layoutAns/0", "tap layoutAns/1");
                Assert.Equal("2", app.Scalar("SELECT group_concat(Answer) FROM AnsSelected WHERE QId=1"));
                Assert.Equal("0", app.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=1"));

                // multiple choice: right only when the picks match the right options exactly
                string shown = app.Do("tap Next", "tap ShowAns");
                Assert.Contains("CheckBox 1 \"Its header is only 8 bytes long, so it adds less overhead than TCP.\" bg=LightGreen", shown);
                // Taps toggle the choices. Picks at indices 1, 3 and 4 are wrong; removing 4
                // leaves exactly 1 and 3, which is right; removing 3 leaves only 1, which is wrong
                // again.
                app.Do("tap layoutAns/1", "tap layoutAns/3", "tap layoutAns/4");
                Assert.Equal("1", app.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=2"));
                app.Do("tap layoutAns/4");
                Assert.Equal("0", app.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=2"));
                app.Do("tap layoutAns/3");
                Assert.Equal("1", app.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=2"));

                app.Do("tap Next", "tap Next", "tap layoutAns/0");
                // Next on the fourth question is refused with a message, as Prev was on the first.
                Assert.Contains("You are at last question", app.Do("tap Next"));
                // Going back to question 2 shows its remaining pick still checked, so picks are
                // restored from storage.
                string back = app.Do("press OK", "tap Prev", "tap Prev");
                Assert.Contains("CheckBox 1 \"Its header is only 8 bytes long, so it adds less overhead than TCP.\" checked", back);

                string grade = app.Do("tap EndExam");
                // 250 of 1000 is 1000 × 1/4, which fits question 1 being right and the other three
                // being wrong or unanswered.
                Assert.Contains("TextView textViewScoreVal \"250\"", grade);
                Assert.Contains("TextView textViewMaxScore \"1000\"", grade);
            }
        }

        [Fact]
        public void RandomizedLearnSessionHoldsEveryQuestionOnceWithItsCategory()
        {
            using (var app = LoggedIn())
            {
                // grpLearning/0 with chkRQuestion takes the whole bank, shuffled.
                app.Do("tap rdoLearn", "tap grpLearning/0", "tap chkRQuestion", "tap button1");
                Assert.Contains("Serial No: 1 of 12", app.Screen);
                Assert.Equal("12", app.Scalar("SELECT COUNT(DISTINCT QId) FROM QuestIds"));
                // Each QuestIds row carries its question's CatInd as CatId.
                Assert.Equal("0", app.Scalar("SELECT COUNT(*) FROM QuestIds q JOIN Questions s ON q.QId=s.QId WHERE q.CatId<>s.CatInd"));
                Assert.NotEqual("1,2,3,4,5,6,7,8,9,10,11,12", app.Scalar("SELECT group_concat(QId) FROM (SELECT QId FROM QuestIds ORDER BY [Index])"));
            }
        }

        [Fact]
        public void ExplanationExhibitAndReviewListOpenFromTheSession()
        {
            using (var app = LoggedIn())
            {
                Learn(app, 4, 1);
                // The fourth question has both an explanation and an exhibit. Closing the exhibit
                // returns to that same question.
                string flash = app.Do("tap Next", "tap Next", "tap Next", "tap ButExplain");
                Assert.Contains("== Flash Card ==", flash);
                Assert.Contains("longest prefix match", flash);
                Assert.Contains("[image exhibit1.png]", app.Do("tap btnCloseFlashCard", "tap butExhibit"));
                Assert.Contains("Question ID: 4", app.Do("tap btnCloseExhibit"));

                app.Do("tap layoutAns/2");
                string review = app.Do("tap Review");
                Assert.Contains("TextView TextAttemp \"Not Attempted\"", review);
                Assert.Contains("TextView TextQues \"Refer to the exhibit.", review);
                // List items are zero-based, so item 1 jumps to question 2. Next then carries on
                // from the jumped-to position.
                string jumped = app.Do("item listQues 1");
                Assert.Contains("Serial No: 2 of 4", jumped);
                Assert.Contains("Serial No: 3 of 4", app.Do("tap Next"));
            }
        }

        [Fact]
        public void BookmarksNightModeAndFullScreenCarryToTheNextSession()
        {
            using (var app = LoggedIn())
            {
                Learn(app, 4, 1);
                // Bookmarks go on questions 2 and 4. switch1 turns night mode on (black
                // background), and cmdFullScreen switches to the full-screen layout.
                app.Do("tap Next", "tap chkReview", "tap Next", "tap Next", "tap chkReview", "tap switch1", "tap cmdFullScreen");
                Assert.Contains("LinearLayout layoutmain bg=Black", app.Screen);
                // Ending the session and logging in again reaches Mode once more, so the checks
                // below read settings that were stored, not just shown.
                app.Do("tap EndExam", "tap cmdClose", "tap cmdLoginSubmit");
                Assert.Equal("2,4", app.Scalar("SELECT group_concat(QId) FROM Questions WHERE bkmark=1"));
                Assert.Equal("1|1", app.Scalar("SELECT Nightmode || '|' || FullScreen FROM AdminConfig"));

                // The bookmark option now holds the two bookmarked questions, and the stored night
                // and full-screen settings are applied.
                string bookmarked = app.Do("tap rdoLearn", "tap grpLearning/1", "tap button1");
                Assert.Contains("== Exam (full screen) ==", bookmarked);
                Assert.Contains("LinearLayout layoutmain bg=Black", bookmarked);
                Assert.Contains("TextView TxtSrNo \"Serial No: 1 of 2\" fg=White", bookmarked);
                Assert.Contains("CheckBox chkReview \"Bookmark\" checked", bookmarked);

                // taking a bookmark off in that session takes the question out of the next one
                app.Do("tap chkReview", "tap EndExam");
                Assert.Equal("4", app.Scalar("SELECT group_concat(QId) FROM Questions WHERE bkmark=1"));
            }
        }

        [Fact]
        public void NotesAreSavedUpdatedAndDeletedWithTheirMessages()
        {
            using (var app = LoggedIn())
            {
                Learn(app, 2, 1);
                // Each note message is a dialog that needs press OK before the next tap.
                Assert.Contains("message \"Please enter some notes to save\"", app.Do("tap Notes", "tap butSave"));
                Assert.Contains("message \"No notes present for this question\"", app.Do("press OK", "tap butDel"));
                Assert.Contains("message \"Notes saved\"", app.Do("press OK", "type txtNotes Layer 3", "tap butSave"));
                // Saving again after reopening updates the existing row; the count stays at 1 and
                // the text changes.
                Assert.Contains("message \"Notes saved\"", app.Do("press OK", "tap butCancel", "tap Notes", "type txtNotes Layer 3 routes", "tap butSave"));
                Assert.Equal("1|Layer 3 routes", app.Scalar("SELECT COUNT(*) || '|' || notesfor_ques FROM User_Notes WHERE QId=1"));
                Assert.Contains("message \"Notes deleted for this question\"", app.Do("press OK", "tap butDel"));
                Assert.Equal("0", app.Scalar("SELECT COUNT(*) FROM User_Notes"));
                // Cancel returns to the question the notes belong to.
                Assert.Contains("Question ID: 1", app.Do("press OK", "tap butCancel"));
            }
        }

        [Fact]
        public void ExamShowsCountdownHidesAnswersAndEndsOnTheButton()
        {
            using (var app = LoggedIn())
            {
                // grpExam/1 is Exam 2. It takes questions 6 to 10 in fixed order, runs a 30-minute
                // countdown and disables both help buttons.
                string exam = app.Do("tap rdoExam", "tap grpExam/1", "tap button1");
                Assert.Contains("TextView ExamName \"CCNA Exam Simulator - Exam 2\"", exam);
                Assert.Contains("TextView txtExamTime \"00:30:00\"", exam);
                Assert.Contains("Button ShowAns \"Show Answer\" disabled", exam);
                Assert.Contains("Button ButExplain \"Explanation\" disabled", exam);
                Assert.Equal("6,7,8,9,10", app.Scalar("SELECT group_concat(QId) FROM (SELECT QId FROM QuestIds ORDER BY [Index])"));
                // wait 5 moves the clock 5 s, taking 00:30:00 to 00:29:55.
                Assert.Contains("TextView txtExamTime \"00:29:55\"", app.Do("wait 5"));

                string grade = app.Do("tap layoutAns/1", "tap EndExam");
                // In this exam, one picked answer scores 20.
                Assert.Contains("TextView textViewScoreVal \"20\"", grade);
                Assert.DoesNotContain("Exam time was over", grade);
                // Once graded, the countdown stops, so waiting 1800 s brings no time-over message
                // and no countdown on screen.
                Assert.DoesNotContain("00:29:", app.Do("wait 1800"));

                // grpExam/2 is now selectable and holds 5 distinct questions.
                string final = app.Do("tap cmdClose", "tap cmdLoginSubmit", "tap rdoExam", "tap grpExam/2", "tap button1");
                Assert.Contains("CCNA Exam Simulator - Final Exam", final);
                Assert.Contains("Serial No: 1 of 5", final);
                Assert.Equal("5", app.Scalar("SELECT COUNT(DISTINCT QId) FROM QuestIds"));
            }
        }

        [Fact]
        public void ExamTimeRunningOutClosesTheOpenScreenAndGrades()
        {
            using (var app = LoggedIn())
            {
                // Exam 1 starts with one answer picked and the Notes screen left open.
                app.Do("tap rdoExam", "tap grpExam/0", "tap button1", "tap layoutAns/1", "tap Notes");
                // 1800 s uses up the full 00:30:00. The time-over message shows on top of Grade,
                // replacing the Notes screen.
                string grade = app.Do("wait 1800");
                Assert.Contains("== Grade ==", grade);
                Assert.Contains("message \"Exam time was over so exam ended.\"", grade);
                Assert.Contains("TextView textViewScoreVal \"20\"", grade);
                Assert.Contains("EditText label1", app.Do("press OK", "tap cmdClose"));
            }
        }
    }
}

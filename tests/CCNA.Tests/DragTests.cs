/*
 * Each test starts a session, opens a drag-and-drop question through its exhibit button and drags
 * items onto numbered slots. It then checks the rendered screen text and the Incorrect flag that
 * the app writes to QuestIds. Learn starts a learn session over a run of questions, and Exam
 * starts a numbered exam. Drop turns each item's text into the shuffled id shown on screen, and
 * Incorrect reads the flag back. Every test builds its own AppSession and disposes it, so tests
 * share no state.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace CCNA.Tests
{
    // The drag-and-drop screens DT2 (QId 3, 7), DT1 (QId 5) and DT3 (QId 9).
    public class DragTests
    {
        /// <summary>
        /// Logs in under a name, picks learn mode, asks for count questions beginning at QId start,
        /// and starts, so Learn(3, 7) opens on QId 3 and runs to QId 9.
        /// </summary>
        static AppSession Learn(int start, int count)
        {
            var app = new AppSession();
            app.Do("type label1 Bob", "tap cmdLoginSubmit", "tap rdoLearn", "tap grpLearning/2",
                "type selQues " + count, "type ediEndQ " + start, "tap button1");
            return app;
        }

        /// <summary>
        /// n counts exams from 1 while grpExam's items are indexed from 0, hence n - 1; the
        /// candidate must already be logged in.
        /// </summary>
        static void Exam(AppSession app, int n)
        {
            app.Do("tap rdoExam", "tap grpExam/" + (n - 1), "tap button1");
        }

        // Drags each ITEM>SLOT; ITEM is an option's number or an item's text (its shuffled id read off the screen).
        static void Drop(AppSession app, string pairs)
        {
            // Pairs are split on spaces and then on '>', so "Hub>11" gives item Hub and slot 11;
            // item text can therefore hold neither a space nor '>'.
            foreach (string[] p in pairs.Split(' ').Select(s => s.Split('>')))
            {
                // A numeric item is used as the id as it is; otherwise the regex takes the id of
                // the first TextView that shows that text on a Gray background.
                string id = p[0].All(char.IsDigit) ? p[0] : Regex.Match(app.Screen, "TextView (\\d+) \"" + p[0] + "\" bg=Gray").Groups[1].Value;
                // Every drag must leave no "error" on the returned screen, so a bad id or slot
                // fails the test at that pair.
                Assert.DoesNotContain("error", app.Do("drag " + id + " " + p[1]));
            }
        }

        /// <summary>
        /// Goes through Scalar, so a QId with no row reads as "".
        /// </summary>
        static string Incorrect(AppSession app, int qid)
        {
            return app.Scalar("SELECT Incorrect FROM QuestIds WHERE QId=" + qid);
        }

        [Fact]
        public void LearnSessionScoresEachTypeOnCloseAndBackAndGradeCountsIt()
        {
            using (var app = Learn(3, 7))
            {
                app.Do("tap butExhibit");
                // QId 3 is a DT2 screen; TCP and Router go onto each other's slots, so closing
                // with cmdClose2 marks it incorrect.
                Drop(app, "Hub>11 Switch>12 TCP>13 Router>14");
                app.Do("tap cmdClose2");
                Assert.Equal("1", Incorrect(app, 3));
                // Reopening keeps the earlier picks: TCP still sits in slot 13, in LightBlue.
                Assert.Contains("TextView 13 \"TCP\" bg=LightBlue", app.Do("tap butExhibit"));
                Drop(app, "Router>13 TCP>14");
                // Leaving by back scores the question too, so putting slots 13 and 14 right clears
                // the flag.
                app.Do("back");
                Assert.Equal("0", Incorrect(app, 3));

                // Two Nexts from QId 3 reach QId 5, a DT1 screen whose items are dropped by option
                // number.
                app.Do("tap Next", "tap Next", "tap butExhibit");
                Drop(app, "103>1 105>2 102>3");
                app.Do("back");
                Assert.Equal("0", Incorrect(app, 5));
                Assert.Contains("TextView 3 \"192.168.10.63\" bg=LavenderBlush", app.Do("tap butExhibit"));
                // Options 103, 105 and 102 in slots 1 to 3 are right; putting 104 in slot 3 and
                // closing with btnClose sets the flag again.
                Drop(app, "104>3");
                app.Do("tap btnClose");
                Assert.Equal("1", Incorrect(app, 5));

                // Four more Nexts reach QId 9, a DT3 screen, which is scored on cmdClose and on
                // back.
                app.Do("tap Next", "tap Next", "tap Next", "tap Next", "tap butExhibit");
                Drop(app, "DHCPDISCOVER>11 DHCPOFFER>12 DHCPACK>13 DHCPREQUEST>14");
                app.Do("tap cmdClose");
                Assert.Equal("1", Incorrect(app, 9));
                Assert.Contains("TextView 13 \"DHCPACK\" bg=LightBlue", app.Do("tap butExhibit"));
                Drop(app, "DHCPREQUEST>13 DHCPACK>14");
                app.Do("back");
                Assert.Equal("0", Incorrect(app, 9));

                // 2 right of 7: 2*100/7 = 28.57, times 10, rounded up
                Assert.Contains("TextView textViewScoreVal \"286\"", app.Do("tap EndExam"));
            }
        }

        [Fact]
        public void ShowAnswerFillsTheRightOnesAndResetClearsThem()
        {
            using (var app = Learn(3, 7))
            {
                // On DT2, Show Answer fills the slots with the right items in LightBlue, and Reset
                // puts the slot labels back in LightGray.
                string dt2 = app.Do("tap butExhibit", "tap cmdShowAns");
                Assert.Contains("TextView 11 \"Hub\" bg=LightBlue", dt2);
                Assert.Contains("TextView 14 \"TCP\" bg=LightBlue", dt2);
                Assert.Contains("TextView 11 \"Layer 1 - Physical\" bg=LightGray", app.Do("tap cmdReset"));
                // Closing after a reset leaves the question incorrect, while showing the answer
                // and then closing marks it right, so a shown answer counts as the picks here.
                app.Do("tap cmdClose2");
                Assert.Equal("1", Incorrect(app, 3));
                app.Do("tap butExhibit", "tap cmdShowAns", "tap cmdClose2");
                Assert.Equal("0", Incorrect(app, 3));

                // Four Nexts from QId 3 reach QId 7, another DT2 screen.
                app.Do("tap Next", "tap Next", "tap Next", "tap Next", "tap butExhibit");
                Assert.Contains("TextView 13 \"TCP\" bg=LightBlue", app.Do("tap cmdShowAns"));
                app.Do("tap cmdClose2");
                Assert.Equal("0", Incorrect(app, 7));

                // QId 9's DT3 screen uses cmdShow and cmdReset, and its reset leaves empty text
                // instead of a slot label.
                app.Do("tap Next", "tap Next", "tap butExhibit");
                Assert.Contains("TextView 12 \"DHCPOFFER\" bg=LightBlue", app.Do("tap cmdShow"));
                Assert.Contains("TextView 12 \"\" bg=LightGray", app.Do("tap cmdReset"));
                app.Do("tap cmdClose");
                Assert.Equal("1", Incorrect(app, 9));
                app.Do("tap butExhibit", "tap cmdShow", "tap cmdClose");
                Assert.Equal("0", Incorrect(app, 9));

                // Four Prevs go back to QId 5, where DT1 shows its answer in LightGreen and resets
                // to the Placeholder text.
                app.Do("tap Prev", "tap Prev", "tap Prev", "tap Prev", "tap butExhibit");
                Assert.Contains("TextView 2 \"192.168.10.33\" bg=LightGreen", app.Do("tap btnAnswer"));
                Assert.Contains("TextView 2 \"Placeholder\" bg=LightBlue", app.Do("tap btnReset"));
                app.Do("tap btnClose");
                Assert.Equal("1", Incorrect(app, 5));
                app.Do("tap butExhibit", "tap btnAnswer", "tap btnClose");
                Assert.Equal("0", Incorrect(app, 5));
            }
        }

        [Fact]
        public void ImageZoomsToTheExhibitAndComesBackToItsPicks()
        {
            using (var app = Learn(5, 1))
            {
                app.Do("tap butExhibit");
                Drop(app, "103>1");
                // The zoom shows the exhibit image in a WebView; back returns to the drag screen
                // with the pick in slot 1 kept.
                Assert.Contains("WebView webView1 \"[image dragtypeqid232]\"", app.Do("tap imgzoom"));
                Assert.Contains("TextView 1 \"192.168.10.32\"", app.Do("back"));
                Drop(app, "105>2");
                // btnCloseExhibit also leaves the zoom with the picks kept, so all three slots are
                // right when the question is scored.
                Assert.Contains("== Image Drag and Drop ==", app.Do("tap imgzoom", "tap btnCloseExhibit"));
                Drop(app, "102>3");
                app.Do("tap btnClose");
                Assert.Equal("0", Incorrect(app, 5));
            }
        }

        [Fact]
        public void ExamOffersNoShowAnswerOnAnyDragScreenAndScoresDrags()
        {
            using (var app = new AppSession())
            {
                // No name is typed before logging in.
                app.Do("tap cmdLoginSubmit");
                Exam(app, 1);
                // In exam 1 the third question is the DT2 one, and its Show Answer button is
                // disabled.
                Assert.Contains("Button cmdShowAns \"Show Answer\" disabled", app.Do("tap Next", "tap Next", "tap butExhibit"));
                Drop(app, "Hub>11 Switch>12 Router>13 TCP>14");
                Assert.Contains("Button btnAnswer \"Show Answer\" disabled", app.Do("tap cmdClose2", "tap Next", "tap Next", "tap butExhibit"));
                // Both drag questions are dropped right and nothing else is answered.
                Drop(app, "103>1 105>2 102>3");
                // 2 right of 5
                Assert.Contains("TextView textViewScoreVal \"40\"", app.Do("tap btnClose", "tap EndExam"));

                // Closing the grade returns to login, where exam 2 is started; its DT3 Show Answer
                // is disabled as well.
                app.Do("tap cmdClose", "tap cmdLoginSubmit");
                Exam(app, 2);
                Assert.Contains("Button cmdShow \"Show Answer\" disabled", app.Do("tap Next", "tap Next", "tap Next", "tap butExhibit"));
            }
        }

        /// <summary>
        /// Reset and Show Answer as two consecutive disabled lines of a DT2 screen, at the
        /// six-space indent the screen text prints them with.
        /// </summary>
        const string Off2 = "Button cmdReset \"Reset\" disabled\n      Button cmdShowAns \"Show Answer\" disabled";

        [Fact]
        public void ReviewShowsPicksGreenOrRedAndTheRightAnswersWithResetAndShowOff()
        {
            using (var app = Learn(3, 7))
            {
                // The picks are partly wrong on purpose: DT2 slot 14 stays empty, QId 5 gets a
                // wrong option in slot 2 and none in slot 3, QId 7 repeats UDP, and QId 9 fills
                // two of its four slots.
                app.Do("tap butExhibit");
                Drop(app, "Hub>11 Switch>12 TCP>13");
                app.Do("tap cmdClose2", "tap Next", "tap Next", "tap butExhibit");
                Drop(app, "103>1 104>2");
                app.Do("tap btnClose", "tap Next", "tap Next", "tap butExhibit");
                Drop(app, "UDP>11 UDP>12 TCP>13 UDP>14");
                app.Do("tap cmdClose2", "tap Next", "tap Next", "tap butExhibit");
                Drop(app, "DHCPDISCOVER>11 DHCPREQUEST>12");
                app.Do("tap cmdClose", "tap EndExam");

                // In review a right pick is LightGreen, a wrong pick Red, and an empty slot shows
                // its label in Red, with Reset and Show Answer disabled.
                string dt2 = app.Do("tap cmdReviewQues", "tap cmdExhibit");
                Assert.Contains("TextView 12 \"Switch\" bg=LightGreen", dt2);
                Assert.Contains("TextView 13 \"TCP\" bg=Red", dt2);
                Assert.Contains("TextView 14 \"Layer 4 - Transport\" bg=Red", dt2);
                Assert.Contains("TextView 13 \"Layer 3 - Network\" bg=LightGray", dt2);
                Assert.Contains(Off2, dt2);

                // DT1 marks picks Green or Red, and after the corrAns text it shows the right
                // answers, here slot 3 in Green.
                string dt1 = app.Do("tap cmdClose2", "tap cmdNext", "tap cmdNext", "tap cmdExhibit");
                Assert.Matches("TextView 1 \"192.168.10.32\" bg=Green\\s+TextView 2 \"192.168.10.64\" bg=Red\\s+TextView 3 \"Placeholder\" bg=Red", dt1);
                Assert.Matches("TextView corrAns \"Correct answer:\"\n(.*\n)+.*TextView 3 \"192.168.10.63\" bg=Green", dt1);
                Assert.Contains("Button btnReset \"Reset\" disabled", dt1);
                Assert.Contains("Button btnAnswer \"Show Answer\" disabled", dt1);

                string dt2b = app.Do("tap btnClose", "tap cmdNext", "tap cmdNext", "tap cmdExhibit");
                // Of the repeated UDP picks, the one in slot 11 is wrong and the one in slot 14
                // right.
                Assert.Contains("TextView 11 \"UDP\" bg=Red", dt2b);
                Assert.Contains("TextView 14 \"UDP\" bg=LightGreen", dt2b);
                Assert.Contains(Off2, dt2b);

                string dt3 = app.Do("back", "tap cmdNext", "tap cmdNext", "tap cmdExhibit");
                // Splitting on TMain2 separates the picks, before it, all Green or Red, from the
                // right answers after it, shown in LightGray with no Red.
                string[] tables = dt3.Split("TableLayout TMain2");
                Assert.Contains("TextView 11 \"DHCPDISCOVER\" bg=Green", tables[0]);
                Assert.Contains("TextView 12 \"DHCPREQUEST\" bg=Red", tables[0]);
                Assert.Contains("TextView 13 \"\" bg=Red", tables[0]);
                Assert.DoesNotContain("bg=LightGray", tables[0]);
                Assert.Contains("TextView 12 \"DHCPOFFER\" bg=LightGray", tables[1]);
                Assert.DoesNotContain("bg=Red", tables[1]);
                Assert.Contains("Button cmdReset \"Reset\" disabled", dt3);
                Assert.Contains("Button cmdShow \"Show Answer\" disabled", dt3);
                // Closing DT3 returns to the review, where QId 9 is Wrongly Answered.
                Assert.Contains("TextView txtStatus \"Wrongly Answered\"", app.Do("tap cmdClose"));
            }
        }

        [Fact]
        public void ExamRunningOutOnTheDt3ScreenEndsOnGrade()
        {
            using (var app = new AppSession())
            {
                app.Do("tap cmdLoginSubmit");
                Exam(app, 2);
                app.Do("tap Next", "tap Next", "tap Next", "tap butExhibit");
                Drop(app, "DHCPDISCOVER>11");
                // The wait outlasts the exam's time, so the app ends the exam from the drag screen
                // and shows the grade with a message.
                string grade = app.Do("wait 1800");
                Assert.Contains("== Grade ==", grade);
                Assert.Contains("message \"Exam time was over so exam ended.\"", grade);
                // Once OK dismisses the message, the review opens as it does after a normal end.
                Assert.Contains("== Review Questions ==", app.Do("press OK", "tap cmdReviewQues"));
            }
        }

        // Scoring rules: every slot must hold its right item; an uneven DT2 item may serve several slots.
        [Theory]
        [InlineData(7, "TCP>11 UDP>12 TCP>13 UDP>14", "0")]
        [InlineData(7, "TCP>11 UDP>12 TCP>13", "1")]
        [InlineData(9, "DHCPDISCOVER>11 DHCPOFFER>12 DHCPREQUEST>13", "1")]
        [InlineData(9, "DHCPACK>11 DHCPDISCOVER>11 DHCPOFFER>12 DHCPREQUEST>13 DHCPACK>14", "0")]
        [InlineData(5, "105>1 103>2 102>3", "1")]
        public void ScoringNeedsEverySlotRight(int qid, string picks, string incorrect)
        {
            // In the cases: on QId 7, UDP on both of its slots is right, while leaving slot 14
            // empty is wrong. On QId 9, an empty slot is wrong, and a later drop on slot 11
            // replaces DHCPACK there, so the full set is right. On QId 5, two swapped options are
            // wrong.
            using (var app = Learn(qid, 1))
            {
                app.Do("tap butExhibit");
                Drop(app, picks);
                app.Do("back");
                Assert.Equal(incorrect, Incorrect(app, qid));
            }
        }
    }
}

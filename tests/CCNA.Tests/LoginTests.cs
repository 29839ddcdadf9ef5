/*
 * Drives the login screen, its menu, the exit rate prompt, Feedback and the FAQ screen through
 * AppSession commands, and checks both the rendered screen text and the app's database. Each test
 * opens an AppSession in a using block, so its folder and database last only for that test.
 * Creating a second Device.Interpreter on app.Dir acts as a later launch over the same stored
 * data, which lets the tests check what survives a restart. Do and Execute return screen text to
 * match against, while Scalar and Exec run SQL on the database file directly.
 */
using System;
using System.IO;
using Xunit;

namespace CCNA.Tests
{
    // Login, its menu, exit and the rate prompt, Feedback, the FAQ screen.
    public class LoginTests
    {
        [Fact]
        public void FirstStartCopiesDatabaseShowsGuestAndSubmitStoresCandidate()
        {
            using (var app = new AppSession())
            {
                // The database file already exists before any command is sent, so it is copied in
                // when the session starts.
                Assert.True(File.Exists(app.DbPath));
                Assert.Contains("EditText label1 \"Guest\"", app.Screen);
                Assert.Contains("== Mode ==", app.Do("type label1 Alice", "tap cmdLoginSubmit"));
                // The table starts with one row (the count check in the next test shows this), so
                // the first submitted name becomes User_id 2.
                Assert.Equal("Alice", app.Scalar("SELECT User_Name FROM Singuser_login WHERE User_id=2"));

                // the stored candidate shows next time, and logging in again adds no second row
                var again = new Device.Interpreter(app.Dir);
                Assert.Contains("EditText label1 \"Alice\"", again.Execute("screen"));
                Assert.Contains("== Mode ==", again.Execute("tap cmdLoginSubmit"));
                // A count of 1 shows that a repeat submit reuses the stored row instead of
                // inserting a second one.
                Assert.Equal("1", app.Scalar("SELECT COUNT(*) FROM Singuser_login WHERE User_Name='Alice'"));
            }
        }

        [Fact]
        public void SubmitRefusesEmptyNameAndOneOverTwentyCharacters()
        {
            using (var app = new AppSession())
            {
                Assert.Contains("toast: \"Please enter a user name\"", app.Do("type label1", "tap cmdLoginSubmit"));
                // The name is 21 letters, one over the limit. The accepted name below is exactly
                // 20 letters, so 20 is still allowed.
                Assert.Contains("toast: \"user name length cannot be more than 20\"", app.Do("type label1 ABCDEFGHIJKLMNOPQRSTU", "tap cmdLoginSubmit"));
                // Neither refused submit writes anything, so only the starting row remains.
                Assert.Equal("1", app.Scalar("SELECT COUNT(*) FROM Singuser_login"));
                Assert.Contains("== Mode ==", app.Do("type label1 ABCDEFGHIJKLMNOPQRST", "tap cmdLoginSubmit"));
            }
        }

        [Fact]
        public void MenuOpensFaqPageAboutDisclaimerFeedbackAndHelp()
        {
            using (var app = new AppSession())
            {
                // FAQ leaves the app through an "Open with" chooser, while Help opens the in-app
                // screen instead.
                Assert.Contains("outside: chooser \"Open with\": VIEW https://www.faqsite.example/android/faq.htm", app.Do("menu faq"));
                string about = app.Do("menu about");
                Assert.Contains("-- dialog: About Exam Simulator --", about);
                Assert.Contains("Version 3.0.1", about);
                // Each screen closes in its own way: back closes the dialogs, cmd_cancel closes
                // Feedback and cmdclose closes the FAQ screen. After that, the imageView on the
                // login screen opens a market page outside the app.
                Assert.Contains("not affiliated with", app.Do("back", "menu disclaimer"));
                Assert.Contains("== Feedback ==", app.Do("back", "menu feedback"));
                Assert.Contains("== Frequently Asked Questions ==", app.Do("tap cmd_cancel", "menu help"));
                Assert.Contains("outside: VIEW market://details?id=YOUR_FULL_VERSION_APP_ID", app.Do("tap cmdclose", "tap imageView"));
            }
        }

        [Fact]
        public void ExitShowsRatePromptAndLaterStoresWhenToAskAgain()
        {
            using (var app = new AppSession())
            {
                // Exit does not end the app at once; it first shows the rate prompt.
                Assert.Contains("Button later \"Later\"", app.Do("tap cmdLoginExit"));
                app.Do("tap later");
                Assert.True(app.Device.Ended);
                // RemindAgain is stored as a short time with no date. "Now" is parsed the same
                // way, so both sides carry today's date and the difference stays under a day.
                TimeSpan ahead = DateTime.Parse(app.Scalar("SELECT RemindAgain FROM Reviews WHERE SrNo=1")) - DateTime.Parse(DateTime.Now.ToShortTimeString());
                // Adding 24 and taking the remainder handles wrap past midnight. For example, at
                // 23:30 the stored value is 01:30, the difference is -22 h, and (−22+24)%24 = 2.
                // The tolerance of 0.05 h is 3 minutes.
                Assert.InRange(Math.Abs(((ahead.TotalHours + 24) % 24) - 2), 0, 0.05);

                // before the remind time the app just ends; once it is reached the prompt comes back
                app.Exec("UPDATE Reviews SET RemindAgain='" + DateTime.Today.AddHours(23).AddMinutes(59).ToShortTimeString() + "'");
                var early = new Device.Interpreter(app.Dir);
                Assert.Contains("app ended", early.Execute("tap cmdLoginExit"));
                // Midnight today has already passed, so the prompt returns. Back on the login
                // screen triggers it just as cmdLoginExit does.
                app.Exec("UPDATE Reviews SET RemindAgain='" + DateTime.Today.ToShortTimeString() + "'");
                var late = new Device.Interpreter(app.Dir);
                Assert.Contains("Button ratenow \"Rate now\"", late.Execute("back"));
            }
        }

        [Fact]
        public void RateNowOpensMarketPageAndNeverAskStopsThePrompt()
        {
            using (var app = new AppSession())
            {
                // Rate now leaves for the market page and ends the app.
                Assert.Contains("outside: VIEW market://details?id=com.example.ccnaexamsim", app.Do("back", "tap ratenow"));
                Assert.True(app.Device.Ended);

                var second = new Device.Interpreter(app.Dir);
                // Rate now did not switch the prompt off: the next exit still shows it, which is
                // how neverask can be tapped here.
                second.Execute("tap cmdLoginExit");
                Assert.Contains("app ended", second.Execute("tap neverask"));
                // The choice is stored as NeverAsk = 1 in the Reviews row with SrNo 1.
                Assert.Equal("1", app.Scalar("SELECT NeverAsk FROM Reviews WHERE SrNo=1"));

                var third = new Device.Interpreter(app.Dir);
                Assert.Contains("app ended", third.Execute("tap cmdLoginExit"));
                Assert.DoesNotContain("Rate now", third.Execute("screen"));
            }
        }

        [Fact]
        public void FeedbackSendGivesEmailIntentAndCancelCloses()
        {
            using (var app = new AppSession())
            {
                app.Do("menu feedback", "type txt_subject Hello", "type txt_message Great app");
                // The typed subject and message go into a message/rfc822 send intent, which is
                // offered through a "Send Using" chooser.
                Assert.Contains("outside: chooser \"Send Using\": SEND type=message/rfc822 EMAIL=[cs@feedback.example] SUBJECT=\"Hello\" TEXT=\"Great app\"", app.Do("tap cmd_send"));
                // Cancel returns to the login screen, which is recognised by its label1 field.
                Assert.Contains("EditText label1", app.Do("tap cmd_cancel"));
            }
        }

        [Fact]
        public void FaqScreenShowsQuestionsAndAnswersAndCloses()
        {
            using (var app = new AppSession())
            {
                string faq = app.Do("menu help");
                // Items in the screen dump are prefixed with their index, starting at [0].
                Assert.Contains("[0] LinearLayout", faq);
                Assert.Contains("TextView txtLarge \"Taking Exam\"", faq);
                Assert.Contains("TextView txtLarge \"Saving Results\"", faq);
                // The C# string "\\n" matches a literal backslash-n. This means the dump escapes
                // the newline between a question and its answer.
                Assert.Contains("How can i view saved results?\\nOnce the results are saved", faq);
                Assert.Contains("EditText label1", app.Do("tap cmdclose"));
            }
        }
    }
}

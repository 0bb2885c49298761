/*
 * Checks the alarm school. Lessons must move with next, previous and last. The test must be scored
 * from the stored correct answers, with the result recorded as an account action and a pass also
 * adding a note. The number of questions asked must not exceed the questions stored.
 */
using System.Text.RegularExpressions;
using Xunit;

[Collection("site")]
public class SchoolTests(Site site)
{
    [Fact]
    public void SchoolMovesBetweenLessons()
    {
        var browser = new Browser(site);
        browser.SignIn("1001", "alarm1");
        Assert.Contains("Why false alarms matter", browser.Get("/users/userSchool.aspx"));
        Assert.Contains("Know your system", browser.Post("btnNext"));
        Assert.Contains("Why false alarms matter", browser.Post("btnPrevious"));
        Assert.Contains("When a mistake happens", browser.Post("btnLast"));
    }

    [Theory]
    [InlineData(true, "Alarm School (Passed)", "Congratulations!")]
    [InlineData(false, "Alarm School (Failed)", "The Correct Response for question")]
    public void TestIsScoredAndRecorded(bool rightAnswers, string action, string shown)
    {
        var browser = new Browser(site);
        var answers = TakeTest(browser, "1001", "alarm1", rightAnswers);
        // Three questions, the setting that the finally block below restores.
        Assert.Equal(3, answers.Count);
        // Notes are counted before the test so the change can be checked afterwards.
        string notes = Site.Sql("Alarms.mdb", "SELECT COUNT(*) FROM ALARM_NOTES");
        browser.Post("btnOK1", answers);
        Assert.Contains(shown, browser.Html);
        // A failed test shows the correct answer for each of the three questions, and a passed one
        // shows none.
        Assert.Equal(rightAnswers ? 0 : 3, Correct().Count(browser.Html.Contains));
        Assert.Equal(rightAnswers ? "Alarm School score: 100.0" : "Alarm School score: 00.0",
            Site.Sql("Alarms.mdb", $"SELECT Remarks FROM ALARM_ACTIONS WHERE AlarmNo = '1001' AND LetterType = '{action}'"));
        // Only a pass adds a note.
        Assert.Equal(int.Parse(notes) + (rightAnswers ? 1 : 0), int.Parse(Site.Sql("Alarms.mdb", "SELECT COUNT(*) FROM ALARM_NOTES")));
    }

    [Fact]
    public void TestAsksNoMoreQuestionsThanStoredAndScoresThose()
    {
        Site.Sql("FAQuiz.mdb", "UPDATE MainSettings SET NumberOfQuestions = 6");
        try
        {
            var browser = new Browser(site);
            var answers = TakeTest(browser, "1002", "secret2", true);
            // Six questions were asked for, but five come back, which the test takes as the whole
            // stored set.
            Assert.Equal(5, answers.Count);
            Assert.Contains("Congratulations!", browser.Post("btnOK1", answers));
            Assert.Contains("score of 100.0", browser.Html);
        }
        finally
        {
            // The setting and account 1002's actions are restored because the database is shared
            // by every test in the collection.
            Site.Sql("FAQuiz.mdb", "UPDATE MainSettings SET NumberOfQuestions = 3");
            Site.Sql("Alarms.mdb", "DELETE FROM ALARM_ACTIONS WHERE AlarmNo = '1002'");
        }
    }

    /// <summary>
    /// The text of each question's correct answer, chosen by CorrectResponse (1, 2, otherwise 3);
    /// sqlite3 prints one row per line.
    /// </summary>
    private static string[] Correct() =>
        Site.Sql("FAQuiz.mdb", "SELECT CASE CorrectResponse WHEN 1 THEN Answer1 WHEN 2 THEN Answer2 ELSE Answer3 END FROM FalseAlarmQuestions").Split('\n');

    // Signs in, opens the test from the school and picks one right (or one wrong) answer for each question shown.
    private static Dictionary<string, string> TakeTest(Browser browser, string account, string password, bool rightAnswers)
    {
        browser.SignIn(account, password);
        browser.Get("/users/userSchool.aspx");
        browser.Post("btnTakeSchool");
        Assert.EndsWith("/users/UserTest.aspx", browser.Url);
        var correct = Correct();
        // Radio inputs named RadioList_ and one digit are matched; each kept value is (or is not)
        // a correct answer, and DistinctBy keeps the first per question.
        return Regex.Matches(browser.Html, "name=\"(RadioList_\\d)\" value=\"([^\"]*)\"")
            .Where(m => correct.Contains(m.Groups[2].Value) == rightAnswers).DistinctBy(m => m.Groups[1].Value)
            .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
    }
}

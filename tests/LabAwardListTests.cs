/*
 * Checks the lab award list page: the lab subjects offered for a semester, and the two report
 * types, a numbered award list and a five-per-row attendance sheet. Report builds the shared
 * arguments, so the tests vary only reportType.
 */
using Xunit;

public class LabAwardListTests
{
    const string Page = "/Examinations/labawardlist.aspx";
    const string Type = "labawardlist";

    static object Report(int reportType) => new
    {
        semesterName = "Semester 3", courseId = 1, branchId = 1, semesterId = 3, course = "B.Tech", branch = "Computer Science",
        labName = "Data Structures & Algorithms Lab", subjectId = 106, examDate = "01/12/2016", reportType, branchCode = "CS", section = 0
    };

    [Fact]
    public void AwardListHasARowPerRegisteredHallTicketInOrder()
    {
        string labs = Site.Value(Page, Type, "GetLabSubjects", new { courseId = 1, branchId = 1, semesterId = 3 });
        Assert.Contains("<option value='-1'>Select Subject</option><option value='106'>Data Structures Lab</option><option value='107'>Digital Logic Lab</option></select>", labs);
        // The page fills in the exam date. The expected value is UTC plus 330 minutes in
        // day/month/year form, so the check holds only if the page uses that same clock.
        Assert.Contains("value='" + DateTime.UtcNow.AddMinutes(330).ToString("dd/MM/yyyy") + "'", labs);

        string html = Site.Value(Page, Type, "ShowReport", Report(1));
        Assert.Contains("Name of Examination : <u>Semester 3, B.Tech Regular Nov - 2016</u>", html);
        // The lab name contains an ampersand, which must come back HTML-encoded.
        Assert.Contains("Name of Laboratory : <u>Data Structures &amp; Algorithms Lab</u>", html);
        Assert.Contains("<tr><td>1</td><td>14A01</td>", html);
        Assert.Contains("<tr><td>2</td><td>15A01</td>", html);
        // Rows are numbered in roll order from 1 to 8, and the roll number checked next must be
        // absent.
        Assert.Contains("<tr><td>8</td><td>15A07</td>", html);
        Assert.DoesNotContain("15B01", html);
    }

    [Fact]
    public void AttendanceSheetListsFiveToARowAndTheCount()
    {
        string html = Site.Value(Page, Type, "ShowReport", Report(2));
        Assert.Contains("Branch Code : CS", html);
        Assert.Contains("<tr><td style='width:15%'>14A01</td><td style='width:5%'>&nbsp;</td><td style='width:15%'>15A01</td>", html);
        // The row closes after every fifth roll number, so the fifth and sixth sit on either side
        // of a row break; the count line still reports all 8.
        Assert.Contains("15A04</td><td style='width:5%'>&nbsp;</td></tr><tr><td style='width:15%'>15A05</td>", html);
        Assert.Contains("No. registered :&nbsp;8", html);
    }

    [Fact]
    public void SemesterWithoutLabsGivesNothing()
    {
        // When there are no labs for branch 2, the result is an empty string rather than an empty
        // select.
        Assert.Equal("", Site.Value(Page, Type, "GetLabSubjects", new { courseId = 1, branchId = 2, semesterId = 3 }));
    }
}

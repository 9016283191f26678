/*
 * Checks the page that sets maximum and pass marks for internal exams, per subject. The grid has
 * two inputs per exam for each subject of a course, branch and semester, and SaveMaxMarks stores
 * them. The save test reads the stored rows with SQL and then renders the grid again. The messages
 * for a semester without subjects and for having no internal exam types are also checked.
 */
using Xunit;

public class InternalMaxMarksTests
{
    const string Page = "/Examinations/setinternalmaxmarks.aspx";
    const string Type = "Examinations_setinternalmaxmarks";
    static readonly object Cse3 = new { courseid = 1, branchid = 1, semesterid = 3 };

    /// <summary>
    /// Builds the expected input cell; an empty value means no mark is stored for that subject and
    /// exam.
    /// </summary>
    static string Cell(string value) => "<td align='center'><input type='text' style='width:30px;text-align:center' value='" + value + "'/></td>";

    [Fact]
    public void GridShowsTheStoredMarksPerSubjectAndExam()
    {
        string html = Site.Value(Page, Type, "ShowSubjectsAndExams", Cse3);
        Assert.Contains("<td align='center' colspan='2' name='1'>Mid Term I</td><td align='center' colspan='2' name='2'>Mid Term II</td>", html);
        Assert.Contains("<td align='left'>Data Structures</td>" + Cell("20") + Cell("8") + Cell("20") + Cell("8"), html);
        Assert.Contains("<td align='left'>Digital Logic</td>" + Cell("25") + Cell("10") + Cell("") + Cell(""), html);
        // A subject with the same name labelled (R09) must not appear in this grid.
        Assert.DoesNotContain("Data Structures (R09)", html);
        Assert.Contains("No subjects, Please enter", Site.Value(Page, Type, "ShowSubjectsAndExams", new { courseid = 1, branchid = 1, semesterid = 2 }));
    }

    [Fact]
    public void SavedMarksAreStoredAndShownAgain()
    {
        // arrmarks holds one string per subject. Exams are separated by '|' in the order of
        // arrexamid, and each exam is written as max,pass. The empty pair ',' for subject 103,
        // exam 2 is stored as 0 and 0, as the next check shows.
        Assert.Equal("", Site.Value(Page, Type, "SaveMaxMarks", new { branchid = 1, semesterid = 3, arrsubjectid = new[] { 102, 103 }, arrexamid = new[] { 1, 2 }, arrmarks = new[] { "30,12|30,12", "15,6|," } }));
        Assert.Equal("102:1:30:12 102:2:30:12 103:1:15:6 103:2:0:0", Site.Scalar("select string_agg(concat_ws(':', subjectid, examid, maxmarks, passmarks), ' ' order by subjectid, examid) from tblinternalmaxmarks where subjectid in (102, 103)"));
        string html = Site.Value(Page, Type, "ShowSubjectsAndExams", Cse3);
        Assert.Contains("<td align='left'>Digital Logic</td>" + Cell("30") + Cell("12") + Cell("30") + Cell("12"), html);
        Assert.Contains("<td align='left'>Discrete Mathematics</td>" + Cell("15") + Cell("6") + Cell("0") + Cell("0"), html);
    }

    [Fact]
    public void NoInternalExamsSaysSo()
    {
        // Swaps the exam-type table for an empty copy with the same columns and restores it
        // afterwards, so the grid has no exams to show.
        Site.WithChange("alter table tblexamnames rename to tblexamnames_kept; create table tblexamnames (like tblexamnames_kept)", "drop table tblexamnames; alter table tblexamnames_kept rename to tblexamnames",
            () => Assert.Contains("No internal exams, Please set Internals=>Exam Types", Site.Value(Page, Type, "ShowSubjectsAndExams", Cse3)));
    }
}

/*
 * Checks the exam time-table page: how its course dropdown is wired, the option lists filled by
 * the regulation, semester and exam lookups, and the grid built by GetExamScheduleReport. A date
 * with one session gets one cell holding both the date and the time. A date with two sessions gets
 * a header spanning two sub-columns, and each branch row gets a nested table for that date. A
 * branch with no subject in a session shows a dash.
 */
using Xunit;

public class ExamTimeTableTests
{
    const string Page = "/Examinations/examstimetablereport.aspx";
    const string Type = "ExamsTimeTableReport";

    static string Call(string method, object args) => Site.Value(Page, Type, method, args);

    [Fact]
    public void TimeTableHasAColumnPerDateASubColumnPerSessionAndARowPerBranch()
    {
        string page = Site.Page(Page);
        // Changing the course refills three dependent lists, so all three handlers must stay on
        // this one onchange.
        Assert.Contains("onchange=\"_fillSemesters();_fillExams();_fillRegulations()\"", page);
        Assert.Contains("<option value=\"0\">-Select-</option>", page);
        Assert.Contains("<option value='13'>13</option>", Call("ShowRegulations", new { courseId = 1 }));
        // The title attribute carries a second value next to the semester id held in value.
        Assert.Contains("<option value=3 title='2015'>Semester 3</option>", Call("FillBatches", new { courseId = 1 }));
        Assert.Contains("<option value='2'>Mid Term Examination I</option>", Call("FillExams", new { courseId = 1, semesterId = 3 }));

        string html = Call("GetExamScheduleReport", new { semesterId = 3, examId = 2, scheme = "13", semesterName = "Third" });
        Assert.Contains("Third, 13 EXAMINATIONS Sep, 2016<br/><u>TIME TABLE</u>", html);
        Assert.Contains("<td class='cellBorder'>05/09/2016<br/>10:00 AM - 12:00 PM</td>", html);
        // The two-session date spans two columns and is followed by a row of half-width session
        // cells.
        Assert.Contains("<td class='cellBorder' colspan='2'>06/09/2016</td></tr><tr><td class='cellBorder' style='width:50%'>10:00 AM - 12:00 PM</td><td class='cellBorder' style='width:50%'>02:00 PM - 04:00 PM</td>", html);
        Assert.Contains("<b>Computer Science</b></td><td class='cellBorder'>Data Structures</td><td><table  border='0' width='100%'><tr><td class='cellBorder' style='width:50%'>Digital Logic</td><td class='cellBorder' style='width:50%'>Discrete Mathematics</td></tr></table></td><td class='cellBorder'>Computer Organization</td>", html);
        Assert.Contains("<b>Electronics</b></td><td class='cellBorder'>Signals and Systems</td><td><table  border='0' width='100%'><tr><td class='cellBorder' style='width:50%'>-</td><td class='cellBorder' style='width:50%'>Electronic Circuits</td>", html);
    }

    [Fact]
    public void ExamWithoutScheduleSaysSo()
    {
        // Exam 3 has no schedule for semester 3, so the whole result is just the message span,
        // with no table.
        Assert.Equal("<span class='style24'>Exam schedule not entered</span>", Call("GetExamScheduleReport", new { semesterId = 3, examId = 3, scheme = "13", semesterName = "Third" }));
    }
}

/*
 * Checks the backlogs page's Ajax methods against seeded students, courses and subjects by
 * matching fragments of the HTML they return. Call passes the page path, the page's class name, a
 * method name and an anonymous argument object to Site.Value. The tests cover one student's
 * backlogs, the class-wise and all-courses reports, and the subject-wise list.
 */
using Xunit;

public class BacklogsTests
{
    const string Page = "/Examinations/backlogs.aspx";
    /// <summary>
    /// The class name the Ajax handler looks up; it differs from the page file name.
    /// </summary>
    const string Type = "Examinations_backlogs";

    /// <summary>
    /// The property names of args must match the method's parameter names, which the handler binds
    /// by name.
    /// </summary>
    static string Call(string method, object args) => Site.Value(Page, Type, method, args);

    [Fact]
    public void StudentBacklogsListEachSemesterAndTheSupplyDetails()
    {
        // Site.Page renders the page itself; course 1 is B.Tech.
        Assert.Contains("<option value=\"1\">B.Tech</option>", Site.Page(Page));
        string html = Call("ShowStudentBacklogs", new { RollNo = "15A01" });
        Assert.Contains(":&nbsp;Anil Kumar", html);
        // 15A01 has one backlog in semester 1 and two in semester 2; each semester lists its
        // subject names joined by commas, followed by a count.
        Assert.Contains(">Semester 1</td><td align='left' class='cellBorder'>Mathematics I</td><td align='center' class='cellBorder'>1</td>", html);
        Assert.Contains(">Semester 2</td><td align='left' class='cellBorder'>Mathematics II, Programming in C</td><td align='center' class='cellBorder'>2</td>", html);
        Assert.Contains("SUPPLEMENTARY DETAILS", html);
        Assert.Contains("CS101 - Mathematics I</td><td class='cellBorder'>Regular</td><td class='cellBorder'>11/2015</td><td class='cellBorder'>20</td><td class='cellBorder'>Pending", html);
        Assert.Contains("CS102 - Physics</td><td class='cellBorder'>Regular</td><td class='cellBorder'>11/2015</td><td class='cellBorder'>24</td><td class='cellBorder'>Cleared", html);
        // A student without backlogs gets exactly this message and nothing else.
        Assert.Equal("<span class='style24'>Student have no backlogs</span>", Call("ShowStudentBacklogs", new { RollNo = "15A03" }));
    }

    /// <summary>
    /// Builds the argument set for ShowStudentsBacklogs. Semester 0 means every semester, matching
    /// the -All- option of value 0 from FillSemesters. Ids and names of semesters, branches and
    /// courses go in parallel arrays, and the names keep the spelling the method expects, such as
    /// arrSemeterName.
    /// </summary>
    static object ClassWise(int courseId, int semester) => new
    {
        CourseId = courseId, Course = "B.Tech", MarksSemester = semester,
        arrSemId = new[] { 1, 2, 3, 4, 5 }, arrSemeterName = new[] { "Semester 1", "Semester 2", "Semester 3", "Semester 4", "Semester 5" },
        arrbranchid = new[] { 1, 2 }, arrbranchname = new[] { "Computer Science", "Electronics" },
        arrcourseid = new[] { 1, 2, 3 }, arrcoursename = new[] { "B.Tech", "MBA", "M.Tech" }, arrbatch = new[] { 2016, 2015, 2014 }
    };

    [Fact]
    public void ClassWiseReportCountsEachStudentsBacklogs()
    {
        Assert.Contains("<option value='0'>-All-</option><option value='1' title='2016'>Semester 1</option>", Call("FillSemesters", new { CourseId = 1 }));
        string html = Call("ShowStudentsBacklogs", ClassWise(1, 0));
        Assert.Contains("BACKLOGS REPORT(B.Tech)", html);
        Assert.Contains("<b>Computer Science(2015)</b>", html);
        Assert.Contains("15A01</td><td align='left' valign='top' class='cellBorder'>Anil Kumar</td><td class='cellBorder lightred_1'>Mathematics I</td><td align='center' class='cellBorder lightred_1'>1</td><td class='cellBorder lightred_1'>Mathematics II, Programming in C</td><td align='center' class='cellBorder lightred_1'>2</td>", html);
        // The total of 3 is 15A01's one plus two backlogs.
        Assert.Contains("<td align='center' class='cellBorder'>3</td></tr>", html);
        Assert.Contains("<b>Electronics(2015): No data found</b>", html);
        Assert.DoesNotContain("15A02", html);

        string semester2 = Call("ShowStudentsBacklogs", ClassWise(1, 2));
        Assert.Contains("Mathematics II, Programming in C", semester2);
        Assert.DoesNotContain("14A01", semester2);
    }

    [Fact]
    public void AllCoursesReportFollowsEachCoursesBatches()
    {
        // Course 0 covers all courses. There is no single-course heading, and each course's
        // batches are listed, with a No data found line for every batch without backlogs.
        string html = Call("ShowStudentsBacklogs", ClassWise(0, 0));
        Assert.DoesNotContain("BACKLOGS REPORT(", html);
        Assert.Contains("<b>Computer Science(2014)</b>", html);
        foreach (int batch in new[] { 2016, 2017, 2018, 2019 })
            Assert.Contains("<b>Computer Science(" + batch + "): No data found</b>", html);
        // A heading with an empty branch name is still expected for batch 2018.
        Assert.Contains("<b>(2018): No data found</b>", html);
        // Batch labels must be years, never 0 or 1.
        Assert.DoesNotContain("(1): No data found", html);
        Assert.DoesNotContain("(0): No data found", html);
        Assert.Contains("M.Tech", html);
    }

    [Fact]
    public void SubjectWiseListsTheStudentsFailingTheSubject()
    {
        // ShowRegulations returns two parts joined by '~': first the regulation dropdown, then the
        // branch and semester markup.
        string[] parts = Call("ShowRegulations", new { courseId = 1 }).Split('~');
        Assert.Equal(2, parts.Length);
        Assert.Contains("<option value='13'>13</option>", parts[0]);
        Assert.Contains("id='ddlBranch_Sub'", parts[1]);
        Assert.Contains("<option value='1'>Semester 1</option>", parts[1]);
        // The regulation is passed as a string.
        string subjects = Call("FillSubjects", new { courseId = 1, branchId = 1, semesterId = 1, regulation = "13" });
        Assert.Contains("onchange=\"getStudens()\"", subjects);
        Assert.Contains("<option value='111'>Mathematics I</option><option value='112'>Physics</option>", subjects);

        // Each failing student is listed with a semester beside the name, e.g. 14A01 at Semester 5
        // and 15A01 at Semester 3.
        string html = Call("ShowStudentsByBacklogSubjectwise", new { SubjectId = 111, Course = "B.Tech", Branch = "Computer Science", Semester = "Semester 1", Subject = "Mathematics I" });
        Assert.Contains("14A01</td><td align='left' class='cellBorder' valign='top'>Indira Priya</td><td align='left' class='cellBorder'>Semester 5", html);
        Assert.Contains("15A01</td><td align='left' class='cellBorder' valign='top'>Anil Kumar</td><td align='left' class='cellBorder'>Semester 3", html);
        // A subject nobody fails gives the no-data message.
        Assert.Contains("Sorry! No data found.", Call("ShowStudentsByBacklogSubjectwise", new { SubjectId = 112, Course = "B.Tech", Branch = "Computer Science", Semester = "Semester 1", Subject = "Physics" }));
    }
}

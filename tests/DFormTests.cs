/*
 * Checks the D-form page: the rendered course control, the subject list per regulation, and the
 * filled D-form with its four set columns, absentees and counts. It also checks the blank form of
 * student ids and the message for a subject without a seating plan.
 */
using Xunit;

public class DFormTests
{
    const string Page = "/Examinations/DForm.aspx";
    const string Type = "Examinations_DForm";
    /// <summary>
    /// SubjectCode joins the subject code and the regulation with '~', in the same form GetSubjects
    /// puts in each option's title.
    /// </summary>
    static readonly object Ds = new { SubjectId = 101, Course = "B.Tech", Branch = "Computer Science", Semester = "Semester 3", Subject = "Data Structures", SubjectCode = "CS301~13" };

    [Fact]
    public void PageRendersTheCourseControl()
    {
        string html = Site.Page(Page);
        Assert.Contains("<option value='1'>B.Tech</option>", html);
        // Changing the course also refills the regulations.
        Assert.Contains("onchange=\"ucCourseChange();_fillRegulations()\"", html);
    }

    [Fact]
    public void SubjectsOfARegulationCarryCodeAndRegulation()
    {
        string html = Site.Value(Page, Type, "GetSubjects", new { CourseId = 1, BranchId = 1, SemesterId = 3, regulation = "13" });
        Assert.Contains("<option value='101' title='CS301~13'>Data Structures</option>", html);
        Assert.Contains("<option value='103' title='CS303~13'>Discrete Mathematics</option>", html);
        // Regulation 13 leaves out CS3A1, a regulation 09 subject, while regulation "0" brings it
        // in.
        Assert.DoesNotContain("CS3A1", html);
        Assert.Contains("CS3A1~09", Site.Value(Page, Type, "GetSubjects", new { CourseId = 1, BranchId = 1, SemesterId = 3, regulation = "0" }));
    }

    [Fact]
    public void FilledDFormHasASetColumnEachAndTheCounts()
    {
        string html = Site.Value(Page, Type, "GenerateDForm", Ds);
        foreach (string set in new[] { "1", "2", "3", "4" })
            Assert.Contains("<td  width='14%' align='center' >Set " + set + "</td>", html);
        // Absentees are the only entries with a red border: 15A02 and 15A06.
        Assert.Contains("<li style='border-width:1px;border-color:Red;border-style:Solid'>15A02</li>", html);
        Assert.Contains("<li style='border-width:1px;border-color:Red;border-style:Solid'>15A06</li>", html);
        Assert.Equal(2, Site.Count(html, "border-color:Red"));
        // registered 7, absent 2, M.P. blank, present per set 1/1/1/1 (15A04 is not marked), total present 5
        Assert.Contains("solid;'>7</td><td>2</td><td>&nbsp;</td><td>1</td><td>1</td><td>1</td><td>1</td><td>5</td>", html);
        Assert.Contains("21/11/2016", html);
        Assert.Contains(":&nbsp;R13", html);
    }

    [Fact]
    public void BlankDFormListsTheFourSetsAndTakesAOneStudentSubject()
    {
        string html = Site.Value(Page, Type, "GetStudentIds", Ds);
        foreach (string set in new[] { "1", "2", "3", "4" })
            Assert.Contains("<strong>" + set + "</strong>", html);
        // The blank form lists each registered student in a row of its own, and the count of 7
        // appears.
        Assert.Contains("<tr><td>15A07</td></tr>", html);
        Assert.Contains("border-style:solid;'>7</td>", html);

        string one = Site.Value(Page, Type, "GetStudentIds", new { SubjectId = 102, Course = "B.Tech", Branch = "Computer Science", Semester = "Semester 3", Subject = "Digital Logic", SubjectCode = "CS302~13" });
        Assert.Contains("<tr><td>15A03</td></tr>", one);
        // A subject with one student still gets the full-height cell.
        Assert.Contains("<td height='1200px'>", one);
    }

    [Fact]
    public void SubjectWithoutSeatingPlanSaysSo()
    {
        // Subject 103 has no seating plan, so GenerateDForm says so and GetStudentIds finds no
        // data.
        Assert.Contains("Seating plan has not generated !", Site.Value(Page, Type, "GenerateDForm", new { SubjectId = 103, Course = "B.Tech", Branch = "Computer Science", Semester = "Semester 3", Subject = "Discrete Mathematics", SubjectCode = "CS303~13" }));
        Assert.Contains("Sorry! No data found.", Site.Value(Page, Type, "GetStudentIds", new { SubjectId = 103, Course = "B.Tech", Branch = "Computer Science", Semester = "Semester 3", Subject = "Discrete Mathematics", SubjectCode = "CS303~13" }));
    }
}

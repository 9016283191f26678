/*
 * Drives the betterment page's Ajax methods and both load modes against seeded data, decoding the
 * JSON-encoded form with System.Text.Json.
 */
using System.Text.Json;
using Xunit;

public class BettermentTests
{
    const string Page = "/Examinations/betterment.aspx";
    const string Type = "betterment";

    static string Call(string method, object args) => Site.Value(Page, Type, method, args);

    [Fact]
    public void RegistrationIsStoredOnceAndRefusesUnknownStudents()
    {
        // Subject 102 is CS302 of semester 3, the id and code pair that SaveBetterment takes.
        Assert.Contains("<option value='102'>CS302</option>", Call("FillSubjects", new { courseId = 1, branchId = 1, semesterId = 3 }));
        object registration = new { rollNo = "15A02", semesterId = 3, subjectCode = "CS302", subjectId = 102 };
        // Success is an empty string, and exactly one row is stored for student 2.
        Assert.Equal("", Call("SaveBetterment", registration));
        Assert.Equal(1L, Site.Scalar("select count(*) from tblbetterment where studentid = 2 and subjectid = 102"));
        // A second identical save is refused by a message, not by an exception.
        Assert.Equal("Already registered for betterment in CS302", Call("SaveBetterment", registration));
        Assert.Equal("Invalid roll number 99X99", Call("SaveBetterment", new { rollNo = "99X99", semesterId = 3, subjectCode = "CS302", subjectId = 102 }));
        Assert.Equal("Subject CS302 is not of this semester", Call("SaveBetterment", new { rollNo = "15A02", semesterId = 1, subjectCode = "CS302", subjectId = 102 }));
        // The refused calls stored nothing, so the table still holds one row.
        Assert.Equal(1L, Site.Scalar("select count(*) from tblbetterment"));
    }

    [Fact]
    public void ImprovementFormOfAFinalOtherSemesterOffersEveryChoice()
    {
        // Semester 1 has lookup subjects, so the value splits into the JSON form and the
        // divSubjects HTML.
        string[] parts = Call("GetBetterment", new { courseId = 1, branchId = 1, semesterId = 1 }).Split("divider");
        string form = JsonSerializer.Deserialize<string>(parts[0]);
        Assert.Contains("id='tblStudent0'", form);
        // Seven subjects give pages 0, 3 and 6, and no page 9.
        Assert.Contains("id='tblStudent3'", form);
        Assert.Contains("id='tblStudent6'", form);
        Assert.DoesNotContain("id='tblStudent9'", form);
        Assert.Contains("<input type='hidden' id='hdnRows' value='7'/>", form);
        // Subject 131 gets the CBCS2015 choices and subject 111 does not.
        Assert.Contains("id='radIP131'", form);
        Assert.DoesNotContain("id='radIP111'", form);
        Assert.Contains("List of subjects that can be considered for improvement", form);
        Assert.Contains("I: Improvement, F: Fail, N: New, IF: Improvement & Fail, IP: Improvement & Permitted", form);
        Assert.Contains("<div id='divSubjects' style='display:none", parts[1]);
        Assert.Contains("IP: Imp & Permitted", parts[1]);
    }

    [Fact]
    public void FormOfAnOtherSemesterOffersFailAndNewOnly()
    {
        // Semester 3 has no lookup subjects, so the whole value is JSON.
        string value = Call("GetBetterment", new { courseId = 1, branchId = 1, semesterId = 3 });
        Assert.DoesNotContain("divider", value);
        string form = JsonSerializer.Deserialize<string>(value);
        Assert.Contains("id='tblStudent3'", form);
        // The last page has Next disabled.
        Assert.Contains("<input id='btnnext' disabled type='button' value='Next' onclick='OnNextClick(this)' />", form);
        Assert.Contains("F: Fail, N: New", form);
        // "radI" also matches radIF and radIP, so its absence means no subject here has the
        // CBCS2015 choices.
        Assert.DoesNotContain("radI", form);
        // A class with no rows gets the plain error text.
        Assert.Contains("Error while getting betterment", Call("GetBetterment", new { courseId = 2, branchId = 3, semesterId = 1 }));
    }

    [Fact]
    public void PageOpenedByThePortalCarriesTheClassSemester()
    {
        // The query carries semId 1 and the URL-encoded context {"GlobalAcademicId":7}.
        string html = Site.Page(Page + "?semId=1&serialized_context=%7B%22GlobalAcademicId%22%3A7%7D");
        Assert.Contains("onload=\"BettermentLoad()\"", html);
        Assert.Contains("<input type=\"hidden\" id=\"hdnSemesterId\" value=\"1\" />", html);
        // The request has no HOD role, so the selector is hidden.
        Assert.DoesNotContain("id=\"ucCourse\"", html);
        // Without semId the page uses plain mode's onload.
        Assert.Contains("onload=\"BettermentOnLoad()\"", Site.Page(Page));
    }
}

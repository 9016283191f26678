/*
 * Checks the marks-import pages without running an import. It covers the year, exam and course
 * lists the pages render, and the upload handler, which saves a workbook under a generated name
 * that can be fetched back. It also checks that the previous-marks import answers differently
 * before and after a sign-in through signin.ashx. Finally, the internal marks report is checked
 * for a whole class, for one section, and for an exam with nothing stored.
 */
using System.Net.Http;
using Xunit;

// The imports themselves read workbooks through OLE DB, which Mono lacks (and a failed connection ends the site's
// process): no test calls them past the checks that come before it.
public class MarksImportTests
{
    [Fact]
    public void ImportPagesRenderWithTheirLists()
    {
        string external = Site.Page("/Examinations/extmarksentryall.aspx");
        int year = DateTime.UtcNow.AddMinutes(330).Year;
        // The -Year- placeholder comes before the current year, taken as UTC plus 330 minutes; the
        // next check expects later years to be listed before earlier ones.
        Assert.True(external.IndexOf("<option value=\"0\">-Year-</option>") < external.IndexOf("<option value=\"" + year + "\">"));
        Assert.True(external.IndexOf("<option value=\"2016\">") < external.IndexOf("<option value=\"2009\">"));
        string previous = Site.Page("/Examinations/previoussemimarks.aspx");
        Assert.Contains("<option value=\"2\">Mid Term II</option>", previous);
        // Exam id 255 is the one labelled Final, which the last test uses.
        Assert.Contains("<option value=\"255\">Final</option>", previous);
        Assert.Contains("<option value=\"1\">B.Tech</option>", Site.Page("/Examinations/midexams.aspx"));
    }

    [Fact]
    public void UploadedWorkbookIsStoredWhereTheImportsReadIt()
    {
        // The content is plain text under an .xlsx file name, so reading the file back should
        // return exactly that text.
        var form = new MultipartFormDataContent { { new StringContent("rollno,subject,emarks"), "workbook", "marks.xlsx" } };
        string name = Site.Post("/UploadFile.ashx", form);
        // The stored name is generated but keeps the uploaded file's extension.
        Assert.EndsWith(".xlsx", name);
        Assert.Equal("rollno,subject,emarks", Site.Page("/TempPhotos/" + name));
    }

    [Fact]
    public void PreviousMarksImportNeedsASignedInUserAndAWorkbook()
    {
        const string Page = "/Examinations/previoussemimarks.aspx";
        object import = new { courseid = 1, branchid = 1, markssemester = 1, regulation = "13", examid = 1, fileName = "missing.xlsx", sheetName = "Sheet1" };
        // The same arguments give SE before the sign-in and an empty string after it, for both the
        // horizontal and the vertical import.
        Assert.Equal("SE", Site.Value(Page, "Examinations_previoussemimarks", "ImportPreviousMarks", import));
        Assert.Equal("Signed in as user 3", Site.Page("/signin.ashx?userId=3"));
        Assert.Equal("", Site.Value(Page, "Examinations_previoussemimarks", "ImportPreviousMarks", import));
        Assert.Equal("", Site.Value(Page, "Examinations_previoussemimarks", "ImportPreviousMarks_Vertical", import));
    }

    [Fact]
    public void InternalMarksReportShowsTheStoredMarksOfTheClassOrSection()
    {
        string Report(int sectionid) => Site.Value("/Examinations/previoussemimarks.aspx", "Examinations_previoussemimarks", "ShowInternalMarksReport",
            new { courseid = 1, branchid = 1, semesterid = 1, regulation = "13", examid = 1, sectionid });
        string all = Report(0);
        Assert.Contains("B.Tech - Computer Science, Semester 1 Mid Term I", all);
        Assert.Contains(">M1</td><td class='headcellBorder' align='center'>PHY</td>", all);
        Assert.Contains(">15A03</td><td class='cellBorder' align='left'>Chaitanya Reddy</td><td class='cellBorder' align='center'>15</td><td class='cellBorder' align='center'>AB</td>", all);
        // Section 0 applies no section filter and gives four rows; section 2 below gives a single
        // row, numbered from 1.
        Assert.Equal(4, Site.Count(all, "<tr><td class='cellBorder'>"));
        string section = Report(2);
        Assert.Contains(">1</td><td class='cellBorder' align='left'>15A04</td>", section);
        Assert.Equal(1, Site.Count(section, "<tr><td class='cellBorder'>"));
    }

    [Fact]
    public void InternalMarksReportSaysWhenNothingIsStoredAndLeavesAMissingMarkEmpty()
    {
        string Final() => Site.Value("/Examinations/previoussemimarks.aspx", "Examinations_previoussemimarks", "ShowInternalMarksReport",
            new { courseid = 1, branchid = 1, semesterid = 1, regulation = "13", examid = 255, sectionid = 0 });
        // With no marks stored for exam 255, the report is just a message span.
        Assert.Equal("<span class='style24'>No internal marks</span>", Final());
        // Adds one mark row for exam 255 and deletes it afterwards, so the other tests still see
        // nothing stored for that exam.
        Site.WithChange("insert into tblinternalmarks values (5, 111, 255, 17, 1)", "delete from tblinternalmarks where examid = 255", () =>
        {
            string report = Final();
            Assert.Contains("B.Tech - Computer Science, Semester 1 Final INTERNAL MARKS", report);
            // The student has a mark for only one subject, so the other subject's cell is &nbsp;
            // rather than the AB seen in the report above.
            Assert.Contains(">15A05</td><td class='cellBorder' align='left'>Eswar Prasad</td><td class='cellBorder' align='center'>17</td><td class='cellBorder' align='center'>&nbsp;</td></tr>", report);
        });
    }
}

/*
 * Checks the hall attendance page for an external exam. It lists the candidates seated in a room
 * at a given date and time, saves who attended along with answer-book numbers, and prints the
 * attendance sheet. The save test writes through SaveDetails, reads the stored columns back with
 * SQL, then lists the room again to see the saved values in the inputs. Text taken from the
 * database is expected to arrive HTML-encoded.
 */
using Xunit;

public class ExternalAttendanceTests
{
    const string Page = "/Examinations/externalattendance.aspx";
    const string Type = "Examinations_externalattendance";

    static string Call(string method, object args) => Site.Value(Page, Type, method, args);

    [Fact]
    public void HallCandidatesAreListedForTheRoomDateAndTime()
    {
        Assert.Contains("<option value=\"R102\">R102</option>", Site.Page(Page));
        // The date is passed as day/month/year text and the time in 24-hour hh:mm; room, date and
        // time together select the seating plan.
        string html = Call("ShowStudents", new { roomNo = "R102", strDate = "25/11/2016", strTime = "14:00" });
        Assert.Contains("id='tdExam'>B.Tech Semester 3 Regular Examinations</td>", html);
        Assert.Contains("id='tdSubject'>Computer Organization, Signals and Systems</td>", html);
        // Four candidate rows carry name='7', the same serial number the save test sends as
        // arrserialNo.
        Assert.Equal(4, Site.Count(html, "<tr name='7'>"));
        Assert.Contains("<td name='2'>2</td><td><input type='checkbox' checked='checked'  onclick='_onCBClick(this)'></td><td>15B01</td>", html);
        // A time with no seating plan for the room returns only the message span.
        Assert.Equal("<span class='style24'>Seating plan not generated to this room on selected date & time !</span>",
            Call("ShowStudents", new { roomNo = "R102", strDate = "25/11/2016", strTime = "10:00" }));

        Site.WithChange("update tblsubjects set subjectname = 'Signals & Systems' where subjectname = 'Signals and Systems'", "update tblsubjects set subjectname = 'Signals and Systems' where subjectname = 'Signals & Systems'",
            () => Assert.Contains("id='tdSubject'>Computer Organization, Signals &amp; Systems</td>", Call("ShowStudents", new { roomNo = "R102", strDate = "25/11/2016", strTime = "14:00" })));
    }

    [Fact]
    public void SavedAttendanceIsStoredAndShownAgain()
    {
        // The arrays are parallel, one entry per candidate. Sequence 3 attended with book 7003 and
        // 2 additional sheets; sequence 4 was absent, with zeros. An empty result means no error
        // was reported.
        Assert.Equal("", Call("SaveDetails", new { arrserialNo = new[] { 7, 7 }, arrSequenceNo = new[] { 3, 4 }, arrattendStatus = new[] { true, false }, arrmainAnswerSlno = new[] { 7003, 0 }, arrAddnls = new[] { 2, 0 } }));
        Assert.Equal("1/7003/2", Site.Scalar("select concat_ws('/', isattend, mainanswerbooksno, noofaddnls) from tblseatingplandetails where serialno = 7 and sequenceno = 3"));
        // For the absent candidate the zeros are not stored: both book columns read back as null,
        // which shows as nothing between the bars.
        Assert.Equal("0||", Site.Scalar("select isattend || '|' || coalesce(mainanswerbooksno::text, '') || '|' || coalesce(noofaddnls::text, '') from tblseatingplandetails where serialno = 7 and sequenceno = 4"));
        string html = Call("ShowStudents", new { roomNo = "R102", strDate = "25/11/2016", strTime = "14:00" });
        Assert.Contains("<td>15A02</td><td><input type='text' style='width:50px'  onkeypress='validate(event)' value='7003'/>", html);
        // An absent candidate's checkbox is unchecked and its book input is disabled.
        Assert.Contains("<input type='checkbox'   onclick='_onCBClick(this)'></td><td>15A03</td><td><input type='text' style='width:50px' disabled='disabled'", html);
    }

    [Fact]
    public void PrintedSheetCountsAllottedAbsentAndPresent()
    {
        string html = Call("PrintDetails", new
        {
            arrRollNo = new[] { "15A01", "15B01", "15A02" }, arrAttendance = new[] { true, false, true }, arrSetNo = new[] { 1, 1, 2 },
            arrmainAnswerSlno = new[] { 7001, 0, 7003 }, arrAddnls = new[] { 1, 0, 0 },
            nameOfExam = "B.Tech Semester 3 Regular Examinations", subjectName = "Computer Organization", doe = "25/11/2016"
        });
        // The counts come from the arrays: 3 roll numbers allotted, one false in arrAttendance
        // gives 1 absent, and 3 - 1 = 2 present.
        Assert.Contains("No.Alloted:&nbsp;3", html);
        Assert.Contains("No.Absent:&nbsp;1", html);
        Assert.Contains("No.Present:&nbsp;2", html);
        // Absent candidates are marked with a red border; present ones are followed by their book
        // number.
        Assert.Contains("<td class='cellBorder' style='border-color:Red'>15B01</td>", html);
        Assert.Contains("<td class='cellBorder' >15A01</td><td class='cellBorder'>7001</td>", html);
    }
}

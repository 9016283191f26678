/*
 * Checks the page for editing one student's marks record across semesters. ShowStudentMarksData
 * renders a tab per semester, with marks inputs or grade selects. SaveStudentSupplyMarks and
 * SaveStudentSupplyGrades store edits against an exam sitting identified by month, year and exam
 * type. Two JSON lookups supply the subjects and grades for new rows. The save tests verify
 * results by joining the marks, sitting and supply-marks tables in SQL, then render the record
 * again where it helps. Messages for an unknown roll number, an unknown marks table and a missing
 * sitting are also checked.
 */
using System.Text.Json;
using Xunit;

public class StudentSupplyMarksTests
{
    const string Page = "/Examinations/studentsupplymarks.aspx";
    const string Type = "Examinations_studentsupplymarks";

    static string Call(string method, object args) => Site.Value(Page, Type, method, args);

    [Fact]
    public void RecordShowsATabPerSemesterWithMarksOrGrades()
    {
        string html = Call("ShowStudentMarksData", new { rollNo = "14A02" });
        // The marks table is identified by name='tblMarks', the same value the save tests send as
        // tableName.
        Assert.Contains("id='tblStudent' name='tblMarks'", html);
        Assert.Contains("<li><a href='#sem1'>Semester 1</a></li><li><a href='#sem2'>Semester 2</a></li><li><a href='#sem3'>Semester 3</a></li><li><a href='#sem4'>Semester 4</a></li><li><a href='#sem5'>Semester 5</a></li></ul>", html);
        // The row name is the subject id, which matches arrSubjectId in the save test, and the row
        // starts with a checkbox that enables editing.
        Assert.Contains("<tr name='111'><td name='30' nowrap='nowrap'>1.&nbsp;<input type='checkbox' onclick='onEMCheckboxClick(this,1)'/></td><td align='left' name='40'>M1(CS101)</td><td><input type='text' style='width:40px;text-align:center' value='11' disabled='disabled' name='25'/></td><td><input type='text' style='width:40px;text-align:center' name='75' value='18'", html);
        Assert.Contains("value='0' disabled='disabled' name='4' title='F'/>", html);
        Assert.Contains("<tr name='' title='11-2014'>", html);
        Assert.Contains("Semester 2 Grades", html);
        // Semester 2 is graded, so its external column is a grade select rather than a marks
        // input.
        Assert.Contains("<td name='B'><select onchange='onExtGradesBlur(this)' name='grade'>", html);
        Assert.Contains("<td align='left' id='tdregulation3'>Regulation:<select><option value='-'>-Select Regulation-<option value='09' name='M'>09</option>", html);
        // An unknown roll number gives a single message that covers both a database error and an
        // invalid roll.
        Assert.Equal("<span class='style24'>Sorry, database error/Invalid roll.no</span>", Call("ShowStudentMarksData", new { rollNo = "99X99" }));

        // The apostrophe is doubled for SQL and must come back as &#39; in the HTML.
        Site.WithChange("update tblstudents set studentname = 'Ramya D''Souza' where rollno = '14A02'", "update tblstudents set studentname = 'Ramya Krishna' where rollno = '14A02'",
            () => Assert.Contains("Student Name&nbsp;:&nbsp;</td><td align='left'>Ramya D&#39;Souza</td>", Call("ShowStudentMarksData", new { rollNo = "14A02" })));
    }

    [Fact]
    public void UpdatedMarksAreStoredWithTheirSittingAndFailuresRecorded()
    {
        // The arrays are parallel, one entry per subject. An external mark of -1 for subject 111
        // is stored as given with result F, and both rows are linked to the sitting named by
        // heldMonth, heldYear and examtype.
        Assert.Equal("", Call("SaveStudentSupplyMarks", new
        {
            studentId = 17, semesterId = 1, tableName = "tblMarks", arrSubjectId = new[] { 111, 112 }, arrIntMarks = new[] { 12, 21 },
            arrExtMarks = new[] { -1, 55 }, arrCredits = new[] { "0", "3" }, arrShortName = new[] { "M1", "PHY" }, heldMonth = 5, heldYear = 2016,
            arrresult = new[] { "F", "P" }, academicbatchsystem = "M", examtype = "S"
        }));
        Assert.Equal("12/-1/0/F/S-5-2016 21/55/3/P/S-5-2016", Site.Scalar("select string_agg(concat_ws('/', m.imarks, m.emarks, m.credits, m.result, eh.examtype || '-' || eh.heldmonth || '-' || eh.heldyear), ' ' order by m.subjectid) from tblmarks m join tblexamheld eh on eh.heldserialno = m.held_serialno where m.studentid = 17 and m.subjectid in (111, 112)"));
        // The failed subject also gets exactly one supply-marks row carrying the same -1, tied to
        // an S sitting.
        Assert.Equal(1L, Site.Scalar("select count(*) from tblsupplymarks sp join tblexamheld eh on eh.heldserialno = sp.held_serialno where sp.studentid = 17 and sp.subjectid = 111 and sp.marksobtained = -1 and eh.examtype = 'S'"));
        // For this roll number the external-marks input holds the letter A, so that input is not
        // always numeric.
        Assert.Contains("value='A' name='75'", Call("ShowStudentMarksData", new { rollNo = "09A01" }));
        // tableName is checked against the known marks tables, and any other name is answered with
        // this message.
        Assert.Equal("Unknown marks table tblStudents", Call("SaveStudentSupplyMarks", new
        {
            studentId = 17, semesterId = 1, tableName = "tblStudents", arrSubjectId = new[] { 112 }, arrIntMarks = new[] { 1 }, arrExtMarks = new[] { 1 },
            arrCredits = new[] { "0" }, arrShortName = new[] { "PHY" }, heldMonth = 5, heldYear = 2016, arrresult = new[] { "F" }, academicbatchsystem = "M", examtype = "S"
        }));
    }

    [Fact]
    public void UpdatedGradesAreStoredWithTheResultTheyGive()
    {
        // Grades are saved with their credits: O gives result P with 4 credits, F gives result F
        // with 0, and both rows have null external marks.
        Assert.Equal("", Call("SaveStudentSupplyGrades", new
        {
            studentId = 17, semesterId = 2, tableName = "tblMarks", arrSubjectId = new[] { 121, 122 }, arrshortname = new[] { "M2", "PC" },
            arrGrades = new[] { "O", "F" }, arrCredits = new[] { "4", "0" }, arrgradeid = new[] { 1, 5 }, heldMonth = 11, heldYear = 2015, examtype = "S"
        }));
        Assert.Equal("O/4/P F/0/F", Site.Scalar("select string_agg(concat_ws('/', grade, credits, result), ' ' order by subjectid) from tblmarks where studentid = 17 and subjectid in (121, 122) and emarks is null"));
        // The failed grade is recorded in supply marks with -3, where the marks save above used
        // -1.
        Assert.Equal(1L, Site.Scalar("select count(*) from tblsupplymarks where studentid = 17 and subjectid = 122 and marksobtained = -3"));
        // A zero month and year are refused with a message.
        Assert.Equal("Please select the held month and year", Call("SaveStudentSupplyGrades", new
        {
            studentId = 17, semesterId = 2, tableName = "tblMarks", arrSubjectId = new[] { 121 }, arrshortname = new[] { "M2" },
            arrGrades = new[] { "O" }, arrCredits = new[] { "4" }, arrgradeid = new[] { 1 }, heldMonth = 0, heldYear = 0, examtype = "R"
        }));
    }

    [Fact]
    public void NewEntryRowsComeAsJson()
    {
        // The result is a JSON array of subject objects with lower-case property names, six for
        // this semester and regulation.
        JsonElement subjects = JsonDocument.Parse(Call("GetRegulationSubjects", new { courseid = 1, branchid = 1, semesterid = 3, regulation = "13" })).RootElement;
        Assert.Equal(6, subjects.GetArrayLength());
        Assert.Equal("CS301", subjects[0].GetProperty("subjectcode").GetString());
        Assert.Equal(30, subjects[0].GetProperty("extpassmarks").GetInt32());
        // Grades are looked up by course and regulation; the first letter is O and there are six
        // in all.
        JsonElement grades = JsonDocument.Parse(Call("GetGrades", new { courseid = 1, regulation = "15" })).RootElement;
        Assert.Equal("O", grades[0].GetProperty("gradeletter").GetString());
        Assert.Equal(6, grades.GetArrayLength());
    }
}

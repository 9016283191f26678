/*
 * Serves a D Form report page for one exam subject, with the page parts built by Ajax-callable
 * methods that return HTML strings. Page_Load registers the page type for Ajax calls. On the first
 * load it also wires the course/branch/semester selector and the body onload to client script
 * names. GetSubjects returns a subject dropdown whose option titles carry "code~regulation", the
 * same shape GetStudentIds and GenerateDForm split from their SubjectCode argument. Both report
 * methods load the seating plan and exam date for one subject through CAPAdminDAL: GetStudentIds
 * lays out four fixed set columns with blank count boxes, while GenerateDForm builds a column per
 * set found and fills in attendance counts.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.Text;

using NsCAPDAL;
using Ajax;
using System.Web.UI.HtmlControls;

public partial class Examinations_DForm : System.Web.UI.Page
{
    /// <summary>
    /// Data access object used by the Ajax methods; each of them assigns a new CAPAdminDAL here
    /// before calling it, so no method depends on a value left by an earlier call.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the [AjaxMethod] members below stay
        // callable from client script for this page type.
        Utility.RegisterTypeForAjax(typeof(Examinations_DForm));
        // The selector and body wiring happens only on the first GET; on postbacks this block is
        // skipped.
        if (!IsPostBack)
        {
            // Turns off the section part of the selector; none of the methods here take a section.
            CourseBranchSemester1.IsShowSection = false;
            // These properties hold client-side calls as text: a course change runs
            // _fillRegulations(), and both semester and branch changes run FillSubjects(), the
            // same name FillRegulations passes to General for its regulation list.
            CourseBranchSemester1.CourseMethods = "_fillRegulations()";
            CourseBranchSemester1.SemesterMethods = "FillSubjects()";
            CourseBranchSemester1.BranchMethods = "FillSubjects()";
            // The master page must hold a control with id MasterBody that is an
            // HtmlGenericControl; otherwise the cast throws, or Attributes is read on null and
            // throws. The onload attribute makes the browser call OnBodyLoad() once the page has
            // loaded.
            HtmlGenericControl mybody = (HtmlGenericControl)Master.FindControl("MasterBody");
            mybody.Attributes.Add("onload", "OnBodyLoad()");
        }
    }


    /// <summary>
    /// Returns HTML for a subject dropdown with id ddlSubject and a Show button, filled from the
    /// subjects for the given course, branch, semester and regulation.
    /// </summary>
    [AjaxMethod]
    public string GetSubjects(Int32 CourseId, Int32 BranchId, Int32 SemesterId, string regulation)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetSubjects(CourseId, BranchId, SemesterId, regulation);
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr>");
        // The -1 placeholder option comes first, so when there are no subject rows the list holds
        // only this option.
        sb.Append("<td align='left'><select id='ddlSubject' onchange='ClearResult()'><option value='-1'>-Select Subject-</option>");
        foreach (DataRow dr in dt.Rows)
        {
            // Each option's value is SubjectId, and its title packs SubjectCode and Regulation as
            // "code~regulation", e.g. code A1 with regulation 15 gives "A1~15"; the report methods
            // split SubjectCode on '~' into exactly these two parts. The extra Replace turns any
            // single quote into &#39; so it cannot close the single-quoted title attribute.
            sb.Append("<option value='" + HttpUtility.HtmlEncode(dr["SubjectId"].ToString()) + "' title='" + HttpUtility.HtmlEncode(dr["SubjectCode"].ToString() + "~" + dr["Regulation"].ToString()).Replace("'", "&#39;") + "'>" + HttpUtility.HtmlEncode(dr["SubjectName"].ToString()) + "</option>");
        }
        sb.Append("</select></td>");
        // The button calls ShowReport() and the select calls ClearResult() on change; both are
        // client functions named only as text.
        sb.Append("<td align='left'><input type='button' class='buttonStyle' value='Show' onclick='ShowReport()') /></td>");
        sb.Append("<td style='width:10%' align='left'></td>");
        sb.Append("</tr>");
        sb.Append("</table>");
        return sb.ToString();
    }

    /// <summary>
    /// Builds a printable D Form with four fixed question-paper set columns and blank boxes for
    /// hand-entered counts. It returns "Sorry! No data found." markup when the plan has no rows,
    /// and an empty string when the data layer returns null.
    /// </summary>
    [AjaxMethod]
    public string GetStudentIds(Int32 SubjectId, string Course, string Branch, string Semester, string Subject, string SubjectCode)
    {
        StringBuilder sb = new StringBuilder();
        DateTime dtExamDate;
        objAdmin = new CAPAdminDAL();
        // This fills dtExamDate through an out parameter.
        DataTable dt = objAdmin.GetSeatingPlanBySubjectId(SubjectId, out dtExamDate);

        // maxrow first tracks the longest set column's row count and is later turned into the
        // spacer height in pixels.
        Int32 maxrow = 0;
        bool isMaxrow = false;
        DataRow[] drows;

        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<center>");
                // Both report methods wrap the report in a div with id tblReport, and the utility
                // buttons are appended after that div.
                sb.Append("<div style='background-color:White' id='tblReport'>");
                sb.Append("<table width='95%' cellspacing='1' cellpadding='2' border='0'>");
                // Report heading markup from General.VELTEVIOReportHead() fills the first row of
                // the outer table.
                sb.Append("<tr><td>" + General.VELTEVIOReportHead() + "</td></tr>");
                sb.Append("<tr><td>");
                sb.Append("<table width='100%'>");
                sb.Append("<tr class='reportHeading1' style='background-color:White'>");
                sb.Append("<td colspan='5'><u> ");
                sb.Append("D FORM");
                sb.Append("</u></td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                sb.Append("<td width='17%' nowrap='nowrap' align='left'>Name of Exam </td>");
                // Caller-supplied text is HTML-encoded before insertion, so the exam name reads
                // "<Course>-<Semester> End Examinations - Regular/Supplementary".
                sb.Append("<td colspan='4' nowrap='nowrap' align='left'>:&nbsp;" + HttpUtility.HtmlEncode(Course) + "-" + HttpUtility.HtmlEncode(Semester) + " End Examinations - Regular/Supplementary</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                sb.Append("<td align='left'>Branch</td>");
                sb.Append("<td width='44%' align='left'>:&nbsp;" + HttpUtility.HtmlEncode(Branch.ToUpper()) + "</td>");
                sb.Append("<td width='18%' align='left' ></td>");
                // SubjectCode must be in "code~regulation" form: split[0] is the subject code and
                // split[1] is the regulation. Without a '~' the array has one element, and reading
                // split[1] throws IndexOutOfRangeException.
                string[] split = SubjectCode.Split('~');
                sb.Append("<td width='7%' align='left'>Regulation</td>");
                // A regulation part of 15 is shown as ":&nbsp;R15".
                sb.Append("<td width='14%' align='left'>:&nbsp;R" + HttpUtility.HtmlEncode(split[1].ToUpper()) + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                sb.Append("<td align='left' nowrap='nowrap'>Date of Examination</td>");
                // Day/month/year order; in a .NET custom format the "/" is replaced by the current
                // culture's date separator.
                sb.Append("<td align='left'>:&nbsp;" + dtExamDate.ToString("dd/MM/yyyy") + "</td>");
                sb.Append("<td align='left' ></td>");
                sb.Append("<td align='left' >Session</td>");
                // The session is the stored exam time plus a fixed three hours, in 12-hour form:
                // an exam at 10:00 gives "10:00 AM to 01:00 PM", with the AM/PM designator taken
                // from the current culture.
                sb.Append("<td align='left' nowrap='nowrap'>:&nbsp;" + dtExamDate.ToString("hh:mm tt") + " to " + dtExamDate.AddHours(3).ToString("hh:mm tt") + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                sb.Append("<td align='left' nowrap='nowrap'>Subject with Code No </td>");
                sb.Append("<td align='left'>:&nbsp;" + HttpUtility.HtmlEncode(Subject.ToUpper()) + " --- " + HttpUtility.HtmlEncode(split[0].ToUpper()) + "</td>");
                sb.Append("<td align='left' ></td>");
                sb.Append("<td align='left'>&nbsp;</td>");
                sb.Append("<td></td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                sb.Append("<td colspan='5'><hr style='size:2px;height:1px;' /></td>");
                sb.Append("</tr>");
                sb.Append("</table>");

                sb.Append("</td></tr>");

                sb.Append("<tr><td>");
                sb.Append("<table width='100%' cellspacing='1' cellpadding='2' border='0'>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                // Hall ticket numbers go in four fixed columns for sets 1 to 4, so rows with any
                // other SetNo are not listed, though they still count in the registered total
                // below.
                sb.Append("<td colspan='9' height='15px' align='left'>Hallticket Numbers of Students Registered</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportHeading1' style='background-color:White'>");
                sb.Append("<td width='12%' style='height:15px;' valign='middle'  align='center'>Q.Paper <br />");
                sb.Append("Set No</td>");
                sb.Append("<td width='6%'>&nbsp;</td>");
                sb.Append("<td width='10%' align='center' style='border-width:2px; border-color:#000000; border-style:solid;'><strong>1</strong></td>");
                sb.Append("<td width='6%'>&nbsp;</td>");
                sb.Append("<td width='10%' align='center' style='border-width:2px; border-color:#000000; border-style:solid;'><strong>2</strong></td>");
                sb.Append("<td width='6%' align='left' ></td>");
                sb.Append("<td width='10%' align='center' style='border-width:2px; border-color:#000000; border-style:solid;'><strong>3</strong></td>");
                sb.Append("<td width='6%' align='left'>&nbsp;</td>");
                sb.Append("<td width='10%' align='center' style='border-width:2px; border-color:#000000; border-style:solid;'><strong>4</strong></td>");
                sb.Append("<td width='8%' align='left' ></td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' style='background-color:White'>");
                sb.Append("<td align='center'>");
                sb.Append("</td>");
                sb.Append("<td>&nbsp;</td>");
                sb.Append("<td align='center'>");
                maxrow = 0;
                isMaxrow = false;
                // DataTable.Select keeps rows with SetNo equal to 1 and sorts them by roll number,
                // so each column lists its students in roll-number order.
                drows = dt.Select("setNo=1", "rollno");
                sb.Append("<table>");
                for (Int32 i = 0; i < drows.Length; i++)
                {
                    sb.Append("<tr><td>" + drows[i]["RollNo"].ToString() + "</td></tr>");
                    // Set 1 stores its row count. isMaxrow records that at least one set-1 row
                    // exists, so the later sets know maxrow holds a real value.
                    maxrow = i + 1;
                    isMaxrow = true;
                }
                sb.Append("</table>");
                sb.Append("</td>");
                sb.Append("<td>&nbsp;</td>");
                sb.Append("<td align='center' >");
                drows = dt.Select("setNo=2", "rollno");
                sb.Append("<table>");
                for (Int32 i = 0; i < drows.Length; i++)
                {
                    sb.Append("<tr><td>" + drows[i]["RollNo"].ToString() + "</td></tr>");
                    // From set 2 onward, maxrow becomes this column's row count whenever the
                    // column is longer, so it ends as the longest column's length.
                    if (!isMaxrow || maxrow <= i)
                    {
                        // Example: set 1 with 3 rows leaves maxrow at 3, and a set 2 of 5 rows
                        // passes this test at i = 3 and i = 4, ending with maxrow 5.
                        maxrow = i + 1; isMaxrow = true;
                    }
                }
                sb.Append("</table>");
                sb.Append("</td>");
                sb.Append("<td align='left' ></td>");
                sb.Append("<td align='center'>");
                // Sets 3 and 4 use the same update rule, so maxrow can only grow across them.
                drows = dt.Select("setNo=3", "rollno");
                sb.Append("<table>");
                for (Int32 i = 0; i < drows.Length; i++)
                {
                    sb.Append("<tr><td>" + drows[i]["RollNo"].ToString() + "</td></tr>");
                    if (!isMaxrow || maxrow <= i)
                    {
                        maxrow = i + 1; isMaxrow = true;
                    }
                }
                sb.Append("</table>");
                sb.Append("</td>");
                sb.Append("<td align='left'>&nbsp;</td>");
                sb.Append("<td align='center'>");
                drows = dt.Select("setNo=4", "rollno");
                sb.Append("<table>");
                for (Int32 i = 0; i < drows.Length; i++)
                {
                    sb.Append("<tr><td>" + drows[i]["RollNo"].ToString() + "</td></tr>");
                    if (!isMaxrow || maxrow <= i)
                    {
                        maxrow = i + 1; isMaxrow = true;
                    }
                }
                sb.Append("</table>");
                // Integer division sets the spacer height: a longest column of 3 gives (6 / 3) *
                // 200 = 400px, 4 gives 1 * 200 = 200px, and 7 or more gives 0px. Longer lists
                // therefore get less blank space below them; no row in sets 1-4 counts as one.
                maxrow = (6 / Math.Max(maxrow, 1)) * 200;
                sb.Append("</td>");
                sb.Append("<td  align='left' ></td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                // The spacer cell takes the pixel height computed above.
                sb.Append("<table><tr><td height='" + maxrow + "px'>&nbsp;</td></tr></table>");

                sb.Append("</td></tr>");

                sb.Append("<tr><td>");//statistics
                // The value row below holds eight cells: registered, absent, M.P. cases, present
                // for sets 1 to 4, and total present.
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2' border='1px'  class='reportData1'>");
                sb.Append("<tr style='background-color:White'>");
                sb.Append("<td width='12%'  rowspan='2' align='center' >Total No. of Students Registered</td>");
                sb.Append("<td width='10%' rowspan='2' align='center' >Total No. of Students Absent</td>");
                sb.Append("<td width='12%' rowspan='2' align='center' >Total No. of M.P. Cases</td>");
                sb.Append("<td colspan='4' align='center' >Number of Students Present</td>");
                sb.Append("<td width='10%' rowspan='2' align='center' >Total No. of Students Present</td>");
                sb.Append("</tr>");
                sb.Append("<tr style='background-color:White'>");
                sb.Append("<td  width='14%' align='center' >Set 1</td>");
                sb.Append("<td width='14%' align='center' >Set 2</td>");
                sb.Append("<td width='14%' align='center' >Set 3</td>");
                sb.Append("<td width='14%' align='center' >Set 4</td>");
                sb.Append("</tr>");
                sb.Append("<tr style='background-color:White'>");
                // Only the registered total is filled in, as the row count of the whole seating
                // plan, which includes rows outside sets 1 to 4.
                sb.Append("<td align='center' height='50' style='border-width:1px; border-style:solid;'>" + dt.Rows.Count + "</td>");
                // The other seven cells are empty text inputs; maxlength 3 caps each at three
                // characters, and validate(event) is the client handler run on each key press.
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("<td align='center' ><input type='text' onkeypress='validate(event);' maxlength='3' style='width:30px;");
                sb.Append(" border-style:solid; border-width:1px; border-color:#F3F3F3; text-align:center;' /></td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</td></tr>");//statistics

                sb.Append("<tr><td>&nbsp;</td></tr>");
                // This form shows no attendance, so the note refers to marks made by hand on the
                // printout.
                sb.Append("<tr class='reportData1' align='left'><td align='left'><b>Note:-</b>&nbsp;H.T. Numbers");
                sb.Append(" of absentees are rounded in red ink.<br/></td></tr>");
                sb.Append("<tr class='reportData1' align='left'><td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;* This number must be deducted from number ");
                sb.Append("of students present in that particular set(s).</td></tr>");
                sb.Append("<tr><td style='height:100px'>&nbsp;</td></tr>");
                sb.Append("<tr><td>");
                sb.Append("<table width='100%' class='reportHeading1'>");
                sb.Append("<tr>");
                sb.Append("<td width='5%'  align='center'>&nbsp;</td>");
                sb.Append("<td width='21%' align='center'>OBSERVER</td>");
                sb.Append("<td width='37%' align='center'>&nbsp;</td>");
                sb.Append("<td width='37%' align='center'>CHIEF SUPERINTENDENT</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</td></tr>");
                sb.Append("</table>");

                sb.Append("</table>");
                sb.Append("</div>");
                sb.Append("</center>");
                // The buttons from General.AppendUtilityButtons(true, "") follow the closed
                // tblReport div.
                sb.Append("</br>" + General.AppendUtilityButtons(true, ""));
            }
            else
            {
                // Reached when the seating plan exists but has no rows.
                sb.Append("<span class='subMainHead'>Sorry! No data found.</span>");
            }

        }
        return sb.ToString();
    }

    /// <summary>
    /// Builds the D Form from recorded attendance: one column per distinct SetNo in the plan,
    /// absentees boxed in red, and the counts filled in from the data.
    /// </summary>
    [AjaxMethod]
    public string GenerateDForm(Int32 SubjectId, string Course, string Branch, string Semester, string Subject, string SubjectCode)
    {
        StringBuilder sb = new StringBuilder();
        DateTime dtExamDate;
        objAdmin = new CAPAdminDAL();
        // Same data call as GetStudentIds, but here a null table is reported below as a database
        // error rather than returning an empty string.
        DataTable dt = objAdmin.GetSeatingPlanBySubjectId(SubjectId, out dtExamDate);

        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<div id='tblReport' style='background-color:White'>");
                sb.Append("<table width='95%' clellspacing='0' cellpadding='2'>");
                sb.Append("<tr><td>" + General.VELTEVIOReportHead() + "</td></tr>");
                sb.Append("<tr><td>&nbsp;</td></tr>");
                sb.Append("<tr><td class='reportHeading1' align='center'><u>D-FORM</u></td></tr>");
                sb.Append("<tr><td>");
                sb.Append("<table width='100%'>");
                sb.Append("<tr class='reportData1'>");
                sb.Append("<td width='17%' nowrap='nowrap' align='left'>Name of Exam </td>");
                sb.Append("<td colspan='4' nowrap='nowrap' align='left'>:&nbsp;" + HttpUtility.HtmlEncode(Course) + "-" + HttpUtility.HtmlEncode(Semester) + " End Examinations - Regular/Supplementary</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1'>");
                sb.Append("<td align='left'>Branch</td>");
                sb.Append("<td width='44%' align='left'>:&nbsp;" + HttpUtility.HtmlEncode(Branch.ToUpper()) + "</td>");
                sb.Append("<td width='18%' align='left' ></td>");
                // The same "code~regulation" rule applies: split[1] throws when SubjectCode has no
                // '~'.
                string[] split = SubjectCode.Split('~');
                sb.Append("<td width='7%' align='left'>Regulation</td>");
                sb.Append("<td width='14%' align='left'>:&nbsp;R" + HttpUtility.HtmlEncode(split[1].ToUpper()) + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1'>");
                sb.Append("<td align='left' nowrap='nowrap'>Date of Examination</td>");
                sb.Append("<td align='left'>:&nbsp;" + dtExamDate.ToString("dd/MM/yyyy") + "</td>");
                sb.Append("<td align='left' ></td>");
                sb.Append("<td align='left' >Session</td>");
                // The session end is always three hours after the stored exam time.
                sb.Append("<td align='left' nowrap='nowrap'>:&nbsp;" + dtExamDate.ToString("hh:mm tt") + " to " + dtExamDate.AddHours(3).ToString("hh:mm tt") + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportData1' >");
                sb.Append("<td align='left' nowrap='nowrap'>Subject with Code No </td>");
                sb.Append("<td align='left'>:&nbsp;" + HttpUtility.HtmlEncode(Subject.ToUpper()) + " --- " + HttpUtility.HtmlEncode(split[0].ToUpper()) + "</td>");
                sb.Append("<td align='left' ></td>");
                sb.Append("<td align='left'>&nbsp;</td>");
                sb.Append("<td></td>");
                sb.Append("</tr>");
                sb.Append("</table>");

                sb.Append("</td></tr>");

                sb.Append("<tr><td><hr style='size:2px;height:1px;'/></td></tr>");

                sb.Append("<tr><td>&nbsp;</td></tr>");
                sb.Append("<tr><td align='left' class='reportHeading1'>Hallticket Numbers of Students Registered</td></tr>");
                // ToTable(true, "SetNo") keeps one row per distinct SetNo, in the order the values
                // first appear in the table's unsorted default view; that order fixes the column
                // order in every part below.
                DataTable setNos = dt.DefaultView.ToTable(true, new string[] { "SetNo" });
                sb.Append("<tr><td>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>Q.Paper<br/>Set.No.</td>");
                // drowset, noRows and the rows of setNos are parallel: index k refers to the k-th
                // distinct set in each of them.
                DataRow[][] drowset = new DataRow[setNos.Rows.Count][];
                Int32[] noRows = new Int32[setNos.Rows.Count];
                Int32 count = 0;
                string setno = string.Empty;
                foreach (DataRow dr in setNos.Rows)
                {
                    setno = dr["SetNo"].ToString();
                    // Set 0 shows as "-" in this header, though the statistics header below still
                    // labels it "Set 0".
                    sb.Append("<td class='cellBorder'>" + (setno != "0" ? setno : "-") + "</td>");
                    // The filter is built from the SetNo text, e.g. "SetNo=2", and the rows come
                    // back sorted by roll number.
                    drowset[count] = dt.Select("SetNo=" + setno, "rollno");
                    count++;
                }
                sb.Append("</tr>");
                count = 0;
                // attendeesCount counts rows whose IsAttend is false; it is printed as the absent
                // total and subtracted from the registered total.
                Int32 attendeesCount = 0;
                sb.Append("<tr class='reportData1'><td>&nbsp;</td>");
                for (; count < drowset.Length; count++)
                {
                    sb.Append("<td valign='top'><ul style='list-style-type: none'>");
                    foreach (DataRow dr in drowset[count])
                    {
                        // Each student falls into one of three cases. IsAttend true lists the roll
                        // number and adds to that set's present count. False draws the red border
                        // the note mentions and adds to attendeesCount. A null IsAttend lists the
                        // roll number plainly and adds to neither count.
                        if (dr["IsAttend"] != DBNull.Value)
                        {
                            if (Convert.ToBoolean(dr["IsAttend"]))
                            {
                                sb.Append("<li >" + dr["RollNo"].ToString() + "</li>");
                                noRows[count]++;
                            }
                            else
                            {
                                sb.Append("<li style='border-width:1px;border-color:Red;border-style:Solid'>" + dr["RollNo"].ToString() + "</li>");
                                attendeesCount++;
                            }
                        }
                        else
                        {
                            sb.Append("<li>" + dr["RollNo"].ToString() + "</li>");
                        }
                    }
                    sb.Append("</ul></td>");
                }
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</td></tr>");

                sb.Append("<tr><td style='height:100px'>&nbsp;</td></tr>");

                sb.Append("<tr><td>");//statistics
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2' border='1px'  class='reportData1'>");
                sb.Append("<tr>");
                sb.Append("<td width='12%'  rowspan='2' align='center' >Total No. of Students Registered</td>");
                sb.Append("<td width='10%' rowspan='2' align='center' >Total No. of Students Absent</td>");
                sb.Append("<td width='12%' rowspan='2' align='center' >Total No. of M.P. Cases</td>");
                // The colspan equals the number of distinct sets, so this heading spans exactly
                // the per-set cells below.
                sb.Append("<td colspan='" + setNos.Rows.Count + "' align='center' >Number of Students Present</td>");
                sb.Append("<td width='10%' rowspan='2' align='center' >Total No. of Students Present</td>");
                sb.Append("</tr>");
                sb.Append("<tr>");
                foreach (DataRow dr in setNos.Rows)
                {
                    sb.Append("<td  width='14%' align='center' >Set " + dr["SetNo"].ToString() + "</td>");
                }
                sb.Append("</tr>");
                sb.Append("<tr>");
                sb.Append("<td align='center' height='50' style='border-width:1px; border-style:solid;'>" + dt.Rows.Count + "</td>");
                // The absent cell shows attendeesCount, and the M.P. cases cell is left blank.
                sb.Append("<td>" + attendeesCount + "</td><td>&nbsp;</td>");//absentees and MP cases
                count = 0;
                foreach (DataRow dr in setNos.Rows)
                {
                    // noRows[count] is the present count for the set in the same position as its
                    // header.
                    sb.Append("<td>" + noRows[count] + "</td>");
                    count++;
                }
                // Total present is registered minus absent, so rows with a null IsAttend count as
                // present here although no set's count includes them: 10 rows with 6 true, 2 false
                // and 2 null show per-set counts summing to 6, absent 2 and total present 8.
                sb.Append("<td>" + (dt.Rows.Count - attendeesCount) + "</td>");
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</td></tr>");//statistics

                sb.Append("<tr class='reportHeading2'><td align='left'><b>Note:-</b>&nbsp;H.T. Numbers");
                sb.Append(" of absentees are rounded in red ink.</td></tr>");

                sb.Append("<tr><td style='height:50px'>&nbsp;</td></tr>");

                sb.Append("<tr class='reportHeading1'><td><div style='width:50%;float:left'>OBSERVER</div><div style='width:50%;float:left'>CHIEF SUPERINTENDENT</div></td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                sb.Append("<br/>" + General.AppendUtilityButtons(true, ""));
            }
            else
            {
                // Shown when the seating plan has no rows for this subject.
                sb.Append("<span class='style24'>Seating plan has not generated !</span>");
            }
        }
        else
        {
            // A null table from the data layer lands here.
            sb.Append("<span class=''>Sorry, database error !</span>");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Returns regulation dropdown markup from General.FillRegulations for a course, passing "0",
    /// "-Select-" and the client call "FillSubjects()", the same name Page_Load wires to branch and
    /// semester changes.
    /// </summary>
    [AjaxMethod]
    public string FillRegulations(Int32 courseId)
    {
        General objGeneral = new General();
        return objGeneral.FillRegulations(courseId, "0", "-Select-", "FillSubjects()");
    }
}

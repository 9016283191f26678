/*
 * Serves a page that builds, on the server, HTML fragments for printed lab examination paperwork.
 * The browser calls these fragments through Ajax. On first load the page registers itself for Ajax
 * and points the course, branch and semester selector's client handlers at ShowLabSubjects().
 * GetLabSubjects returns a form holding a lab subject dropdown, a date box, a report-type choice
 * and a Report button. ShowReport then fetches the exam month and the registered students and
 * returns either an award-list sheet or an attendance sheet.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

using NsCAPDAL;

public partial class labawardlist : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object shared by the Ajax methods; each method assigns a new instance before
    /// using it, so no state carries over between calls.
    /// </summary>
    private CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request; the client-side hooks set here are not re-applied
        // on postbacks.
        if (!IsPostBack)
        {
            // Makes the [Ajax.AjaxMethod] members of this class callable from page script; without
            // it GetLabSubjects and ShowReport cannot be reached from the browser.
            Ajax.Utility.RegisterTypeForAjax(typeof(labawardlist));
            CourseBranchSemester1.IsShowSection = false;
            // Assumes the master page has a control with ID "MasterBody"; if it is absent,
            // FindControl returns null and the next line throws.
            System.Web.UI.HtmlControls.HtmlGenericControl body = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "AwardBodyLoad()");
            // All three selector changes run the same script call, so changing any of course,
            // branch or semester reloads the lab subject list.
            CourseBranchSemester1.CourseMethods = "ShowLabSubjects()";
            CourseBranchSemester1.BranchMethods = "ShowLabSubjects()";
            CourseBranchSemester1.SemesterMethods = "ShowLabSubjects()";
        }
    }
    #region Ajax Method
    /// <summary>
    /// This method is used to get Lab Subjects
    /// </summary>
    [Ajax.AjaxMethod()]
    public string GetLabSubjects(int courseId, int branchId, int semesterId)
    {
        // Builds the selection form returned to the browser. A null DataTable gives an error span,
        // and a table with no lab rows gives an empty string.
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetSubjects(courseId, branchId, semesterId);
        StringBuilder sb = new StringBuilder();

        if (dt != null)
        {
            // Keeps only rows whose SubjectType is 'L', so theory subjects returned for the same
            // course, branch and semester are left out of the dropdown.
            DataRow[] drRows = dt.Select("SubjectType='L'");
            if (drRows.Length > 0)
            {
                sb.Append("<table width='100%' cellapscing='0' cellpadding='0' border='0'>");
                sb.Append("<tr align='left'><td style='width:10%'>Lab Name</td>");
                // The "-1" option is the placeholder entry; the real options carry SubjectId as
                // their value and SubjectName as their text.
                sb.Append("<td style='width:40%'><select id='ddlSubject' style='width:75%'><option value='-1'>Select Subject</option>");


                for (int i = 0; i < drRows.Length; i++)
                {
                    sb.Append("<option value='" + drRows[i]["SubjectId"].ToString() + "'>" + drRows[i]["SubjectName"].ToString() + "</option>");
                }

                sb.Append("</select></td>");

                sb.Append("<td style='width:10%'>Date</td><td>");
                // The date box is prefilled with the value of General.ConvertUTCTimeToIndianTime
                // in dd/MM/yyyy form, and the calendar link beside it calls OnDateClick().
                sb.Append("<input type='text' id='txtDate' name='txtDate' style='width: 30%' value='" + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "'/>" +
                     " <a href='javascript:void(0)' onclick='OnDateClick();'><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG3' /></a>");

                sb.Append("</td></tr><tr><td>&nbsp;</td></tr>");
                // The numbers passed to OnRadioClick, 1 and 2, are the reportType values
                // ShowReport handles: 1 for the award list and 2 for attendance. The award list is
                // checked by default.
                sb.Append("<tr><td colspan='4' align='center'><input type='radio' onclick='OnRadioClick(1)' id='rad1' name='rad' checked='checked' style='border:0'/>Award List&nbsp;");
                sb.Append("<input type='radio' id='rad2' name='rad' style='border:0' onclick='OnRadioClick(2)' />Attendance");
                sb.Append("&nbsp;&nbsp;<input type='button' id='btnReport' class='buttonStyle' value='Report' onclick='OnReportClick(this)'/></td></tr>");
                sb.Append("</table>");
            }
        }
        else
        {
            sb.Append("<span class='subMainHead'>Error while getting subjects</span>");
        }

        return sb.ToString();
    }
    /// <summary>
    /// This method is used to get Report
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowReport(string semesterName, int courseId, int branchId, int semesterId, string course, string branch, string labName, int subjectId, string examDate, int reportType,string branchCode,int section)
    {
        // Builds one printable sheet for the chosen lab. Caller-supplied titles are HTML-encoded
        // before output. The method returns an empty string when no students are registered or
        // when reportType is neither 1 nor 2.
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Default placeholders stay in the header when the semester has no exam-month row:
        // "[Reg/Supp]" for the exam type and an empty month/year.
        string regularOrSupply = "[Reg/Supp]";
        string monthYear = "";
        DataTable dtMonth = objAdmin.GetExamsMonthBySemester(semesterId);
        if (dtMonth != null && dtMonth.Rows.Count > 0)
        {
            // Only an ExamType of exactly "R" gives "Regular"; any other value, including an empty
            // one, prints "Supply".
            regularOrSupply = dtMonth.Rows[0]["ExamType"].ToString() == "R" ? "Regular" : "Supply";
            // The year in this DateTime only serves to build a valid date; "MMM" prints just the
            // month abbreviation, so Month 3 with Year 2015 gives "Mar - 2015". A Month value that
            // is not an integer from 1 to 12 throws here.
            DateTime dt = new DateTime(2008, Int32.Parse(dtMonth.Rows[0]["Month"].ToString()), 1);
            monthYear = dt.ToString("MMM") + " - " + dtMonth.Rows[0]["Year"].ToString();
        }

        // The section argument is passed straight through to the student query; GetSubjects, by
        // contrast, is called without one.
        DataTable dtStudents = objAdmin.GetExamRegisteredStudents(courseId, branchId, semesterId, subjectId,section);
        if (dtStudents != null && dtStudents.Rows.Count > 0)
        {
            if (reportType == 1)
            {
                sb.Append("<center><table width='85%' cellspacing='10' cellpadding='0' border='0' style='font-family:Verdana;font-size:12px'>");
                sb.Append("<tr align='left'><td>Name of Examination : <u>" + HttpUtility.HtmlEncode(semesterName) + ", " + HttpUtility.HtmlEncode(course) + " " + regularOrSupply + " " + monthYear + "</u></td></tr>");
                sb.Append("<tr align='left'><td>Branch : <u>" + HttpUtility.HtmlEncode(branch) + "</u>    Regulations : <u>OR / NR / RR</u></td></tr>");
                sb.Append("<tr align='left'><td>Name of Laboratory : <u>" + HttpUtility.HtmlEncode(labName) + "</u></td></tr>");
                sb.Append("<tr align='left'><td>Date of Lab. Examination : <u>" + HttpUtility.HtmlEncode(examDate) + "</u>&nbsp;&nbsp;Maxmimum Marks : </td></tr>");
                sb.Append("<tr align='left'><td>Name of Examiner-1 :</td></tr>");
                sb.Append("<tr align='left'><td>Name of Examiner-2 :</td></tr>");
                sb.Append("<tr><td>&nbsp;</td></tr>");
                sb.Append("<tr align='left'><td style='font-name:arial;font-size:11'><u>Note</u> :  [1] enter the marks in the serial order of the Hall Ticket Numbers of the students</td></tr>");
                sb.Append("<tr align='left'><td style='font-name:arial;font-size:11'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;[2] If there is a break in the serial order of the Hall Ticket Numbers, kindly draw a line.</td></tr>");
                sb.Append("<tr align='left'><td style='font-name:arial;font-size:11'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;[3] The award list(s), in duplicate, must be submitted to the Chief Superintendent of the <br>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Examinations along with “statement of attendance” in two sealed covers </td></tr>");
                sb.Append("</table>");

                // Award-list grid: one row per registered student with serial number and RollNo.
                // The mark cells are left blank to be filled in by hand.
                sb.Append("<br/><br/><table width='85%' cellspacing='0' cellpadding='10' border='1' bordercolor='black' style='border-collapse:collapse'>");
                sb.Append("<tr style='font-family:arial;font-size:12px'><td style='width:10%'>Sl.No.</td><td style='width:25%'>Hall Ticket Number of the student</td><td style='width:15%'>Marks in figures");
                sb.Append("<td colspan='2'>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='0' border='0'><tr><td colspan='2'>Marks awarded (in words)</td></tr>");
                sb.Append("<tr><td colspan='2'><hr/></td></tr><tr><td style='width:50%'>First digit</td><td>Second digit</td></tr></table>");
                sb.Append("</tr>");
                int iIndex;
                // The first loop writes at most three rows, and the second continues from iIndex.
                // Between them every student row is written once, in table order, numbered from 1.
                for (iIndex = 0; iIndex < 3 && iIndex < dtStudents.Rows.Count; iIndex++)
                {
                    sb.Append("<tr><td>" + (iIndex + 1) + "</td><td>" + dtStudents.Rows[iIndex]["RollNo"].ToString() + "</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                }
                for (int i = iIndex; i < dtStudents.Rows.Count; i++)
                {
                    sb.Append("<tr><td>" + (i + 1) + "</td><td>" + dtStudents.Rows[i]["RollNo"].ToString() + "</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                }
                sb.Append("</table>");
                sb.Append("<table width='85%' cellspacing='0' cellpadding='0' border='0' style='font-family:arial;font-size:12px'>");
                sb.Append("<tr><td colspan='2'>Note :&nbsp;&nbsp;Every correction must be initialed by any one of the Examiners</td></tr>");
                sb.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
                sb.Append("<tr><td colspan='2'>Total number of corrections (in words): _______________ only.</td></tr>");
                sb.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
                sb.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
                sb.Append("<tr><td style='width:50%' align='left'>Signature of Examiner-1</td><td align='right'>Signature of Examiner-2 </td></tr>");
                sb.Append("</table>");
                sb.Append("</center>");
            }
            else if (reportType == 2)
            {
                sb.Append("<center><table width='85%' style='font-family:Verdana;font-size:12px' cellspacing='10' cellpadding='0' border='0'>");
                sb.Append("<tr align='left'><td>Name of Exam : <u>" + HttpUtility.HtmlEncode(semesterName) + ", " + HttpUtility.HtmlEncode(course) + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</u>Regulations : OR / NR / RR</td></tr>");
                sb.Append("<tr align='left'><td>Branch : <u>" + HttpUtility.HtmlEncode(branch) + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</u>Branch Code : " + HttpUtility.HtmlEncode(branchCode) + " </td></tr>");
                sb.Append("<tr align='left'><td>Name of Laboratory : <u>" + HttpUtility.HtmlEncode(labName) + "</u></td></tr>");
                sb.Append("<tr align='left'><td>Date[s] of Exam : <u>" + HttpUtility.HtmlEncode(examDate) + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</u></td></tr>");
                sb.Append("<tr align='left'><td><hr /></td></tr>");
                sb.Append("<tr align='left'><td>Hall Ticket Numbers of candidates registered :</td></tr>");
                sb.Append("<tr><td>&nbsp;</td></tr>");
                sb.Append("<tr><td>");
                // Roll numbers are laid out five to a row. For example, 12 students give rows of
                // 5, 5 and 2.
                sb.Append("<table ='width:100%' cellspacing='0' cellpadding='0'>");
                int iCount = 0; int iIndex = 0;
                int recCount = dtStudents.Rows.Count;
                // iIndex advances only inside the inner loop, and the inner break stops a row
                // early once all records are written. This lets the outer condition end the loop.
                for (iIndex = 0; iIndex < recCount; )
                {
                    sb.Append("<tr>");
                    for (iCount = 0; iCount < 5; iCount++)
                    {
                        if (iIndex >= recCount)
                            break;
                        sb.Append("<td style='width:15%'>" + dtStudents.Rows[iIndex]["RollNo"].ToString() + "</td><td style='width:5%'>&nbsp;</td>");
                        iIndex++;
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</table></td></tr>");
                sb.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='0' border='0'>");
                sb.Append("<tr><td colspan='3'><hr /><td></tr>");
                // Only the registered count is filled in; the absent and present counts are left
                // blank for the examiners to complete on paper.
                sb.Append("<tr><td align='left' style='width:30%'>No. registered :&nbsp;" + recCount.ToString() + "</td><td style='width:30%'>No. absent :</td><td>No. present :</td></tr>");
                sb.Append("<tr><td colspan='3'><hr /><td></tr>");
                sb.Append("<tr><td colspan='3' align='left'>* Absentees are rounded in RED ink </td></tr>");
                sb.Append("<tr><td colspan='3' style='height:50px'>&nbsp;</td></tr>");
                sb.Append("<tr><td colspan='2' align='left'>SIGNATURE OF EXAMINER-1</td><td align='right'>SIGNATURE OF EXAMINER-2</td></tr>");
                sb.Append("<tr><td colspan='3' style='height:30px'>&nbsp;</td></tr>");
                sb.Append("<tr><td align='left' colspan='2'>SIGNATURE OF<br />HEAD OF DEPARTMENT</td><td align='right'>SIGNATURE OF<br />CHIEF SUPERINTENDENT</td></tr>");
                sb.Append("</table></td></tr>");
                sb.Append("</table></center>");
            }
        }
        // An empty result at this point means there were no registered students or the reportType
        // value was not recognised.
        return sb.ToString();
    }
    #endregion
}

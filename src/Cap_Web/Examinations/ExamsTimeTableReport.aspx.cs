/*
 * Builds an exam time-table page: on first load the course dropdown is filled from the DAL, and
 * the remaining lists and the report itself come from Ajax methods that return HTML markup as
 * strings. GetExamScheduleReport turns two DAL tables into a grid with one row per branch and one
 * column per exam date. A date with several sessions gets a nested table with one sub-column per
 * session. Every method assigns a new CAPAdminDAL to the shared field before using it, so no
 * method depends on a value left by another.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using NsCAPDAL;

public partial class ExamsTimeTableReport : System.Web.UI.Page
{
    #region UserDefinedVariables

    /// <summary>
    /// Shared DAL field, reassigned in Page_Load and in every Ajax method before use.
    /// </summary>
    CAPAdminDAL dalExams;

    #endregion

    #region Page load event

    /// <summary>
    /// Registration runs on every request, postbacks included, so the [Ajax.AjaxMethod] members
    /// stay callable from client script.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Register the class for Ajax
        Ajax.Utility.RegisterTypeForAjax(typeof(ExamsTimeTableReport));

        // The course list is bound only on the first request, so a postback does not rebind it and
        // lose the user's selection.
        if (!IsPostBack)
        {
            // The master page may lack a MasterBody control; the null check then skips the onload
            // hook.
            HtmlGenericControl MasterBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }

            // One course change runs three client functions in this order to rebuild the dependent
            // lists.
            ddlCourse.Attributes.Add("onchange", "_fillSemesters();_fillExams();_fillRegulations()");


            dalExams = new CAPAdminDAL();

            DataTableCollection dsCourse = dalExams.GetCourses(false);
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = dsCourse[0];
            ddlCourse.DataBind();
            // The placeholder has value "0"; FillBatches treats a courseId of 0 or less as no
            // course and returns a list holding only its placeholder.
            ddlCourse.Items.Insert(0, new ListItem("-Select-", "0"));
        }

    }
    #endregion

    #region AjaxMethods

    /// <summary>
    /// Returns a complete select element, or an empty string when the DAL returns a null DataSet.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string FillExams(int courseId, int semesterId)
    {
        StringBuilder sbString = new StringBuilder();

        dalExams = new CAPAdminDAL();

        DataSet dsExams = dalExams.GetInternalExams(courseId, semesterId);

        if (dsExams != null && dsExams.Tables[0] != null)
        {
            // Every change of exam calls _clearReport(), so a report built for an earlier exam is
            // cleared.
            sbString.Append("<select id='ddlExams' onchange='_clearReport()'><option value='0'>-Select Exam-</option>");

            foreach (DataRow drExams in dsExams.Tables[0].Rows)
            {
                // Both value and text are HTML-encoded, so database text cannot break the option
                // markup.
                sbString.Append("<option value='" + HttpUtility.HtmlEncode(drExams["ExamId"].ToString()) + "'>" + HttpUtility.HtmlEncode(drExams["ExamName"].ToString()) + "</option>");
            }

            sbString.Append("</select>");
        }

        return sbString.ToString();

    }

    [Ajax.AjaxMethod()]

    public string FillBatches(int courseId)
    {
        StringBuilder sbString = new StringBuilder();
        // The select is always opened and closed, so with no course or no rows the caller still
        // gets a select holding only "-Select Semester-".
        sbString.Append("<select id='ddlBatch' onchange='_clearReport()'><option value='0'>-Select Semester-</option>");
        if (courseId > 0)
        {
            dalExams = new CAPAdminDAL();
            DataTable dtSemester = dalExams.GetBatchAndSemester(courseId, true);
            if (dtSemester != null)
            {

                foreach (DataRow drSemester in dtSemester.Rows)
                {
                    // Each option carries SemesterId as its value and the batch as its title.
                    sbString.Append("<option value=" + drSemester["SemesterId"].ToString() + " title='" + HttpUtility.HtmlEncode(drSemester["Batch"].ToString()) + "'>" + HttpUtility.HtmlEncode(drSemester["SemesterName"].ToString()) + "</option>");
                }
            }
        }
        sbString.Append("</select>");
        return sbString.ToString();


    }

    /// <summary>
    /// The DAL returns two tables: schedule sessions (EDate, FromTime, ToTime, SerialNo) and branch
    /// subjects (Branch, SerialNo, SubjectName). scheme may be empty, and semesterName is used only
    /// in the heading.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string GetExamScheduleReport(int semesterId, int examId, string scheme, string semesterName)
    {
        dalExams = new CAPAdminDAL();
        StringBuilder sbString = new StringBuilder();

        DataSet dsSchedule = dalExams.GetExamScheduleReport(examId, semesterId, scheme);
        if (dsSchedule != null)
        {
            DataTable dtSchedule = dsSchedule.Tables[0], dtBranches = dsSchedule.Tables[1];

            // With no branch subject rows, the "not entered" message is returned instead of a
            // grid.
            if (dtBranches.Rows.Count > 0)
            {
                // ToTable(true, ...) keeps distinct values only, so each date becomes exactly one
                // column and each branch exactly one row.
                DataTable dtSchedDate = dtSchedule.DefaultView.ToTable(true, "EDate"), dtBranch = dtBranches.DefaultView.ToTable(true, "Branch");

                if (dtSchedDate.Rows.Count > 0)
                {
                    // The month and year in the heading come from the first distinct date only.
                    DataRow drRowSchedDate = dtSchedDate.Rows[0];

                    sbString.Append("<center><div id='tblReport' style='background-color:White'>");

                    // An empty scheme yields a single space instead of ", scheme". For example,
                    // "Sem 3" with "R10" gives "Sem 3, R10 EXAMINATIONS", followed by the first
                    // date's month abbreviation and year.
                    string heading = HttpUtility.HtmlEncode(semesterName) + (scheme != "" ? ", " + HttpUtility.HtmlEncode(scheme) : " ") + " EXAMINATIONS " + Convert.ToDateTime(General.DateConversion(drRowSchedDate["EDate"].ToString())).ToString("MMM, yyyy") + "<br/><u>TIME TABLE</u>";


                    sbString.Append(General.ReportHead(heading));

                    sbString.Append("<table   border='0' cellspacing='0' width='95%'>");

                    sbString.Append("<tr class='reportHeading2WithBackground'>");

                    sbString.Append("<td>BRANCH</td>");

                    // Recomputed for each multi-session date; for example, 3 sessions give 33.33…%
                    // per sub-column.
                    double width = 0;
                    foreach (DataRow drRow in dtSchedDate.Rows)
                    {
                        // Session rows for a date are found with a string filter. The same lookup
                        // is repeated for every branch row, so header sub-columns and body cells
                        // line up by index.
                        DataRow[] drSessions = dtSchedule.Select("EDate='" + drRow["EDate"].ToString() + "'");
                        int sessionCount = drSessions.Length;

                        // A single session gets one cell holding the date and time range. Several
                        // sessions get the date spanning colspan=sessionCount, with one time range
                        // per session below it.
                        if (sessionCount > 1)
                        {
                            width = (100d / sessionCount);

                            sbString.Append("<td>");

                            sbString.Append("<table width='100%'  border='0'><tr><td class='cellBorder' colspan='" + sessionCount + "'>" + HttpUtility.HtmlEncode(drRow["EDate"].ToString()) + "</td></tr><tr>");


                            for (int session = 0; session < sessionCount; session++)
                            {
                                sbString.Append("<td class='cellBorder' style='width:" + width + "%'>" + HttpUtility.HtmlEncode(drSessions[session]["FromTime"].ToString()) + " - " + HttpUtility.HtmlEncode(drSessions[session]["ToTime"].ToString()) + "</td>");
                            }



                            sbString.Append("</tr></table>");

                            sbString.Append("</td>");
                        }
                        else
                        {
                            sbString.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drRow["EDate"].ToString()) + "<br/>");
                            sbString.Append(HttpUtility.HtmlEncode(drSessions[0]["FromTime"].ToString()) + " - " + HttpUtility.HtmlEncode(drSessions[0]["ToTime"].ToString()));
                            sbString.Append("</td>");

                        }

                    }

                    sbString.Append("</tr>");

                    // Body rows follow the header layout: one row per distinct branch, one cell
                    // per distinct date.
                    foreach (DataRow dr in dtBranch.Rows)
                    {
                        sbString.Append("<tr>");
                        sbString.Append("<td class='cellBorder'><b>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</b></td>");

                        foreach (DataRow drSchedDate in dtSchedDate.Rows)
                        {
                            DataRow[] drSessions = dtSchedule.Select("EDate='" + drSchedDate["EDate"].ToString() + "'");

                            if (drSessions.Length > 1)
                            {
                                sbString.Append("<td>");

                                sbString.Append("<table  border='0' width='100%'><tr>");

                                for (int session = 0; session < drSessions.Length; session++)
                                {
                                    string SubjectName = "";

                    // A subject is matched to a session by the session's SerialNo and the current
                    // branch; when there is no match the cell shows "-".
                    DataRow[] Subjects = dtBranches.Select("SerialNo=" + drSessions[session]["SerialNo"].ToString() + " And Branch='" + dr["Branch"].ToString() + "'");

                    if (Subjects.Length > 0)
                    {
                        SubjectName = Subjects[0]["SubjectName"].ToString();
                    }
                    else
                    {
                        SubjectName = "-";
                    }


                    // Uses the same width split as the header so the nested columns align; for
                    // example, 2 sessions give 50% each.
                    sbString.Append("<td class='cellBorder' style='width:" + (100d / drSessions.Length) + "%'>" + HttpUtility.HtmlEncode(SubjectName) + "</td>");

                }


                sbString.Append("</tr></table>");



                sbString.Append("</td>");
            }
            else
            {

                // drSessions[0] always exists here because every date in dtSchedDate was taken
                // from dtSchedule.
                DataRow[] Subjects = dtBranches.Select("SerialNo=" + drSessions[0]["SerialNo"].ToString() + " And Branch='" + dr["Branch"].ToString() + "'");

                if (Subjects.Length > 0)
                {
                    sbString.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(Subjects[0]["SubjectName"].ToString()) + "</td>");
                }
                else
                {
                    sbString.Append("<td class='cellBorder'>-</td>");
                }

            }
        }

        sbString.Append("</tr>");
    }
    sbString.Append("</table>");
sbString.Append("</div></center>");
    sbString.Append("<br>" + General.AppendUtilityButtons(true, "_clearReport()"));
}
                else
                {
                    // Reached when branch subjects exist but the schedule table has no dates.
                    sbString.Append("<span class='style24'>Exam schedule not entered</span>");
                }
            }
            else
            {
                sbString.Append("<span class='style24'>Exam schedule not entered</span>");
            }
        }

        // A null DataSet from the DAL yields an empty string.
        return sbString.ToString();
    }

    [Ajax.AjaxMethod()]

    public string ShowRegulations(int courseId)
    {
        General objgeneral=new General();
        return objgeneral.FillRegulations(courseId,"0","-Select-");
    }

    #endregion
}

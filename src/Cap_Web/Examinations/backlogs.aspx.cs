/*
 * Serves the backlogs page: on first load it binds the course list, and afterwards it answers Ajax
 * calls from the page script with ready-made HTML. ShowStudentBacklogs builds one student's report
 * from three tables. ShowStudentsBacklogs builds a grid of students by semester for one course, or
 * passes the work to ShowAllCoursesBacklogs, which builds the same grid for every course.
 * ShowStudentsByBacklogSubjectwise lists the students who hold one subject as a backlog.
 * FillSemesters, FillSubjects and ShowRegulations return controls whose inline handlers call back
 * into page script, so the selection chain runs course, then regulation and branch/year, then
 * subjects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;

public partial class Examinations_backlogs : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both types are registered before the postback check, so their Ajax registration runs on
        // every request and not only on the first one.
        Utility.RegisterTypeForAjax(typeof(Examinations_backlogs));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            // The master page's body element gets the client onload hook. The null check lets the
            // page still load under a master that has no control with this id.
            HtmlGenericControl MasterBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
            objAdmin = new CAPAdminDAL();
            ddlCourse_Sub.DataTextField = "CourseName";
            ddlCourse_Sub.DataValueField = "CourseId";
            // Only the first element of the GetCourses result is bound. The onchange handler makes
            // a course choice start the regulation fill through ShowRegulations.
            ddlCourse_Sub.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse_Sub.DataBind();
            ddlCourse_Sub.Attributes.Add("onchange", "fillRegulations()");
        }
    }

    /// <summary>
    /// Page_Load and every Ajax method assign a fresh CAPAdminDAL here before using it, so no
    /// method depends on an instance left behind by another.
    /// </summary>
    CAPAdminDAL objAdmin;

    #region Student

    [AjaxMethodAttribute]
    public string ShowStudentBacklogs(string RollNo)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The result must hold exactly three tables: student details, the semesters, and the
        // backlog subjects keyed by SemesterId. A null result or any other table count falls
        // through and returns an empty string, so the caller gets no markup at all.
        DataSet ds = objAdmin.ShowStudentBacklogs(RollNo);
        if (ds != null && ds.Tables.Count == 3)
        {
            DataTable dtgen = ds.Tables[0], dt = ds.Tables[1], dsubs = ds.Tables[2];
            // The message below is used only when the subjects table is empty; a student with no
            // backlog rows gets no report head.
            if (dsubs.Rows.Count > 0)
            {
                // Only the first details row is used for the report head. Its labels and values
                // are paired by position in the two arrays.
                DataRow drgen = dtgen.Rows[0];
                string[] studentdata = { "RollNo", "Name", "Branch", "Semester" };
                string[] studentvalues = {drgen["RollNo"].ToString(),
                                          drgen["StudentName"].ToString(),
                                          drgen["Branch"].ToString(),
                                          drgen["SemesterName"].ToString()};
                sb.Append("<center><div id='tblReport' style='background-color:White'>");
                sb.Append(General.ReportHead("BACKLOGS", studentdata, studentvalues));
                if (dsubs.Rows.Count > 0)
                {
                    sb.Append("<table width='90%' cellspacing='0' cellpadding='2'>");

                    #region
                    sb.Append("<tr class='reportHeading2WithBackground'>");
                    sb.Append("<td align='left' class='headcellBorder'>Semester</td>");
                    sb.Append("<td align='left' class='headcellBorder'>Backlogs</td>");
                    sb.Append("<td align='center' class='headcellBorder'>Count</td>");
                    sb.Append("</tr>");
                    DataRow[] rows;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Collects the backlog subjects of this semester. A semester with none
                        // builds no text and is skipped, so the table lists only semesters that
                        // have backlogs.
                        rows = dsubs.Select("SemesterId=" + dr["SemesterId"].ToString());
                        StringBuilder sbtemp = new StringBuilder();
                        foreach (DataRow row in rows)
                        {
                            sbtemp.Append(row["SubjectName"].ToString() + ", ");
                        }
                        if (sbtemp.Length > 0)
                        {
                            sb.Append("<tr>");
                            sb.Append("<td align='left' valign='top' class='cellBorder'>" + dr["SemesterName"].ToString() + "</td>");
                            // Each name was followed by ", ", so the last separator is stripped:
                            // "Maths, Physics, " trims to "Maths, Physics," and TrimEnd then gives
                            // "Maths, Physics".
                            sb.Append("<td align='left' class='cellBorder'>" + sbtemp.ToString().Trim().TrimEnd(',') + "</td>");
                            // The count is the number of matched subject rows, not a value read
                            // from the data.
                            sb.Append("<td align='center' class='cellBorder'>" + rows.Length + "</td>");
                            sb.Append("</tr>");
                        }
                    }
                    sb.Append("</table>");
                    #endregion

                    #region
                    sb.Append("<br/><div class='reportHeading2WithBackground'>SUPPLEMENTARY DETAILS</div>");
                    General objGeneral = new General();
                    // The supplementary details are built by General for the same roll number and
                    // appended below the semester table, inside the report div.
                    sb.Append(objGeneral.ShowStudentSupplyDetails(RollNo, false));
                    #endregion
                }
                sb.Append("</div></center>");
                // The utility buttons sit outside the report div, and _onCancelClick is wired as
                // their cancel action.
                sb.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                sb.Append("<span class='style24'>Student have no backlogs</span>");
            }
        }
        return sb.ToString();
    }
    #endregion

    [AjaxMethodAttribute]
    public string FillSemesters(int CourseId)
    {
        StringBuilder sbsems = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.getSemesters(CourseId);
        // The first option has value 0 and reads "-All-". Each semester option carries its Batch
        // in the title attribute, so the client can read the batch without another call.
        sbsems.Append("<select id='ddlSemester' style='width:30%'><option value='0'>-All-</option>");
        foreach (DataRow dr in dt.Rows)
        {
            sbsems.Append("<option value='" + dr["SemesterId"].ToString() + "' title='" + dr["Batch"].ToString() + "'>" + dr["SemesterName"].ToString() + "</option>");
        }
        // The Show button comes back in the same fragment, so the client replaces the dropdown and
        // the button together.
        sbsems.Append("</select>&nbsp;<input type='button' value='Show' class='buttonStyle' onclick='_onShowClick()'/>");
        return sbsems.ToString();
    }

    [AjaxMethodAttribute]
    public string FillSubjects(int courseId, int branchId, int semesterId, string regulation)
    {
        General objGeneral = new General();
        // The subject list is built entirely by General. getStudens() is the client handler it
        // wires, and regulation narrows the subjects.
        return objGeneral.ShowSubjects(courseId, branchId, semesterId, false, "getStudens()", true, regulation);
    }

    #region Class Wise
    /// <summary>
    /// Builds the class-wise backlog grid. The arrays come in pairs read by the same index
    /// (arrSemId with arrSemeterName, arrbranchid with arrbranchname, arrcourseid with
    /// arrcoursename). The semester and branch arrays are used only when CourseId is positive;
    /// otherwise only the course arrays are used.
    /// </summary>
    [AjaxMethodAttribute]
    public string ShowStudentsBacklogs(int CourseId, string Course, int MarksSemester,
        int[] arrSemId, string[] arrSemeterName,//For given course
        int[] arrbranchid, string[] arrbranchname,//for given course
        int[] arrcourseid, string[] arrcoursename,
        int[] arrbatch)
    {
        StringBuilder sbresult = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        sbresult.Append("<div id='tblReport' style='background-color:White;overflow-x:scroll;width:1000px'>");
        sbresult.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
        sbresult.Append("<tr><td>");
        // The course name in parentheses is added to the title only when a single course is
        // chosen.
        sbresult.Append(General.ReportHead("BACKLOGS REPORT" + (CourseId > 0 ? "(" + Course + ")" : "")));
        sbresult.Append("</td></tr>");
        // A positive CourseId builds a single grid from the arrays passed in. Zero or less builds
        // one grid per entry of arrcourseid.
        if (CourseId > 0)
        {
            #region Course

            sbresult.Append("<tr><td valign='top' valign='top'>");
            sbresult.Append("<table width='100%' cellspacing='0' border='0' cellpadding='2'>");
            sbresult.Append("<tr class='reportHeading2WithBackground'>");
            // The header has two rows. The fixed columns span both rows, and each semester spans
            // two columns over its Subjects/Count pair.
            sbresult.Append("<td class='cellBorder' rowspan='2' valign='middle'>Sl.No</td>");
            sbresult.Append("<td align='center' class='cellBorder' rowspan='2' valign='middle'>Roll.No</td>");
            sbresult.Append("<td align='center' class='cellBorder' rowspan='2' valign='middle'>Name</td>");

            #region Semesters
            for (int k = 0; k < arrSemId.Length; k++)
            {
                // Semester labels are shortened, for example "III Semester" becomes "III Sem".
                string sem = arrSemeterName[k].Replace("Semester", "Sem");
                sbresult.Append("<td style='white-space:nowrap' colspan='2' class='cellBorder' align='center' valign='middle'>" + sem + "</td>");
            }
            #endregion

            sbresult.Append("<td class='cellBorder' align='center' rowspan='2' valign='middle'>Total</td>");
            sbresult.Append("</tr>");
            sbresult.Append("<tr class='reportHeading2WithBackground'>");
            for (int j = 0; j < arrSemId.Length; j++)
            {
                sbresult.Append("<td align='center' class='cellBorder'>Subjects</td><td align='center' class='cellBorder'>Count</td>");
            }
            sbresult.Append("</tr>");

            #region Branches
            // Makes one database call per branch and batch pair; 4 branches and 3 batches make 12
            // calls.
            for (int i = 0; i < arrbranchid.Length; i++)
            {
                for (int f = 0; f < arrbatch.Length; f++)
                {
                    DataSet ds = objAdmin.ShowStudentsBacklogs(CourseId, arrbranchid[i], -1, 0, MarksSemester, arrbatch[f]);
                    // Table 0 holds the students and table 1 holds their backlog rows, keyed by
                    // StudentId and Semester.
                    if (ds != null && ds.Tables.Count >= 2)
                    {
                        DataTable dtstu = ds.Tables[0], dtsup = ds.Tables[1];
                        if (dtsup.Rows.Count > 0)
                        {
                            // The branch banner spans Sl.No, Roll.No, Name, Total and two columns
                            // per semester; with 8 semesters, colspan is 4 + 16 = 20.
                            sbresult.Append("<tr><td align='left' class='cellBorder' colspan='" + (4 + (arrSemId.Length * 2)) + "'><b>" + arrbranchname[i] + "(" + arrbatch[f] + ")</b></td></tr>");

                            #region Students
                            int count = 1;
                            string cls = "lightred_1";
                            foreach (DataRow dr in dtstu.Rows)
                            {
                                StringBuilder subsbuilder = new StringBuilder();
                                bool dataentered = false;
                                int backlogcount = 0;
                                // Cells are built into subsbuilder first and written only if the
                                // student has a backlog in at least one listed semester. For this
                                // reason count numbers only the students who are shown.
                                for (int k = 0; k < arrSemId.Length; k++)
                                {
                                    DataRow[] rows = dtsup.Select("StudentId=" + dr["StudentId"].ToString() + " And Semester=" + arrSemId[k]);
                                    if (rows.Length > 0)
                                    {
                                        dataentered = true;
                                        StringBuilder sbSubjects = new StringBuilder();
                                        foreach (DataRow dritem in rows)
                                        {
                                            sbSubjects.Append(dritem["SubjectName"].ToString() + ", ");
                                        }
                                        subsbuilder.Append("<td class='cellBorder " + cls + "'>" + sbSubjects.ToString().Trim().TrimEnd(',') + "</td>");
                                        subsbuilder.Append("<td align='center' class='cellBorder " + cls + "'>" + rows.Length + "</td>");
                                        backlogcount = backlogcount + rows.Length;//summing up subject count
                                    }
                                    else
                                    {
                                        subsbuilder.Append("<td class='cellBorder " + cls + "'>-</td><td align='center' class='cellBorder " + cls + "'>0</td>");
                                    }
                                }
                                if (dataentered)
                                {
                                    sbresult.Append("<tr align='left'>");
                                    sbresult.Append("<td class='cellBorder'>" + count + "</td>");
                                    sbresult.Append("<td align='left' valign='top' class='cellBorder'>" + dr["RollNo"].ToString() + "</td>");
                                    sbresult.Append("<td align='left' valign='top' class='cellBorder'>" + dr["StudentName"].ToString() + "</td>");
                                    sbresult.Append(subsbuilder.ToString());
                                    sbresult.Append("<td align='center' class='cellBorder'>" + backlogcount + "</td>");
                                    sbresult.Append("</tr>");
                                    count++;
                                }
                                // The shade toggles after every student in dtstu, including
                                // students whose row was not written.
                                cls = cls == "lightred_1" ? "lightpurple_1" : "lightred_1";
                            }
                            #endregion
                        }
                        else
                        {
                            sbresult.Append("<tr><td align='left' class='cellBorder' colspan='" + (4 + (arrSemId.Length * 2)) + "'><b>" + arrbranchname[i] + "(" + arrbatch[f] + "): No data found</b></td></tr>");
                        }
                    }
                    else
                    {
                        // This message row is written when the call returns null or fewer than two
                        // tables; the loop then goes on to the next batch.
                        sbresult.Append("<tr><td colspan='3'>Sorry, database error/result not entered</td></tr>");
                    }
                }
                // A spacer row separates one branch block from the next.
                sbresult.Append("<tr><td style='height:30px'>&nbsp;</td></tr>");
            }
            #endregion

            sbresult.Append("</table>");
            sbresult.Append("</td></tr>");

            #endregion
        }
        else
        {
            // The returned rows go inside the same outer table, so the closing tags below serve
            // both paths.
            sbresult.Append(ShowAllCoursesBacklogs(arrcourseid, arrcoursename));
        }
        sbresult.Append("</table>");
        sbresult.Append("</div><br>");
        sbresult.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
        return sbresult.ToString();
    }

    /// <summary>
    /// Builds one grid per course. Branches, semesters and batches are read from the database here
    /// rather than taken from arguments, and the grid has no Total column. It returns bare table
    /// rows that the caller nests in its outer table.
    /// </summary>
    private string ShowAllCoursesBacklogs
        (int[] arrcourseid, string[] arrcoursename)
    {
        StringBuilder sbresult = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        for (int c = 0; c < arrcourseid.Length; c++)
        {
            // Table 0 gives branchid/branchname and table 1 gives semesterid/semestername/batch
            // for the course.
            DataSet ds = objAdmin.GetBranchesAndSemestersByCourseId(arrcourseid[c]);
            if (ds != null && ds.Tables.Count >= 2)
            {
                DataTable dt = ds.Tables[0], dtsem = ds.Tables[1];
                #region for each course
                // Only semester rows with a positive batch supply batches, sorted ascending.
                DataRow[] rows = dtsem.Select("batch>0", "batch");
                // The array holds the known batches plus three slots that follow them. For batches
                // 2019 and 2020 it becomes [2019, 2020, 2021, 2022, 2023]. When there are no batch
                // rows, the array is empty and no branch is queried.
                int[] batchs = new int[rows.Length > 0 ? rows.Length + 3 : 0];
                int bitx = 0;
                foreach (DataRow dr in rows)
                {
                    batchs[bitx] = Convert.ToInt16(dr["batch"]);
                    bitx++;
                }
                // This loop runs three times, each time adding one more than the previous entry.
                for (int j = 0; j < batchs.Length - rows.Length; j++)
                {
                    batchs[bitx] = batchs[bitx - 1] + 1;
                    bitx++;
                }
                sbresult.Append("<tr><td align='center' class='reportHeading2'>" + arrcoursename[c] + "</td></tr>");
                sbresult.Append("<tr><td valign='top'>");
                sbresult.Append("<table width='100%' cellspacing='0' border='0' cellpadding='2'>");
                sbresult.Append("<tr class='reportHeading2WithBackground'>");
                sbresult.Append("<td class='cellBorder'>Sl.No</td>");
                sbresult.Append("<td align='left' class='cellBorder'>Roll.No</td>");
                sbresult.Append("<td align='left' class='cellBorder'>Name</td>");
                #region Semesters
                // Every semester row gets a column, including rows without a positive batch. This
                // keeps the header matched to the 3 + 2n banner colspan and to the cells built per
                // student below.
                foreach (DataRow drsem in dtsem.Rows)
                {
                    sbresult.Append("<td style='white-space:nowrap' colspan='2' class='cellBorder'>" + drsem["semestername"].ToString().Replace("Semester", "Sem") + "</td>");
                }
                #endregion
                sbresult.Append("</tr>");

                #region Subjects
                // The first header row has no rowspan, so a blank three-column cell fills the
                // space above Sl.No, Roll.No and Name.
                sbresult.Append("<tr class='reportHeading2WithBackground'><td colspan='3' class='cellBorder'>&nbsp;</td>");
                //Subjects
                foreach (DataRow drsem in dtsem.Rows)
                {
                    sbresult.Append("<td align='center' class='cellBorder'>Subjects</td><td align='center' class='cellBorder'>Count</td>");
                }
                sbresult.Append("</tr>");
                #endregion

                #region Branch
                foreach (DataRow drb in dt.Rows)
                {
                    for (bitx = 0; bitx < batchs.Length; bitx++)
                    {
                        // MarksSemester is passed as -1 here, where the single-course path passes
                        // the caller's value.
                        DataSet dsstud = objAdmin.ShowStudentsBacklogs(arrcourseid[c], Convert.ToInt16(drb["branchid"]), -1, 0, -1,batchs[bitx]);
                        if (dsstud != null && dsstud.Tables.Count >= 2)
                        {
                            DataTable dtstu = dsstud.Tables[0], dtsup = dsstud.Tables[1];
                            if (dtsup.Rows.Count > 0)
                            {
                                sbresult.Append("<tr><td align='left' class='cellBorder' colspan='" + (3 + (dtsem.Rows.Count * 2)) + "'><b>" + drb["branchname"].ToString() + "(" + batchs[bitx] + ")</b></td></tr>");

                                #region Students
                                int count = 1;
                                foreach (DataRow drstud in dtstu.Rows)
                                {
                                    StringBuilder subsbuilder = new StringBuilder();
                                    bool dataentered = false;
                                    foreach (DataRow drsem in dtsem.Rows)
                                    {
                                        // Each cell is matched by this course's semesterid, in the
                                        // same order as the header columns.
                                        DataRow[] stus = dtsup.Select("StudentId=" + drstud["StudentId"].ToString() + " And Semester=" + drsem["semesterid"].ToString());
                                        if (stus.Length > 0)
                                        {
                                            dataentered = true;
                                            StringBuilder sbSubjects = new StringBuilder();
                                            foreach (DataRow stusub in stus)
                                            {
                                                sbSubjects.Append(stusub["SubjectName"].ToString() + ", ");
                                            }
                                            subsbuilder.Append("<td class='cellBorder'>" + sbSubjects.ToString().Trim().TrimEnd(',') + "</td><td align='center' class='cellBorder'>" + stus.Length + "</td>");
                                        }
                                        else
                                        {
                                            subsbuilder.Append("<td class='cellBorder'>-</td><td align='center' class='cellBorder'>0</td>");
                                        }
                                    }
                                    // As in the single-course grid, a student appears and is
                                    // numbered only if at least one semester has backlogs.
                                    if (dataentered)
                                    {
                                        sbresult.Append("<tr align='left'>");
                                        sbresult.Append("<td class='cellBorder'>" + count + "</td>");
                                        sbresult.Append("<td align='left' valign='top' class='cellBorder'>" + drstud["RollNo"].ToString() + "</td>");
                                        sbresult.Append("<td align='left' valign='top' class='cellBorder'>" + drstud["StudentName"].ToString() + "</td>");
                                        sbresult.Append(subsbuilder.ToString());
                                        sbresult.Append("</tr>");
                                        count++;//Record count
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                sbresult.Append("<tr><td align='left' class='cellBorder' colspan='" + (3 + (dtsem.Rows.Count * 2)) + "'><b>" + drb["branchname"].ToString() + "(" + batchs[bitx] + "): No data found</b></td></tr>");
                            }
                        }
                        else
                        {
                            sbresult.Append("<tr><td colspan='3'>Sorry, database error/result not entered</td></tr>");
                        }
                    }
                    // A spacer row closes each branch block; another one after the table separates
                    // courses.
                    sbresult.Append("<tr><td>&nbsp;</td></tr>");
                }
                sbresult.Append("</table>");
                sbresult.Append("</td></tr>");
                sbresult.Append("<tr><td style='height:30px'>&nbsp;</td></tr>");
                #endregion
                #endregion
            }
        }
        return sbresult.ToString();
    }
    #endregion

    #region Subject Wise
    /// <summary>
    /// Lists the students who hold one subject as a backlog. The other arguments are only display
    /// text for the report head.
    /// </summary>
    [AjaxMethodAttribute]
    public string ShowStudentsByBacklogSubjectwise(int SubjectId, string Course, string Branch,
        string Semester, string Subject)
    {
        string[] headings = { "Course", "Branch", "Semester", "Subject" };
        string[] values = { Course, Branch, Semester, Subject };
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.getStudentsByBacklogSubjectWise(SubjectId);
        StringBuilder sbresult = new StringBuilder();
        sbresult.Append("<div id='tblReport' style='background-color:#FFFFFF'>");
        sbresult.Append(General.ReportHead("STUDENT LIST BY BACKLOG SUBJECT WISE", headings, values));
        sbresult.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        sbresult.Append("<tr class='reportHeading2WithBackground'>");
        sbresult.Append("<td>Sl.No</td>");
        sbresult.Append("<td align='left'>Roll.No</td>");
        sbresult.Append("<td align='left'>Name</td>");
        sbresult.Append("<td align='left'>Current Semester</td>");
        sbresult.Append("</tr>");

        int count = 1;
        // A null or empty result gives a single "no data" row spanning the four columns.
        if (dt != null && dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                sbresult.Append("<tr>");
                sbresult.Append("<td class='cellBorder'>" + count + "</td>");
                sbresult.Append("<td class='cellBorder' align='left' valign='top'>" + dr["RollNo"].ToString() + "</td>");
                sbresult.Append("<td align='left' class='cellBorder' valign='top'>" + dr["StudentName"].ToString() + "</td>");
                sbresult.Append("<td align='left' class='cellBorder'>" + dr["csemester"].ToString() + "</td>");
                sbresult.Append("</tr>");
                count++;
            }
        }
        else
        {
            sbresult.Append("<tr class='reportData1' style='background-color:White'>");
            sbresult.Append("<td colspan='4'>Sorry! No data found.</td>");
            sbresult.Append("</tr>");
        }
        sbresult.Append("</table>");
        sbresult.Append("</div>");
        // An empty string is passed as the cancel handler, unlike the other reports.
        sbresult.Append(General.AppendUtilityButtons(true, ""));
        return sbresult.ToString();
    }
    #endregion

    /// <summary>
    /// Returns two fragments joined by "~": the regulation dropdown first, then the branch and year
    /// controls. The client splits on that character. Both fragments wire fillSubjects() so that
    /// any change reloads the subjects.
    /// </summary>
    [AjaxMethodAttribute]
    public string ShowRegulations(int courseId)
    {
        StringBuilder sbRegulation = new StringBuilder();
        General objGeneral = new General();
        sbRegulation.Append(objGeneral.FillRegulations(courseId, "0", "-Select-", "fillSubjects()"));//Branch and year also fill
        sbRegulation.Append("~");
        sbRegulation.Append(objGeneral.ShowBranchAndYear(courseId, "Sub", "fillSubjects()", "fillSubjects()"));
        return sbRegulation.ToString();
    }
}

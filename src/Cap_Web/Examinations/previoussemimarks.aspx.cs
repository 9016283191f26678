/*
 * Backs the page for internal marks of earlier semesters. It fills the exam list, renders a
 * class's stored marks as an HTML grid, and imports marks from an uploaded Excel sheet. Both
 * import methods follow one path: check the session user, resolve the file inside the TempPhotos
 * folder with ResolveTempFile, and read one sheet through OLE DB. They then match the sheet's
 * subjects against GetSubjects for the chosen course, branch, semester and regulation, pack each
 * mark into a general-purpose DataTable, and pass it to ImportPreviousInternalMarks.
 * ImportPreviousMarks reads one column per subject, and ImportPreviousMarks_Vertical reads one row
 * per mark.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class Examinations_previoussemimarks : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_previoussemimarks));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            ddlexamtype.DataTextField = "examname";
            ddlexamtype.DataValueField = "serialno";
            // Exam names come from the database. Final (255) is appended last, and the Select
            // prompt (0) is inserted at the top so it is the initial choice.
            ddlexamtype.DataSource = objAdmin.GetExamNames();
            ddlexamtype.DataBind();
            ddlexamtype.Items.Add(new ListItem("Final", "255"));
            ddlexamtype.Items.Insert(0, new ListItem("Select", "0"));
        }
    }

    /// <summary>
    /// The stored internal marks of a class for an exam (255 = Final): a row per student (section 0 = all), a column per
    /// subject of the semester and regulation headed by its short form; -1 shows as AB, an empty cell where nothing is stored.
    /// </summary>
    [AjaxMethod]
    public string ShowInternalMarksReport(int courseid, int branchid, int semesterid, string regulation, int examid, int sectionid)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        // Both tables are fetched before either is checked, and a null from either gives the
        // database error message.
        DataTable dtMarks = objAdmin.GetInternalMarksReport(courseid, branchid, semesterid, regulation, examid, sectionid);
        DataTable dtSubjects = objAdmin.GetSubjects(courseid, branchid, semesterid, regulation);
        if (dtMarks == null || dtSubjects == null)
            return "<span class='style24'>Sorry, database error !</span>";
        if (dtMarks.Rows.Count == 0)
            return "<span class='style24'>No internal marks</span>";
        // The heading text is taken only from the first mark row and HTML-encoded as one string
        // before ReportHead receives it.
        DataRow first = dtMarks.Rows[0];
        StringBuilder sb = new StringBuilder(General.ReportHead(HttpUtility.HtmlEncode(first["coursename"] + " - " + first["branchname"] + ", "
            + first["semestername"] + " " + first["examname"]) + " INTERNAL MARKS"));
        sb.Append("<table width='95%' cellspacing='0' cellpadding='2'><tr class='reportHeading2WithBackground'>");
        sb.Append("<td class='headcellBorder'>Sl.No</td><td class='headcellBorder' align='left'>Roll.No</td><td class='headcellBorder' align='left'>Name</td>");
        // The subject columns follow the row order of dtSubjects. The same order is used for each
        // student's cells below, so marks line up under their headings.
        foreach (DataRow drSubject in dtSubjects.Rows)
            sb.Append("<td class='headcellBorder' align='center'>" + HttpUtility.HtmlEncode(drSubject["shortform"].ToString()) + "</td>");
        sb.Append("</tr>");
        int slno = 0;
        // dtMarks has one row per student per subject. ToTable(true, ...) reduces it to distinct
        // roll number and name pairs, kept in order of first appearance.
        foreach (DataRow drStudent in dtMarks.DefaultView.ToTable(true, "rollno", "studentname").Rows)
        {
            string rollno = drStudent["rollno"].ToString();
            sb.Append("<tr><td class='cellBorder'>" + ++slno + "</td><td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(rollno)
                + "</td><td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStudent["studentname"].ToString()) + "</td>");
            foreach (DataRow drSubject in dtSubjects.Rows)
            {
                // Finds this student's mark for the subject. If two rows match, only the first is
                // used.
                DataRow[] drMark = dtMarks.Select("rollno='" + rollno + "' and subjectid=" + drSubject["subjectid"]);
                // A missing row shows as a blank cell, a stored -1 shows as "AB", and any other
                // value is shown as stored, for example 18 shows as "18".
                string mark = drMark.Length == 0 ? "&nbsp;" : Convert.ToInt32(drMark[0]["marks"]) == -1 ? "AB" : drMark[0]["marks"].ToString();
                sb.Append("<td class='cellBorder' align='center'>" + mark + "</td>");
            }
            sb.Append("</tr>");
        }
        sb.Append("</table><br/>" + General.AppendUtilityButtons(true, "_clearReport()"));
        return sb.ToString();
    }

    /// <summary>
    /// Resolves a name against the TempPhotos folder, mapped from the current request, and returns
    /// the full path only if it stays inside that folder; otherwise it returns null. The trailing
    /// separator stops a sibling such as "TempPhotos2" from passing the prefix test. A name like
    /// "..\x.xls" resolves outside the folder and gives null. A null name is treated as empty and
    /// resolves to the folder itself.
    /// </summary>
    private static string ResolveTempFile(string fileName)
    {
        string baseDir = Path.GetFullPath(HttpContext.Current.Server.MapPath("..//TempPhotos//"));
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(Path.Combine(baseDir, fileName ?? ""));
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
    }
    /// <summary>
    /// Reads a sheet with a "rollno" column first and one column per subject after it, each headed
    /// by the subject's short form.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ImportPreviousMarks(int courseid, int branchid, int markssemester, string regulation, int examid, string fileName, string sheetName)
    {
        string errormessage = "";

        #region
        if (Session["UserId"] != null)
        {
            // The session user id must fit a short. It is stored on every packed row and also
            // passed to the import.
            short loginUserId = Convert.ToInt16(Session["UserId"]);
            fileName = ResolveTempFile(fileName);

            // File.Exists is false for null, a folder or a missing file. In those cases nothing is
            // read and the method returns an empty message.
            if (File.Exists(fileName))
            {
                try
                {
                    DataTable dt = new DataTable();
                    // The connection is closed when the using block ends, before any validation or
                    // database write.
                    using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(General.GetOLEDBConnectionString(fileName)))
                    {
                        conn.Open();
                        // Brackets are removed so the name stays inside the [ ] quoting. The "$"
                        // suffix names a worksheet for the Excel OLE DB provider.
                        string safeSheetName = (sheetName ?? "").Replace("[", "").Replace("]", "");
                        System.Data.OleDb.OleDbDataAdapter dtda = new System.Data.OleDb.OleDbDataAdapter("select * from [" + safeSheetName + "$]", conn);
                        dtda.Fill(dt);
                    }
                    if (dt.Rows.Count > 0)
                    {
                        CAPAdminDAL objAdmin = new CAPAdminDAL();
                        DataTable dtsubjects = objAdmin.GetSubjects(courseid, branchid, markssemester, regulation);
                        if (dtsubjects.Rows.Count > 0)
                        {
                            #region
                            // Column 0 is not a subject. With columns rollno, M1, PHY, colcount is
                            // 2 and arrsubjects[0] and arrsubjects[1] hold the ids for M1 and PHY.
                            int colcount = dt.Columns.Count - 1;
                            int[] arrsubjects = new int[colcount];
                            for (int i = 1; i <= colcount; i++)
                            {
                                // Headers are matched by trimmed short form. The first unknown
                                // header stops the scan, and its message means nothing is
                                // imported.
                                DataRow[] drow = dtsubjects.Select("shortform='" + dt.Columns[i].ColumnName.Trim() + "'");
                                if (drow.Length > 0)
                                {
                                    arrsubjects[i - 1] = Convert.ToInt16(drow[0]["subjectid"]);
                                }
                                else
                                {
                                    errormessage = "Invalid subject short name:" + dt.Columns[i].ColumnName.Trim();
                                    break;
                                }
                            }
                            if (errormessage == "")
                            {
                                // Only StudentId, RollNo, CourseId, Batch and UserId are filled;
                                // the other columns stay null. StudentId carries the subject id,
                                // CourseId the exam id and Batch the mark.
                                DataTable dstud = new DataTable();
                                dstud.Columns.Add("StudentId", typeof(int));
                                dstud.Columns.Add("RollNo", typeof(string));
                                dstud.Columns.Add("CommitAmount", typeof(double));
                                dstud.Columns.Add("ReceiptNo", typeof(string));
                                dstud.Columns.Add("ReceiptDate", typeof(DateTime));
                                dstud.Columns.Add("PaidAmount", typeof(double));
                                dstud.Columns.Add("CourseId", typeof(byte));
                                dstud.Columns.Add("YearId", typeof(byte));
                                dstud.Columns.Add("Batch", typeof(short));
                                dstud.Columns.Add("SId", typeof(string));
                                dstud.Columns.Add("UserId", typeof(short));
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Rows with a blank roll number are skipped entirely, and
                                    // blank mark cells are skipped one by one.
                                    if (dr["rollno"].ToString().Trim() != "")
                                    {
                                        for (int i = 1; i <= colcount; i++)
                                        {
                                            string mark = dr[i].ToString().Trim().ToUpper();
                                            if (mark != "")
                                            {
                                                // The three absent spellings, compared after
                                                // upper-casing, are stored as -1, which the report
                                                // shows as "AB".
                                                if (mark == "AB" || mark == "A" || mark == "ABSENT")
                                                {
                                                    mark = "-1";
                                                }

                                                DataRow drow = dstud.NewRow();
                                                drow["StudentId"] = arrsubjects[i - 1];
                                                drow["RollNo"] = dr["rollno"].ToString().Trim();
                                                // CourseId is a byte column, so examid must lie in
                                                // 0–255; the Final value 255 is the largest that
                                                // fits.
                                                drow["CourseId"] = examid;
                                                // The mark text is converted on assignment to the
                                                // short column. Text that is not a whole number in
                                                // short range throws, and the catch below returns
                                                // that message, so nothing is imported.
                                                drow["Batch"] = mark;
                                                drow["UserId"] = loginUserId;
                                                dstud.Rows.Add(drow);//add student records
                                            }
                                        }
                                    }
                                }
                                if (dstud.Rows.Count > 0)
                                {
                                    // The data layer's return value becomes the method's message.
                                    errormessage = objAdmin.ImportPreviousInternalMarks(courseid, branchid, markssemester, loginUserId, dstud);
                                }
                                else
                                {
                                    errormessage = "No marks data in excel sheet";
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            errormessage = "No subjects data for selected branch/semester/regulation";
                        }
                    }
                    else
                    {
                        errormessage = "No data in excel sheet";
                    }
                }
                catch (Exception ex)
                {
                    // Any failure reading the sheet or importing returns the exception text as the
                    // message.
                    errormessage = ex.Message;
                }
            }
        }
        else
        {
            // "SE" tells the client the session has no user.
            errormessage = "SE";//Session expired
        }
        #endregion

        return errormessage;
    }

    #region History
    /// <summary>
    /// Reads a sheet with one row per mark and the columns "rollno", "code" and "marks". Each code
    /// is matched against the subject codes rather than the short forms.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ImportPreviousMarks_Vertical(int courseid, int branchid, int markssemester, string regulation, int examid, string fileName, string sheetName)
    {
        string errormessage = "";

        #region
        if (Session["UserId"] != null)
        {
            short loginUserId = Convert.ToInt16(Session["UserId"]);
            fileName = ResolveTempFile(fileName);

            if (File.Exists(fileName))
            {
                try
                {
                    //Reading data from excel sheet
                    DataTable dt = new DataTable();
                    using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(General.GetOLEDBConnectionString(fileName)))
                    {
                        conn.Open();
                        string safeSheetName = (sheetName ?? "").Replace("[", "").Replace("]", "");
                        System.Data.OleDb.OleDbDataAdapter dtda = new System.Data.OleDb.OleDbDataAdapter("select * from [" + safeSheetName + "$]", conn);
                        dtda.Fill(dt);
                    }
                    //Validating data from excel sheet
                    if (dt.Rows.Count > 0)
                    {
                        //Fetching subject data from database
                        CAPAdminDAL objAdmin = new CAPAdminDAL();
                        DataTable dtsubjects = objAdmin.GetSubjects(courseid, branchid, markssemester, regulation);
                        if (dtsubjects.Rows.Count > 0)
                        {
                            #region
                            if (errormessage == "")
                            {
                                #region
                                //Generating data table to store data&passing database table
                                DataTable dstud = new DataTable();
                                dstud.Columns.Add("StudentId", typeof(int));
                                dstud.Columns.Add("RollNo", typeof(string));
                                dstud.Columns.Add("CommitAmount", typeof(double));
                                dstud.Columns.Add("ReceiptNo", typeof(string));
                                dstud.Columns.Add("ReceiptDate", typeof(DateTime));
                                dstud.Columns.Add("PaidAmount", typeof(double));
                                dstud.Columns.Add("CourseId", typeof(byte));
                                dstud.Columns.Add("YearId", typeof(byte));
                                dstud.Columns.Add("Batch", typeof(short));
                                dstud.Columns.Add("SId", typeof(string));
                                dstud.Columns.Add("UserId", typeof(short));

                                // datarow counts every data row from 1, including skipped rows
                                // with a blank roll number, so "Row:3" means the third row below
                                // the header.
                                int datarow = 1;
                                foreach (DataRow dr in dt.Rows)
                                {
                                    if (dr["rollno"].ToString().Trim() != "")
                                    {
                                        // The trimmed code must match a subjectcode for the
                                        // selected course, branch, semester and regulation.
                                        DataRow[] drows = dtsubjects.Select("subjectcode='" + dr["code"].ToString().Trim() + "'");
                                        if (drows.Length > 0)
                                        {
                                            string mark = dr["marks"].ToString().Trim().ToUpper();
                                            // A blank mark skips this row without an error.
                                            if (mark != "")
                                            {
                                                if (mark == "AB" || mark == "A" || mark == "ABSENT")
                                                {
                                                    mark = "-1";
                                                }
                                                DataRow drow = dstud.NewRow();
                                                // The subject id comes from the first matching
                                                // subject row.
                                                drow["StudentId"] = drows[0]["subjectid"];
                                                drow["RollNo"] = dr["rollno"].ToString().Trim();
                                                drow["CourseId"] = examid;
                                                drow["Batch"] = mark;
                                                drow["UserId"] = loginUserId;
                                                dstud.Rows.Add(drow);//add student records
                                            }
                                        }
                                        else
                                        {
                                            // The first unknown code stops the loop. Rows
                                            // collected before it are discarded, because the
                                            // import below runs only when no message is set.
                                            errormessage = "Invalid subject code(Row:" + datarow + "):" + dr["code"].ToString();
                                            break;
                                        }
                                    }
                                    datarow++;
                                }
                                if (errormessage == "")
                                {
                                    if (dstud.Rows.Count > 0)
                                    {
                                        // The data layer's return value becomes the method's
                                        // message, as in the column-per-subject import.
                                        errormessage = objAdmin.ImportPreviousInternalMarks(courseid, branchid, markssemester, loginUserId, dstud);
                                    }
                                    else
                                    {
                                        errormessage = "No marks data in excel sheet";
                                    }
                                }
                                #endregion
                            }
                            #endregion
                        }
                        else
                        {
                            errormessage = "No subjects data for selected branch/semester/regulation";
                        }
                    }
                    else
                    {
                        errormessage = "No data in excel sheet";
                    }
                }
                catch (Exception ex)
                {
                    errormessage = ex.Message;
                }
            }
        }
        else
        {
            errormessage = "SE";//Session expired
        }
        #endregion

        return errormessage;
    }
    #endregion
}

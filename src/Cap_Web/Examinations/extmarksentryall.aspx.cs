/*
 * Imports external exam marks or grades for every branch of one course from an uploaded Excel
 * sheet, then saves them one course, branch and batch group at a time. Page_Load only fills the
 * year drop-down. The Ajax method ImportAllBranchesData does the work: it reads the sheet through
 * OLE DB, adds student and subject details from CAPAdminDAL to each row, and rejects the whole
 * sheet if any row fails to match. Otherwise it writes each group's marks and supply entries and,
 * for regular exams, rebuilds the per-section faculty analysis through SaveAnalysis (marks) or
 * SaveAnalysis_Grade (grades). Every outcome is returned as HTML table rows rather than thrown.
 */
#region NameSpaces

using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Data.OleDb;
using System.IO;

#endregion NameSpaces

public partial class Examinations_extmarksentryall : System.Web.UI.Page
{
    #region Variables

    /// <summary>
    /// Data-access object shared by all methods of the page. Each method that uses it assigns a new
    /// instance before its first call. SaveAnalysis and SaveAnalysis_Grade replace the field while
    /// ImportAllBranchesData is still looping over groups, so later groups in that loop use the
    /// replacement.
    /// </summary>
    private CAPAdminDAL objAdmin = null;

    #endregion Variables

    #region Events

    #region PageLoad

    /// <summary>
    /// On the first request, fills ddlyear with a "-Year-" placeholder (value 0), then the current
    /// year, then every earlier batch year in descending order. Ajax registration runs on every
    /// request.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering the page type lets client script call the members marked [Ajax.AjaxMethod],
        // postbacks included.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_extmarksentryall));
        if (!IsPostBack)
        {
            // The year comes from Indian time rather than server UTC, so near midnight the list
            // starts from the year as it stands in India.
            int currentYear = General.ConvertUTCTimeToIndianTime().Year;
            ddlyear.Items.Add(new ListItem("-Year-", "0"));
            objAdmin = new CAPAdminDAL();
            DataTable dtYears = objAdmin.GetBatches(0);
            // Only batches strictly below the current year are taken, because the current year is
            // added separately on the next line, whether or not it is a batch. If the current year
            // is Y and batches Y-2 to Y+1 exist, the list reads -Year-, Y, Y-1, Y-2; Y+1 is left
            // out.
            DataRow[] drrYears = dtYears.Select("batch<" + currentYear, "batch desc");
            ddlyear.Items.Add(new ListItem(currentYear.ToString(), currentYear.ToString()));

            foreach (DataRow drrYear in drrYears)
            {
                ddlyear.Items.Add(new ListItem(drrYear["batch"].ToString(), drrYear["batch"].ToString()));
            }
        }
    }

    #endregion PageLoad

    #endregion Events

    #region Ajax Methods

    /// <summary>
    /// Imports the named sheet of an uploaded workbook for the given course and semester. It
    /// returns an HTML string that starts with an opening table tag, followed by one row per
    /// message: lookup errors, per-group failures or per-group successes. heldMonth, heldYear and
    /// examtype identify the exam sitting. examtype must be a single character, because it is later
    /// parsed with char.Parse and Convert.ToChar.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ImportAllBranchesData(int courseid, int marksSemester, string fileName, string sheetName,
        int heldMonth, int heldYear, string examtype)
    {
        // Collects success messages as well as errors; it is the method's only output.
        StringBuilder sbErrors = new StringBuilder();

        sbErrors.Append("<table>");
        try
        {
            // Only the file-name part of the client-supplied name is kept and mapped under
            // TempPhotos. This mapped path is also what the finally block deletes.
            fileName = HttpContext.Current.Server.MapPath("..//TempPhotos//" + Path.GetFileName(fileName));
            string connectionString = General.GetOLEDBConnectionString(fileName);
            DataTable dt = new DataTable();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                conn.Open();
                // Removing "]" keeps the sheet name inside the bracketed identifier. The "$"
                // suffix addresses a worksheet in Excel OLE DB queries. A null sheet name becomes
                // empty, giving "[$]".
                string query = "Select * From [" + (sheetName ?? string.Empty).Replace("]", string.Empty) + "$]";
                OleDbDataAdapter adapter = new OleDbDataAdapter(query, conn);
                adapter.SelectCommand.CommandText = query;
                // Columns are read by name later: rollno and subject always, then either grade or
                // imarks/emarks. DataTable column lookup ignores case.
                adapter.Fill(dt);
            }
            if (dt.Rows.Count > 0)
            {
                objAdmin = new CAPAdminDAL();
                // Expects at least two tables. Table 0 is students (rollno, studentid, courseid,
                // branchid, acadamicbatch, regulation). Table 1 is subjects (subjectcode,
                // branchid, regulation, subjectid, pass and max marks, credits).
                DataSet dsStudents = objAdmin.GetStudentsToImportUniversityMarks(courseid, marksSemester);
                if (dsStudents != null && dsStudents.Tables.Count >= 2)
                {
                    DataTable dtStudents = dsStudents.Tables[0];
                    DataTable dtSubjects = dsStudents.Tables[1];
                    if (dtStudents.Rows.Count > 0)
                    {
                        if (dtSubjects.Rows.Count > 0)
                        {
                            // 'M' when the sheet has an EMarks column, 'G' when it has a grade
                            // column, otherwise '-'. Only 'G' is tested later, so any other sheet
                            // takes the marks path and must have imarks and emarks columns.
                            char marksOrGrades = '-';
                            if (dt.Columns.Contains("EMarks"))
                            {
                                marksOrGrades = 'M';
                            }
                            else if (dt.Columns.Contains("grade"))
                            {
                                marksOrGrades = 'G';
                            }
                            // These columns receive looked-up values for each sheet row, so
                            // grouping, filtering and saving below work from dt alone. The narrow
                            // types (byte, short) make any out-of-range value throw on assignment.
                            dt.Columns.Add("studentid", typeof(int));
                            dt.Columns.Add("courseid", typeof(byte));
                            dt.Columns.Add("branchid", typeof(short));
                            dt.Columns.Add("batch", typeof(short));
                            dt.Columns.Add("subjectid", typeof(short));
                            dt.Columns.Add("totalintmaxmarks", typeof(short));
                            dt.Columns.Add("totalintpassmarks", typeof(short));
                            dt.Columns.Add("extmaxmarks", typeof(short));
                            dt.Columns.Add("extpassmarks", typeof(short));
                            dt.Columns.Add("totalmaxmarks", typeof(short));
                            dt.Columns.Add("totalpassmarks", typeof(short));
                            dt.Columns.Add("credits", typeof(byte));

                            // Counts every DataTable row, including skipped blank and header rows,
                            // so messages point to the row's position in the read data.
                            int rowNo = 1;
                            bool isDataValid = true;
                            foreach (DataRow drr in dt.Rows)
                            {
                                // Cells may contain line breaks, so Environment.NewLine pairs are
                                // removed before trimming.
                                string rollNo = drr["rollno"].ToString().Replace(Environment.NewLine, "").Trim();
                                // Blank roll numbers and repeated header rows (roll number reading
                                // "htno" in any case) are not validated. They get courseid 0
                                // instead, which later keeps them out of every save group.
                                if (rollNo != string.Empty && rollNo.ToLower() != "htno")
                                {
                                    string subjectCode = drr["subject"].ToString().Replace(Environment.NewLine, "").Trim();

                                    #region getStudents

                                    // Single quotes are doubled to form a valid DataTable.Select
                                    // string literal. If a roll number matches several students,
                                    // only the first is used.
                                    DataRow[] drrStudents = dtStudents.Select("rollno='" + rollNo.Replace("'", "''") + "'");

                                    drr["rollno"] = rollNo;
                                    // Stays 0 unless both the student and the subject are found,
                                    // which sends the row into the subject error below.
                                    int subjectid = 0;

                                    if (drrStudents.Length > 0)
                                    {
                                        drr["studentid"] = drrStudents[0]["studentid"];
                                        drr["courseid"] = drrStudents[0]["courseid"];
                                        drr["branchid"] = drrStudents[0]["branchid"];
                                        drr["batch"] = drrStudents[0]["acadamicbatch"];
                                        // Subject codes are resolved within the student's own
                                        // branch and regulation. The same code can therefore map
                                        // to different subject ids for students of different
                                        // branches or regulations.
                                        DataRow[] drrSubjects = dtSubjects.Select("subjectcode='" + subjectCode.Replace("'", "''")
                                            + "' and branchid=" + drrStudents[0]["branchid"].ToString()
                                            + " and regulation='" + drrStudents[0]["regulation"].ToString() + "'");
                                        if (drrSubjects.Length > 0)
                                        {
                                            subjectid = Convert.ToInt16(drrSubjects[0]["subjectid"]);
                                            drr["subjectid"] = subjectid;
                                            drr["totalintmaxmarks"] = drrSubjects[0]["totalintmaxmarks"];
                                            drr["totalintpassmarks"] = drrSubjects[0]["totalintpassmarks"];
                                            drr["extmaxmarks"] = drrSubjects[0]["extmaxmarks"];
                                            drr["extpassmarks"] = drrSubjects[0]["extpassmarks"];
                                            drr["totalmaxmarks"] = drrSubjects[0]["totalmaxmarks"];
                                            drr["totalpassmarks"] = drrSubjects[0]["totalpassmarks"];
                                            drr["credits"] = drrSubjects[0]["credits"];
                                        }
                                    }
                                    else
                                    {
                                        sbErrors.Append("<tr><td align='left'>Row.No:" + rowNo + "=>Roll.No:" + HttpUtility.HtmlEncode(rollNo) + " doesn't exist</td></tr>");
                                        isDataValid = false;
                                    }

                                    // Also fires when the student was not found, so an unknown
                                    // roll number produces two messages: one for the roll number
                                    // and one for the subject code.
                                    if (subjectid == 0)
                                    {
                                        isDataValid = false;
                                        sbErrors.Append("<tr><td align='left'>Row.No:" + rowNo + "=>Subject Code:" + HttpUtility.HtmlEncode(subjectCode) + " doesn't exist</td></tr>");
                                    }

                                    #endregion getStudents
                                }
                                else
                                {
                                    drr["courseid"] = 0;
                                }
                                rowNo += 1;
                            }
                            // Validation runs over all rows before anything is saved, so every bad
                            // row is reported together. If even one row is invalid, nothing from
                            // the sheet is saved.
                            dt.AcceptChanges();
                            if (isDataValid)
                            {
                                #region save marks

                                DataView dvStudents = dt.DefaultView;
                                // One row per distinct course, branch and batch group. Skipped
                                // rows form a group with courseid 0 and null branch and batch,
                                // which the "courseid>0" filter below removes.
                                DataTable dtFilteredStudents = dvStudents.ToTable(true, "courseid", "branchid", "batch");
                                // Distinct subject ids per group, used later to limit the
                                // supply-marks delete to this sheet's subjects.
                                DataTable dtFilteredsSubjects = dvStudents.ToTable(true, "courseid", "branchid", "batch", "subjectid");
                                DataRow[] drrStudents = dtFilteredStudents.Select("courseid>0");
                                // The newest batch in the sheet; aggregates in Compute ignore null
                                // batches. With examtype "R" and groups for batches B and B-1,
                                // batch B is saved as 'R' and batch B-1 as 'S'.
                                object oMaximumbatch = dtFilteredStudents.Compute("max(batch)", string.Empty);
                                int maxBatch = (oMaximumbatch != null
                                    && oMaximumbatch != DBNull.Value) ? Convert.ToInt16(oMaximumbatch) : 0;

                                // Each group is fetched, saved and reported on its own. A failing
                                // group adds a message and the loop moves on; groups already saved
                                // stay saved.
                                foreach (DataRow drrStudent in drrStudents)
                                {
                                    char examSystem = '-';
                                    int batch = Convert.ToInt16(drrStudent["batch"]);

                                    // The exam system is looked up by the courseid parameter and
                                    // the group's batch. 'M' later selects marks-based analysis;
                                    // any other value selects grade analysis. No row leaves '-',
                                    // and the group is skipped with a message.
                                    DataTable dtExamSystem = objAdmin.GetBatchRegulationAnExamSystem(courseid, batch);
                                    if (dtExamSystem != null && dtExamSystem.Rows.Count > 0)
                                    {
                                        examSystem = Convert.ToChar(dtExamSystem.Rows[0]["examsystem"]);
                                    }

                                    if (examSystem != '-')
                                    {
                                        int branchId = Convert.ToInt16(drrStudent["branchid"]);

                                        // Records the held month and year for this batch before
                                        // the marks are fetched, so the held serial number looked
                                        // up below can match it. An empty string means success.
                                        // char.Parse throws unless examtype is exactly one
                                        // character, which ends the whole import in the catch
                                        // block.
                                        string errMsg = objAdmin.SaveExamHeldMonthYear(courseid, batch, marksSemester,
                                            char.Parse(examtype), heldMonth, heldYear);
                                        if (errMsg == string.Empty)
                                        {
                                            #region get students marks

                                            string tableName = string.Empty;

                                            // tableName is filled through ref with the marks table
                                            // for this group. It is used in the delete statement
                                            // and, with "Marks" replaced, for the analysis table.
                                            // The -1 and 0 arguments are passed as they stand.
                                            DataSet dsMarks = objAdmin.GetExamRegisteredStudents(courseid, branchId,
                                                -1, 0, marksSemester, ref tableName, batch, examSystem);
                                            if (dsMarks != null && dsMarks.Tables.Count >= 4)
                                            {
                                                // Table 3 holds existing marks rows for the
                                                // registered students. Table 4 holds held-exam
                                                // details with examtype, heldmonth, heldyear and
                                                // heldserialno.
                                                DataTable dtMarks = dsMarks.Tables[3];
                                                DataTable dtExamDetails = dsMarks.Tables[4];
                                                int heldSerialNo = 0;

                                                // Finds the serial number of the sitting saved
                                                // above. A serial number of 0 (no match) stops this
                                                // group with a "No held details" message.
                                                DataRow[] drrHeld = dtExamDetails.Select("examtype='" + examtype.Replace("'", "''")
                                                                + "' and heldmonth=" + heldMonth + " and heldyear=" + heldYear);
                                                if (drrHeld.Length > 0)
                                                {
                                                    heldSerialNo = Convert.ToInt32(drrHeld[0]["heldserialno"]);
                                                }

                                                if (heldSerialNo > 0)
                                                {
                                                    #region save Data

                                                    // Failed subjects for this group go here, and are
                                                    // written to the supply marks table together with
                                                    // the marks.
                                                    DataTable dtSupply = new DataTable();
                                                    dtSupply.Columns.Add("StudentId", typeof(int));
                                                    dtSupply.Columns.Add("SubjectId", typeof(short));
                                                    dtSupply.Columns.Add("MarksObtained", typeof(short));
                                                    dtSupply.Columns.Add("held_serialno", typeof(int));

                                                    // Only examtype "R" is split by batch: the newest
                                                    // batch in the sheet keeps 'R' and older batches
                                                    // become 'S'. Any other examtype is used as given.
                                                    char examType = '-';
                                                    if (examtype == "R")
                                                    {
                                                        examType = maxBatch == batch ? 'R' : 'S';
                                                    }
                                                    else
                                                    {
                                                        examType = Convert.ToChar(examtype);
                                                    }
                                                    // Takes the group's sheet rows. The filter uses the
                                                    // courseid parameter, so rows whose student record
                                                    // carries a different course id are not saved here.
                                                    DataRow[] drrFilteredStudents = dt.Select("courseid=" + courseid + " and branchid=" + branchId +
                                                            " and batch=" + batch);
                                                    foreach (DataRow drrFilteredStudent in drrFilteredStudents)
                                                    {
                                                        // An existing marks row for this student and subject
                                                        // is updated in place ('U'). Otherwise a new row is
                                                        // built ('N') and added only after all its values
                                                        // are set.
                                                        DataRow[] drrMarks = dtMarks.Select("studentid="
                                                            + drrFilteredStudent["studentid"].ToString() +
                                                            " and subjectid=" + drrFilteredStudent["subjectid"].ToString());
                                                        DataRow drrMark = null;
                                                        char action = '-';
                                                        if (drrMarks.Length == 0)
                                                        {
                                                            drrMark = dtMarks.NewRow();
                                                            drrMark["StudentId"] = drrFilteredStudent["studentid"];
                                                            drrMark["SubjectId"] = drrFilteredStudent["subjectid"];
                                                            drrMark["SemesterId"] = marksSemester;
                                                            action = 'N';
                                                        }
                                                        else
                                                        {
                                                            drrMark = drrMarks[0];
                                                            action = 'U';
                                                        }

                                                        // A failing subject keeps credits 0. Credits are
                                                        // copied from the subject only on a pass.
                                                        double credits = 0;
                                                        char result = '-';
                                                        int imarks = 0;
                                                        int emarks = 0;
                                                        if (marksOrGrades == 'G')
                                                        {
                                                            // Grades F, AB and ABSENT (after trim and
                                                            // upper-casing) fail. Every other value, an empty
                                                            // grade included, passes and earns the subject's
                                                            // credits.
                                                            string grade = drrFilteredStudent["grade"].ToString().Trim().ToUpper();

                                                            #region gradeCheking

                                                            if (grade != "F" && grade != "AB" && grade != "ABSENT")
                                                            {
                                                                credits = Convert.ToDouble(drrFilteredStudent["credits"]);
                                                                result = 'P';
                                                            }
                                                            else
                                                            {
                                                                result = 'F';
                                                            }

                                                            // Stored grades are cut to two characters, so
                                                            // "ABSENT" is stored as "AB".
                                                            grade = grade.Length > 2 ? grade.Substring(0, 2) : grade;
                                                            drrMark["Grade"] = grade;

                                                            #endregion gradeCheking
                                                        }
                                                        else
                                                        {
                                                            #region marksCheking

                                                            // Mark codes: an empty cell becomes -2, "ab" or
                                                            // "absent" becomes -1, anything else goes through
                                                            // Convert.ToInt16. Non-numeric text throws and ends
                                                            // the whole import in the catch block.
                                                            string marks = drrFilteredStudent["imarks"].ToString().Trim().ToLower();
                                                            imarks = 0;
                                                            emarks = 0;
                                                            if (marks == string.Empty)
                                                            {
                                                                imarks = -2;
                                                            }
                                                            else if (marks == "ab" || marks == "absent")
                                                            {
                                                                imarks = -1;
                                                            }
                                                            else
                                                            {
                                                                imarks = Convert.ToInt16(marks);
                                                            }
                                                            marks = drrFilteredStudent["emarks"].ToString().Trim().ToLower();
                                                            if (marks == string.Empty)
                                                            {
                                                                emarks = -2;
                                                            }
                                                            else if (marks == "ab" || marks == "absent")
                                                            {
                                                                emarks = -1;
                                                            }
                                                            else
                                                            {
                                                                emarks = Convert.ToInt16(marks);
                                                            }
                                                            drrMark["IMarks"] = imarks;
                                                            drrMark["EMarks"] = emarks;

                                                            // Pass limits come from the subject row copied onto
                                                            // this sheet row during validation.
                                                            short totalIntPassmarks = Convert.ToInt16(drrFilteredStudent["totalintpassmarks"]);
                                                            short totalExtPassMarks = Convert.ToInt16(drrFilteredStudent["extpassmarks"]);
                                                            short totalPassMarks = Convert.ToInt16(drrFilteredStudent["totalpassmarks"]);

                                                            // Only non-negative parts are added, so blank and
                                                            // absent count as 0. imarks 18 with emarks -1 gives
                                                            // 18.
                                                            int totalintmarks = (imarks >= 0 ? imarks : 0) + (emarks >= 0 ? emarks : 0);

                                                            // Fails when a present internal mark is below the
                                                            // internal pass mark, when a present external mark
                                                            // is below the external pass mark, or when the total
                                                            // is below the total pass mark. A blank (-2) skips
                                                            // its own part's check; absent (-1) does not. With
                                                            // pass marks 10/24/40: imarks 25 and emarks 20 fail
                                                            // on 20<24, while imarks -2 and emarks 45 pass on
                                                            // 45≥24 and 45≥40.
                                                            if ((imarks != -2 && imarks < totalIntPassmarks)
                                                                || (emarks != -2 && emarks < totalExtPassMarks)
                                                                || totalintmarks < totalPassMarks)
                                                            {
                                                                result = 'F';
                                                            }
                                                            else
                                                            {
                                                                result = 'P';
                                                                credits = Convert.ToDouble(drrFilteredStudent["credits"]);
                                                            }

                                                            #endregion marksCheking
                                                        }

                                                        drrMark["credits"] = credits;
                                                        drrMark["result"] = result;
                                                        // The same held serial number is stamped on new and
                                                        // updated rows alike.
                                                        drrMark["held_serialno"] = heldSerialNo;

                                                        if (action == 'N')
                                                        {
                                                            dtMarks.Rows.Add(drrMark);
                                                        }
                                                        // For a fail, MarksObtained holds the external mark
                                                        // when the exam system is 'M', otherwise -3. On the
                                                        // grade path emarks is never set, so it would be 0.
                                                        if (result == 'F')
                                                        {
                                                            DataRow drrsupply = dtSupply.NewRow();
                                                            drrsupply["Studentid"] = drrFilteredStudent["studentid"];
                                                            drrsupply["SubjectId"] = drrFilteredStudent["subjectid"];
                                                            drrsupply["MarksObtained"] = examSystem == 'M' ? emarks : -3;
                                                            drrsupply["held_serialno"] = heldSerialNo;
                                                            dtSupply.Rows.Add(drrsupply);
                                                        }
                                                    }

                                                    // Afterwards every row, new or updated, reports
                                                    // RowState Unchanged when the table is handed to
                                                    // SaveExternalMarks.
                                                    dtMarks.AcceptChanges();

                                                    // Builds two delete statements in one string. The
                                                    // first clears this semester's rows from the marks
                                                    // table. The second clears supply marks for this
                                                    // held serial number, limited to the group's
                                                    // subjects, for example "SubjectId In(0,12,15)". The
                                                    // leading 0 keeps the list valid when no subject ids
                                                    // are appended.
                                                    StringBuilder sbQueries = new StringBuilder();
                                                    sbQueries.Append("Delete From " + tableName + " Where SemesterId=" + marksSemester +
                                                        " Delete From tblSupplyMarks Where ");
                                                    sbQueries.Append(" held_serialno=" + heldSerialNo);
                                                    sbQueries.Append(" And SubjectId In(0");
                                                    DataRow[] drrSubjectIds = dtFilteredsSubjects.Select("courseid=" + courseid +
                                                        " and branchid=" + branchId + " and batch=" + batch);
                                                    foreach (DataRow drrSubjectid in drrSubjectIds)
                                                    {
                                                        sbQueries.Append("," + drrSubjectid["subjectid"].ToString());
                                                    }
                                                    sbQueries.Append(")");
                                                    // An empty marks table saves nothing and reports an
                                                    // error for this group.
                                                    if (dtMarks.Rows.Count > 0)
                                                    {
                                                        // Only regular-exam groups ('R') that saved cleanly
                                                        // get their analysis rebuilt. Exam system 'M' uses
                                                        // marks-based statistics and every other system uses
                                                        // grade-based statistics.
                                                        errMsg = objAdmin.SaveExternalMarks(dtMarks, dtSupply,
                                                        tableName, sbQueries.ToString(), examType, batch);
                                                        //Save Analysis
                                                        if (examType == 'R' && errMsg == string.Empty)
                                                        {
                                                            if (examSystem == 'M')
                                                            {
                                                                errMsg = SaveAnalysis(courseid, branchId,
                                                                    -1, marksSemester, batch);
                                                            }
                                                            else
                                                            {
                                                                errMsg = SaveAnalysis_Grade(courseid, branchId,
                                                                    -1, marksSemester, batch);
                                                            }
                                                        }
                                                        // Each message ends with the group's course, branch
                                                        // and batch so results for several groups can be
                                                        // told apart.
                                                        if (errMsg != string.Empty)
                                                        {
                                                            sbErrors.Append("<tr><td align='left'>" + errMsg + "("
                                                   + courseid + "," + branchId + "," + batch + ")" + "</td></tr>");
                                                        }
                                                        else
                                                        {
                                                            sbErrors.Append("<tr><td align='left'>Marks are imported successfully"
                                                               + "(" + errMsg + "(" + courseid + "," + branchId
                                                   + "," + batch + ")" + "</td></tr>");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        sbErrors.Append("<tr><td align='left'>Error while add marks...</td></tr>");
                                                    }

                                                    #endregion save Data
                                                }
                                                else
                                                {
                                                    sbErrors.Append("<tr><td align='left'>No held details("
                                                    + courseid + ", " + branchId + "," + batch + ")" + "</td></tr>");
                                                }
                                            }
                                            else
                                            {
                                                isDataValid = false;
                                                sbErrors.Append("<tr><td align='left'>Error while getting marks data("
                                                    + courseid + ", " + branchId + "," + batch + ")" + "</td></tr>");
                                            }

                                            #endregion get students marks
                                        }
                                        else
                                        {
                                            isDataValid = false;
                                            sbErrors.Append("<tr><td align='left'>Error while save exam held details:" + errMsg
                                                + "(" + courseid + ", " + branchId + "," + batch + ")" + "</td></tr>");
                                        }
                                    }
                                    else
                                    {
                                        sbErrors.Append("<tr><td align='left'>No exam system(marks or grade) for(" + courseid + ", " + batch + ")"
                                            + "</td></tr>");
                                    }
                                }

                                #endregion save marks
                            }
                        }
                        else
                        {
                            sbErrors.Append("<tr><td align='left'>No subjects data</td></tr>");
                        }
                    }
                    else
                    {
                        sbErrors.Append("<tr><td align='left'>No students data</td></tr>");
                    }
                }
                else
                {
                    sbErrors.Append("<tr><td align='left'>Error while getting students data</td></tr>");
                }
            }
            else
            {
                sbErrors.Append("<tr><td align='left'>No marks data in excel sheet</td></tr>");
            }
        }
        catch (Exception ex)
        {
            // The exception text is HTML-encoded before going into the markup. Groups saved before
            // the exception stay saved, and remaining groups are not processed.
            sbErrors.Append("<tr><td align='left'>Error:" + HttpUtility.HtmlEncode(ex.Message) + "</td></tr>");
        }
        finally
        {
            // Runs on success, failure or exception alike, so the uploaded workbook does not
            // remain in TempPhotos after the call.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
        return sbErrors.ToString();
    }

    /// <summary>
    /// Rebuilds the faculty analysis for a marks-based batch: one row per section and subject, with
    /// registered, attended and passed counts and the highest, lowest and average totals. Table 0
    /// maps students to SectionId, table 1 holds per-subject results (EMarks, Total, result), table
    /// 2 holds subjects and table 5 holds faculty. Returns an empty string on success, otherwise a
    /// message; exceptions are turned into the message.
    /// </summary>
    private string SaveAnalysis(int courseId, int branchId, int semesterId, int marksSemester, int batch)
    {
        string errMsg = string.Empty;
        try
        {
            objAdmin = new CAPAdminDAL();
            string tableName = string.Empty;
            DataSet dsMarks = objAdmin.GetExternalMarks(courseId, branchId, marksSemester,
                semesterId, true, ref tableName, batch);

            if (dsMarks != null)
            {
                DataTable dtMarks = dsMarks.Tables[0];
                DataTable dtResults = dsMarks.Tables[1];
                DataTable dtSubjects = dsMarks.Tables[2];
                DataTable dtFaculty = dsMarks.Tables[5];

                DataView dv = dtMarks.DefaultView;

                // Sections are taken from the students' marks rows, not from the results.
                DataTable dtSections = dv.ToTable(true, "SectionId");

                DataTable dtsaveTable = new DataTable();
                dtsaveTable.Columns.Add("SemesterId", typeof(byte));
                dtsaveTable.Columns.Add("SectionId", typeof(byte));
                dtsaveTable.Columns.Add("SubjectName", System.Type.GetType("System.String"));
                dtsaveTable.Columns.Add("Faculty", System.Type.GetType("System.String"));
                dtsaveTable.Columns.Add("NoOfReg", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("NoOfAttend", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("NoOfPass", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("HighMark", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("facultyid", typeof(short));
                dtsaveTable.Columns.Add("subjectid", typeof(short));
                dtsaveTable.Columns.Add("minmarks", typeof(short));
                dtsaveTable.Columns.Add("avgmarks", typeof(short));
                dtsaveTable.Columns.Add("maxobtainedgrade", typeof(string));

                // Results carry no section, so each student's SectionId is copied onto all of that
                // student's result rows. This lets every count below be filtered by section.
                dtResults.Columns.Add("SectionId", typeof(byte));

                foreach (DataRow drr in dtMarks.Rows)
                {
                    DataRow[] drrResults = dtResults.Select("StudentId='" + drr["StudentId"].ToString() + "'");

                    foreach (DataRow drrResult in drrResults)
                    {
                        drrResult["SectionId"] = drr["SectionId"];
                    }
                }

                dtResults.AcceptChanges();

                DataView dvTmpResults = dtResults.DefaultView;
                // Every section is crossed with every subject found in the results. A pair whose
                // subject is missing from table 2 is skipped; a pair with no students still gets a
                // row with zero counts.
                DataTable dtSubjectIds = dvTmpResults.ToTable(true, "SubjectId");
                foreach (DataRow drrSection in dtSections.Rows)
                {
                    int sectionid = Convert.ToInt16(drrSection["SectionId"]);
                    foreach (DataRow drrSubjectid in dtSubjectIds.Rows)
                    {
                        DataRow[] drrSubjects = dtSubjects.Select("SubjectId=" + drrSubjectid["SubjectId"].ToString());
                        int subjectid = Convert.ToInt16(drrSubjectid["SubjectId"]);
                        if (drrSubjects.Length > 0)
                        {
                            DataRow drrsave = dtsaveTable.NewRow();
                            string subjectname = drrSubjects[0]["ShortForm"].ToString();
                            string facultyName = "-";
                            int facultyId = 0;
                            // Faculty are matched on the SectionName column equal to the numeric
                            // section id. Without a match the row keeps "-" and faculty id 0.
                            DataRow[] drrFacultys = dtFaculty.Select("SubjectId=" + subjectid.ToString()
                                + " And SectionName=" + sectionid);
                            if (drrFacultys.Length > 0)
                            {
                                facultyId = Convert.ToInt16(drrFacultys[0]["employeeid"]);
                                facultyName = drrFacultys[0]["EmployeeName"].ToString();
                            }
                            drrsave["SemesterId"] = marksSemester;
                            drrsave["SectionId"] = sectionid;
                            drrsave["SubjectName"] = subjectname;
                            drrsave["Faculty"] = facultyName;
                            // Registered means EMarks is present and not -2 (blank). Attended
                            // additionally excludes -1 (absent).
                            DataRow[] drrReg = dtResults.Select("EMarks Is Not Null And EMarks<>-2 And  SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["NoOfReg"] = drrReg.Length;
                            DataRow[] drrAttend = dtResults.Select("EMarks Is Not Null And EMarks<>-2 And EMarks<>-1 And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["NoOfAttend"] = drrAttend.Length;
                            // Average is the sum of Total over rows with EMarks above 0, divided
                            // by the attended count. Attendees with EMarks 0 are counted in the
                            // divisor but not in the sum: totals 60, 70 and 80 plus one such
                            // attendee give 210/4.
                            object ob = dtResults.Compute("sum(total)", "emarks is not null and emarks>0 and sectionid=" + sectionid
                                + " and subjectid=" + subjectid);
                            if (ob != null && ob != DBNull.Value)
                            {
                                drrsave["avgmarks"] = Convert.ToDouble(ob) / drrAttend.Length;
                            }

                            // Pass count relies on the stored result letter, not on recomputed
                            // marks.
                            DataRow[] drrPass = dtResults.Select("EMarks Is Not Null And result='P' And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["NoOfPass"] = drrPass.Length;

                            // Highest and lowest totals consider registered rows only. Both are
                            // left null when there are none.
                            ob = dtResults.Compute("Max(Total)", "EMarks Is Not Null and emarks<>-2 And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            if (ob != null && ob != DBNull.Value)
                            {
                                drrsave["HighMark"] = ob;
                            }

                            drrsave["facultyid"] = facultyId;
                            drrsave["subjectid"] = drrSubjectid["subjectid"];

                            ob = dtResults.Compute("min(Total)", "EMarks Is Not Null and emarks<>-2 And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            if (ob != null && ob != DBNull.Value)
                            {
                                drrsave["minmarks"] = ob;
                            }
                            dtsaveTable.Rows.Add(drrsave);
                        }
                    }
                }
                // The analysis table name comes from the marks table name with "Marks" replaced by
                // "FAnalysis".
                tableName = tableName.Replace("Marks", "FAnalysis");
                errMsg = objAdmin.SaveFacultyAnalysys(dtsaveTable, tableName, marksSemester, 0);
            }
            else
            {
                errMsg = "Error when save faculty analysis";
            }
        }
        catch (Exception ex)
        {
            errMsg = "Erro when save analysis :" + ex.Message;
        }
        return errMsg;
    }

    /// <summary>
    /// Grade-based counterpart of SaveAnalysis with the same output layout and the same section
    /// mapping. Counts come from the grade column: AB counts as not attended, and F or AB as not
    /// passed. HighMark holds the number of students with the top grade, and maxobtainedgrade holds
    /// the most frequent passing grade.
    /// </summary>
    private string SaveAnalysis_Grade(int courseId, int branchId, int semesterId, int marksSemester, int batch)
    {
        string errMsg = string.Empty;
        try
        {
            objAdmin = new CAPAdminDAL();
            string tableName = string.Empty;
            DataSet dsMarks = objAdmin.GetExternalMarks(courseId, branchId, marksSemester,
                semesterId, true, ref tableName, batch);

            if (dsMarks != null && dsMarks.Tables.Count >= 5)
            {
                DataTable dtMarks = dsMarks.Tables[0];
                DataTable dtResults = dsMarks.Tables[1];
                DataTable dtSubjects = dsMarks.Tables[2];
                DataTable dtFaculty = dsMarks.Tables[5];

                DataView dv = dtMarks.DefaultView;

                DataTable dtSections = dv.ToTable(true, "SectionId");

                // The grade scale is chosen by the regulation of the first subject row. With no
                // subjects the regulation stays empty.
                string regulation = string.Empty;
                if (dtSubjects.Rows.Count > 0)
                {
                    regulation = dtSubjects.Rows[0]["regulation"].ToString();
                }

                DataTable dtGrades = objAdmin.GetExternalGrades(courseId, regulation);
                // Pass grades are those with positive grade points, ordered best first. Element 0
                // is the top grade used for HighMark.
                DataRow[] drrPassGrades = dtGrades.Select("gradepoints>0", "gradepoints desc");

                DataTable dtsaveTable = new DataTable();
                dtsaveTable.Columns.Add("SemesterId", typeof(byte));
                dtsaveTable.Columns.Add("SectionId", typeof(byte));
                dtsaveTable.Columns.Add("SubjectName", System.Type.GetType("System.String"));
                dtsaveTable.Columns.Add("Faculty", System.Type.GetType("System.String"));
                dtsaveTable.Columns.Add("NoOfReg", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("NoOfAttend", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("NoOfPass", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("HighMark", System.Type.GetType("System.Int16"));
                dtsaveTable.Columns.Add("facultyid", typeof(short));
                dtsaveTable.Columns.Add("subjectid", typeof(short));
                dtsaveTable.Columns.Add("minmarks", typeof(short));
                dtsaveTable.Columns.Add("avgmarks", typeof(short));
                dtsaveTable.Columns.Add("maxobtainedgrade", typeof(string));

                dtResults.Columns.Add("SectionId", typeof(byte));

                foreach (DataRow drr in dtMarks.Rows)
                {
                    DataRow[] drrResults = dtResults.Select("StudentId='" + drr["StudentId"].ToString() + "'");

                    foreach (DataRow drrResult in drrResults)
                    {
                        drrResult["SectionId"] = drr["SectionId"];
                    }
                }

                dtResults.AcceptChanges();

                DataView dvTmpResults = dtResults.DefaultView;
                DataTable dtSubjectIds = dvTmpResults.ToTable(true, "SubjectId");
                foreach (DataRow drrSection in dtSections.Rows)
                {
                    int sectionid = Convert.ToInt16(drrSection["SectionId"]);
                    foreach (DataRow drrSubjectid in dtSubjectIds.Rows)
                    {
                        DataRow[] drrSubjects = dtSubjects.Select("SubjectId=" + drrSubjectid["SubjectId"].ToString());
                        int subjectid = Convert.ToInt16(drrSubjectid["SubjectId"]);
                        if (drrSubjects.Length > 0)
                        {
                            DataRow drrsave = dtsaveTable.NewRow();
                            string subjectname = drrSubjects[0]["ShortForm"].ToString();
                            string facultyName = "-";
                            int facultyId = 0;
                            DataRow[] drrFacultys = dtFaculty.Select("SubjectId=" + subjectid.ToString()
                                + " And SectionName=" + sectionid);
                            if (drrFacultys.Length > 0)
                            {
                                facultyId = Convert.ToInt16(drrFacultys[0]["employeeid"]);
                                facultyName = drrFacultys[0]["EmployeeName"].ToString();
                            }
                            drrsave["SemesterId"] = marksSemester;
                            drrsave["SectionId"] = sectionid;
                            drrsave["SubjectName"] = subjectname;
                            drrsave["Faculty"] = facultyName;
                            // Registered counts any non-null grade; attended excludes 'AB'; passed
                            // excludes both 'F' and 'AB'.
                            DataRow[] drrReg = dtResults.Select("grade Is Not Null And  SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["NoOfReg"] = drrReg.Length;
                            DataRow[] drrAttend = dtResults.Select("grade Is Not Null And grade<>'AB' And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["NoOfAttend"] = drrAttend.Length;

                            DataRow[] drrPass = dtResults.Select("grade Is Not Null And grade<>'F' and grade<>'AB' And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["NoOfPass"] = drrPass.Length;

                            // HighMark is reused here as the number of students holding the top
                            // grade in this section and subject.
                            DataRow[] drrGradeCount = dtResults.Select("grade='" + drrPassGrades[0]["gradeletter"].ToString() + "'" +
                                "  And SectionId=" + sectionid
                                + " And SubjectId=" + subjectid);
                            drrsave["HighMark"] = drrGradeCount.Length;
                            drrsave["facultyid"] = facultyId;
                            drrsave["subjectid"] = drrSubjectid["subjectid"];
                            // Scans grades from best to worst and keeps a grade only when its
                            // count strictly exceeds the best so far, so ties go to the higher
                            // grade. With counts A+ 3, A 5 and B 5 the result is A. The result
                            // stays empty if no student holds a pass grade.
                            string maxobtaingrd = string.Empty;
                            int grdmaxCount = 0;
                            foreach (DataRow drrGrade in drrPassGrades)
                            {
                                if (drrGrade["gradeletter"].ToString().ToUpper() != "F")
                                {
                                    drrGradeCount = dtResults.Select("grade='" + drrGrade["gradeletter"].ToString()
                                        + "' and sectionid=" + sectionid +
                                        " and subjectid=" + subjectid);
                                    if (drrGradeCount.Length > grdmaxCount)
                                    {
                                        grdmaxCount = drrGradeCount.Length;
                                        maxobtaingrd = drrGrade["gradeletter"].ToString();
                                    }
                                }
                            }
                            drrsave["maxobtainedgrade"] = maxobtaingrd;
                            dtsaveTable.Rows.Add(drrsave);
                        }
                    }
                }
                tableName = tableName.Replace("Marks", "FAnalysis");
                // Writes through the same FAnalysis naming and save call as SaveAnalysis, so both
                // analyses land in one table layout.
                errMsg = objAdmin.SaveFacultyAnalysys(dtsaveTable, tableName, marksSemester, 0);
            }
            else
            {
                errMsg = "Error when save faculty analysis";
            }
        }
        catch (Exception ex)
        {
            errMsg = "Erro when save analysis :" + ex.Message;
        }
        return errMsg;
    }

    #endregion Ajax Methods
}

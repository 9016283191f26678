/*
 * Builds the HTML for a student's marks editor and saves what the user submits, through Ajax
 * methods that client script calls. ShowStudentMarksData looks up the roll number through
 * CAPAdminDAL and returns one tab per semester. Each tab is either a marks table (internal,
 * external and credits) or a grades table (grade dropdown and credits), and has month, year and
 * exam-type selectors. The two save methods pass the edited arrays back to a single DAL call, with
 * 'M' for marks or 'G' for grades. GetRegulationSubjects and GetGrades return DAL tables as JSON
 * so the client can fill in new entries.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
using System.Text;
using NsCAPDAL;
using Newtonsoft.Json;

public partial class Examinations_studentsupplymarks : System.Web.UI.Page
{
    #region Declarations

    /// <summary>
    /// Every Ajax method assigns a new CAPAdminDAL here before using it, so no call relies on an
    /// instance left over from an earlier one.
    /// </summary>
    CAPAdminDAL objAdmin;
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering the page type is what lets client script call the methods below that carry
        // Ajax.AjaxMethod.
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_studentsupplymarks));
    }

    /// <summary>
    /// Returns the whole editor as one HTML string. The student details table is followed by a tab
    /// list and one div per semester, and the divs match the tab anchors by the id "sem" plus the
    /// semester id.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowStudentMarksData(string rollNo)
    {
        StringBuilder sb = new StringBuilder();
        string tableName = string.Empty;
        objAdmin = new CAPAdminDAL();
        char examMode = 'M';
        // tableName and examMode are passed by ref, so the DAL can overwrite them. 'M' is only the
        // starting value.
        DataSet ds = objAdmin.ShowStudentPastPerformance(rollNo, ref tableName, ref examMode);
        // A null DataSet, or one with fewer than five tables, gives the error span. Only tables 0,
        // 1, 2 and 4 are read.
        if (ds != null && ds.Tables.Count >= 5)
        {
            DataTable dtStudent = ds.Tables[0];
            DataTable dtSemester = ds.Tables[1];
            DataTable dtScheme = ds.Tables[2];
            DataTable dtMarks = ds.Tables[4];
            // If the student table has no rows, nothing is appended and the method returns an
            // empty string, not the error text.
            if (dtStudent.Rows.Count > 0)
            {
                //Get month dropdown
                StringBuilder sbMonth = new StringBuilder();
                // A new DateTimeFormatInfo uses invariant-culture names, so the options are
                // January to December whatever the server culture is.
                System.Globalization.DateTimeFormatInfo dtfm = new System.Globalization.DateTimeFormatInfo();
                sbMonth.Append("<select name='ddlMonth'>");
                sbMonth.Append("<option value='0'>Month</option>");
                // Option values run 1 to 12, with 0 kept for the "Month" placeholder.
                for (int i = 1; i < 13; i++)
                    sbMonth.Append("<option value='" + i + "'>" + dtfm.GetMonthName(i) + "</option>");
                sbMonth.Append("</select>");
                //Get year dropdown

                int year = General.ConvertUTCTimeToIndianTime().Year;
                StringBuilder sbYear = new StringBuilder();
                sbYear.Append("<select name='ddlYear'>");
                sbYear.Append("<option value='0'>Year</option>");
                // Lists five years in descending order starting from the current year in Indian
                // time. If that year is Y, the options are Y, Y-1, down to Y-4, after the 0
                // placeholder.
                for (int i = 0; i < 5; i++)
                {
                    sbYear.Append("<option value='" + year + "'>" + year + "</option>");
                    year--;
                }
                sbYear.Append("</select>");
                //Get examtype dropdown
                string regulation = string.Empty;
                StringBuilder sbExamType = new StringBuilder();
                sbExamType.Append("<select name='ddlexamtype'>");
                // The exam type options use the codes 'R' and 'S'. The save methods parse the
                // submitted code with char.Parse.
                sbExamType.Append("<option value='R'>Regular/Supply</option>");
                sbExamType.Append("<option value='S'>Supply</option>");
                sbExamType.Append("</select>");
                //Get regulations
                DataRow drStudent = dtStudent.Rows[0];
                // Convert.ToInt16 limits the ids to the Int16 range. A larger stored value throws
                // instead of being truncated.
                int courseid = Convert.ToInt16(drStudent["courseid"]);
                int branchid = Convert.ToInt16(drStudent["branchid"]);
                // Builds the regulation picker that is shown only for semesters with no marks
                // rows. Each option's name attribute carries the regulation's examsystem value.
                DataTable dtRegulations = objAdmin.GetRegulations(courseid);
                StringBuilder sbReg = new StringBuilder();
                sbReg.Append("<select>");
                sbReg.Append("<option value='-'>-Select Regulation-");
                if (dtRegulations != null)
                {
                    foreach (DataRow drReg in dtRegulations.Rows)
                    {
                        sbReg.Append("<option value='" + drReg["regulation"].ToString() + "' name='" + drReg["examsystem"].ToString() + "'>"
                            + drReg["regulation"].ToString() + "</option>");
                    }
                }
                sbReg.Append("</select>");
                // Keeps the student id in the page so client script can find it without another
                // lookup.
                sb.Append("<input type='hidden' id='hdnstudentid' value='" + drStudent["studentid"].ToString() + "'/>");
                // The tableName filled in by the DAL goes out in the name attribute. The save
                // methods take a tableName argument of their own.
                sb.Append("<table width='75%' class='popupTable' cellpadding='2' cellspacing='0' id='tblStudent' name='" + tableName + "'>");
                sb.Append("<tr><td align='right' style='width:35%'>Roll.No&nbsp;:&nbsp;</td><td align='left'>" + HttpUtility.HtmlEncode(rollNo) + "</td></tr>");
                sb.Append("<tr><td align='right'>Student Name&nbsp;:&nbsp;</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td></tr>");

                if (drStudent["Branch"].ToString() != string.Empty)
                {
                    sb.Append("<tr><td align='right'>Branch&nbsp;:&nbsp;</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["Branch"].ToString()) + "</td></tr>");
                }
                sb.Append("<tr><td align='right'>Semester&nbsp;:&nbsp;</td><td align='left'>" + HttpUtility.HtmlEncode(drStudent["Semester"].ToString()) + "</td></tr>");
                sb.Append("</table>");
                // examMode is written here before the semester loop changes it. The div therefore
                // shows the mode the DAL reported, not the mode picked for any one semester.
                sb.Append("<br/><div id='divMarks' name='" + examMode + "'>");
                sb.Append("<ul>");
                //Create tabs
                foreach (DataRow drSem in dtSemester.Rows)
                {
                    sb.Append("<li><a href='#sem" + drSem["semesterid"].ToString() + "'>" + drSem["semestername"].ToString() + "</a></li>");
                }
                sb.Append("</ul>");
                foreach (DataRow drSem in dtSemester.Rows)
                {
                    int semesterid = Convert.ToInt16(drSem["SemesterId"]);
                    sb.Append("<div id='sem" + drSem["semesterid"].ToString() + "'>");
                    // Decides whether a semester gets an editor. Any marks row for it leads to a
                    // marks or grades table; none leads to the regulation picker and an Add New
                    // button.
                    DataRow[] drsofsemester = dtMarks.Select("SemesterId=" + drSem["SemesterId"].ToString());
                    if (drsofsemester.Length > 0)
                    {
                        sb.Append("<table width='100%' class='popupTable' cellpadding='2' cellspacing='0' name='marks' id='tblSem_" + semesterid + "'>");

                        // Rows whose emarks value is null or -2 do not count, so only these rows
                        // can switch the semester into marks mode.
                        DataRow[] drExists = dtMarks.Select("semesterid=" + semesterid + " and (emarks is not null and emarks<>-2)");
                        //Get subjects & Schemeinformation
                        DataRow[] drs = dtScheme.Select("SemesterId=" + semesterid);
                        //Check regulation information
                        string reg = regulation;

                        // If any counted row exists, the semester is shown in marks mode. Its
                        // subjects are reloaded for the regulation of the first such row, skipping
                        // regulation 'SS'. Otherwise grades mode uses the scheme rows from table
                        // 2.
                        if (drExists.Length > 0)
                        {
                            examMode = 'M';
                            reg = drExists[0]["regulation"].ToString();
                            drs = objAdmin.GetSubjects(courseid, branchid, semesterid, reg).Select("regulation<>'SS'");
                        }
                        else
                        {
                            examMode = 'G';
                        }
                        int heldMonth = 0;
                        int heldYear = 0;
                        // Takes the latest held date for the semester. For example, dates in April
                        // and November of the same year give heldMonth 11 and that year. With no
                        // date, both stay 0.
                        object oDate = dtMarks.Compute("max(helddate)", "semesterid=" + semesterid);

                        char examType = 'R';
                        if (oDate != null && oDate != DBNull.Value)
                        {
                            heldMonth = Convert.ToDateTime(oDate).Month;
                            heldYear = Convert.ToDateTime(oDate).Year;
                            // The exam type comes from the first marks row held in that month and
                            // year. If none matches, it stays 'R'.
                            DataRow[] drExamTypes = dtMarks.Select("semesterid=" + semesterid + " and heldmonth=" + heldMonth + " and heldyear=" + heldYear);
                            if (drExamTypes.Length > 0)
                            {
                                examType = Convert.ToChar(drExamTypes[0]["examtype"]);
                            }

                        }
                        int slNo = 1;
                        // Marks layout: five columns. The header row spans all of them.
                        if (examMode == 'M')
                        {
                            sb.Append("<tr class='gvHeaderStyle'><td colspan='5'>" + drSem["SemesterName"].ToString() + " Marks</td></tr>");
                            sb.Append("<tr class='gvHeaderStyle'>");
                            sb.Append("<td>Sl.No</td>");
                            sb.Append("<td align='left'>Subject</td>");
                            sb.Append("<td>Internal</td>");
                            sb.Append("<td>External</td>");
                            sb.Append("<td>Credits</td>");
                            sb.Append("</tr>");
                            foreach (DataRow dr in drs)
                            {
                                regulation = dr["regulation"].ToString();
                                // The -1 starting values are replaced at once by the scheme row's
                                // values.
                                int intmaxMarks = -1, extMaxMarks = -1, extPassMarks = -1, totalPassMarks = -1;
                                intmaxMarks = Convert.ToInt16(dr["totalintmaxmarks"]);
                                extMaxMarks = Convert.ToInt16(dr["ExtmaxMarks"]);
                                extPassMarks = Convert.ToInt16(dr["extpassmarks"]);
                                totalPassMarks = Convert.ToInt16(dr["TotalPassMarks"]);
                                // The lookup uses only the subject id, not the semester, and reads
                                // the first row found.
                                drsofsemester = dtMarks.Select("SubjectId=" + dr["SubjectId"].ToString());

                                //Get marks of the subject in marks if exists
                                int iMarks = -1;
                                int eMarks = -2;
                                int credits = -1;
                                sb.Append("<tr name='" + dr["SubjectId"].ToString() + "'>");
                                // The cells' name attributes carry the scheme's pass and maximum
                                // marks next to each input. The 1 given to onEMCheckboxClick marks
                                // a marks-mode row.
                                sb.Append("<td name='" + extPassMarks + "' nowrap='nowrap'>" + slNo + ".&nbsp;<input type='checkbox' onclick='onEMCheckboxClick(this,1)'/></td>");
                                sb.Append("<td align='left' name='" + totalPassMarks + "'>" + dr["ShortForm"].ToString() + "(" + dr["subjectcode"].ToString() + ")" + "</td>");
                                // A subject that already has a marks row gets disabled inputs
                                // filled with its values. A subject without one gets empty inputs
                                // that can be edited.
                                if (drsofsemester.Length > 0)
                                {
                                    iMarks = Convert.ToInt16(drsofsemester[0]["IMarks"]);
                                    eMarks = Convert.ToInt16(drsofsemester[0]["EMarks"]);
                                    credits = Convert.ToInt16(drsofsemester[0]["Credits"]);
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' value='" + iMarks + "' disabled='disabled' name='" + intmaxMarks + "'/></td>");
                                    // An external mark of -1 is shown as the letter "A" instead of
                                    // a number.
                                    if (eMarks == -1)
                                    {
                                        sb.Append("<td><input type='text' style='width:40px;text-align:center' value='A' name='" + extMaxMarks + "' onblur='onExtMarksBlur(" + semesterid + "," + slNo + ")' disabled='disabled'/></td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td><input type='text' style='width:40px;text-align:center' name='" + extMaxMarks + "' value='" + eMarks + "' disabled='disabled' onblur='onExtMarksBlur(" + semesterid + "," + slNo + ")' /></td>");
                                    }
                                    // The credits input holds the earned credits as its value, the
                                    // scheme credits in its name and the stored result in its
                                    // title.
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' value='" + credits + "' disabled='disabled' name='" + dr["Credits"].ToString() + "' title='" + drsofsemester[0]["result"].ToString() + "'/></td>");
                                }
                                else
                                {
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' name='" + intmaxMarks + "'/></td>");
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' name='" + extMaxMarks + "' onblur='onExtMarksBlur(" + semesterid + "," + slNo + ")'/></td>");
                                    // For a new subject, credits stay disabled with title "-", so
                                    // only the marks inputs can be typed into.
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' name='" + dr["Credits"].ToString() + "' disabled='disabled' title='-'/></td>");
                                }

                                sb.Append("</tr>");
                                slNo++;
                            }
                            // slNo is still 1 if the subject list was empty. In that case the
                            // footer with the selectors and buttons is left out.
                            if (slNo > 1)
                            {
                                // The title keeps the current held month and year, e.g. "11-" and
                                // the year, or "0-0" when the semester has no held date.
                                sb.Append("<tr name='' title='" + heldMonth + "-" + heldYear + "'>");
                                sb.Append("<td colspan='3' align='left' nowrap='nowrap' name='tdheldmonthyear'><b>Held Month & Year</b>&nbsp;" + sbMonth.ToString() + "&nbsp;" + sbYear.ToString() + "</td>");
                                sb.Append("<td align='center' nowrap='nowrap' name='" + examType + "'><b>Exam Type</b>&nbsp;:" + sbExamType.ToString() + "</td>");
                                sb.Append("<td align='right' >");
                                sb.Append("<input type='button' value='Update " + drSem["SemesterName"].ToString() + " Marks' class='newbuttonStyle' onclick='onSaveStudentMarksClick(" + drSem["SemesterId"].ToString() + "," + drStudent["StudentId"].ToString() + ")'/>");
                                // Add New gets the regulation and mode chosen for this semester,
                                // so a new entry follows the same layout.
                                sb.Append("<input type='button' value='Add New' class='newbuttonStyle' onclick=\"onAddNewEntryClick(" + courseid + "," + branchid + "," + drSem["semesterid"].ToString() + ",'" + reg + "','" + examMode + "')\"/>");
                                sb.Append("</td>");
                                sb.Append("</tr>");
                            }
                        }
                        else
                        {
                            // Grades layout: four columns, with one grade dropdown in place of the
                            // internal and external inputs.
                            sb.Append("<tr class='gvHeaderStyle'><td colspan='4'>" + drSem["SemesterName"].ToString() + " Grades</td></tr>");
                            sb.Append("<tr class='gvHeaderStyle'>");
                            sb.Append("<td>Sl.No</td>");
                            sb.Append("<td align='left'>Subject</td>");
                            sb.Append("<td>Grade</td>");
                            sb.Append("<td>Credits</td>");
                            sb.Append("</tr>");

                            // The regulation comes from the first scheme row. If there are no
                            // rows, it keeps whatever value an earlier semester left, or an empty
                            // string.
                            if (drs.Length > 0)
                            {
                                regulation = drs[0]["regulation"].ToString();
                            }
                            reg = regulation;
                            // The grade list is fetched once per grades-mode semester, and its
                            // markup is reused for every subject row.
                            DataTable dtGrades = objAdmin.GetExternalGrades(courseid, regulation);

                            StringBuilder sbGrade = new StringBuilder();
                            // Each option's name holds the grade id. The placeholder "-" has name
                            // 0.
                            sbGrade.Append("<select onchange='onExtGradesBlur(this)' name='grade'>");
                            sbGrade.Append("<option value='-' name='0'>-Grade-</option>");
                            if (dtGrades != null)
                            {
                                foreach (DataRow drGrade in dtGrades.Rows)
                                {
                                    sbGrade.Append("<option value='" + drGrade["gradeletter"].ToString() + "' name='" + drGrade["gradeid"].ToString() + "'>" + drGrade["gradeletter"].ToString() + "</option>");
                                }
                            }
                            sbGrade.Append("</select>");
                            foreach (DataRow dr in drs)
                            {
                                regulation = dr["regulation"].ToString();
                                sb.Append("<tr name='" + dr["SubjectId"].ToString() + "'>");
                                // The 2 given to onEMCheckboxClick marks a grades-mode row. The
                                // name attributes are 0 because grades have no pass marks.
                                sb.Append("<td name='0' nowrap='nowrap'>" + slNo + ".&nbsp;<input type='checkbox' onclick='onEMCheckboxClick(this,2)'/></td>");
                                sb.Append("<td align='left' name='0'>" + dr["ShortForm"].ToString() + "(" + dr["subjectcode"].ToString() + ")" + "</td>");
                                drsofsemester = dtMarks.Select("SubjectId=" + dr["SubjectId"].ToString());
                                if (drsofsemester.Length > 0)
                                {
                                    // The dropdown is rendered with no option selected. The saved
                                    // grade goes only into the cell's name attribute.
                                    sb.Append("<td name='" + drsofsemester[0]["grade"].ToString() + "'>" + sbGrade.ToString() + "</td>");
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' value='" + drsofsemester[0]["credits"].ToString() + "' disabled='disabled' name='" + dr["Credits"].ToString() + "' maxlength='2' title='" + drsofsemester[0]["result"].ToString() + "'/></td>");
                                }
                                else
                                {
                                    // A subject with no stored row gets "-" as its cell name,
                                    // which matches the dropdown's placeholder value.
                                    sb.Append("<td name='-'>" + sbGrade.ToString() + "</td>");
                                    sb.Append("<td><input type='text' style='width:40px;text-align:center' name='" + dr["Credits"].ToString() + "' disabled='disabled' maxlength='2' title='-'/></td>");
                                }

                                sb.Append("</tr>");
                                slNo++;
                            }
                            if (slNo > 1)
                            {
                                sb.Append("<tr name='' title='" + heldMonth + "-" + heldYear + "'>");
                                sb.Append("<td colspan='2' align='left' nowrap='nowrap' name='tdheldmonthyear'><b>Held Month & Year</b>&nbsp;" + sbMonth.ToString() + "&nbsp;" + sbYear.ToString() + "</td>");
                                sb.Append("<td align='center' nowrap='nowrap' name='" + examType + "'><b>Exam Type</b>:&nbsp;" + sbExamType.ToString() + "</td>");
                                sb.Append("<td align='right'>");
                                // Calls the grades save handler, where marks mode calls
                                // onSaveStudentMarksClick. Both pass the semester and student ids.
                                sb.Append("<input type='button' value='Update " + drSem["SemesterName"].ToString() + " Grades' class='newbuttonStyle' onclick='onSaveStudentGradesClick(" + drSem["SemesterId"].ToString() + "," + drStudent["StudentId"].ToString() + ")'/>&nbsp;");
                                sb.Append("<input type='button' value='Add New' class='newbuttonStyle' onclick=\"onAddNewEntryClick(" + courseid + "," + branchid + "," + drSem["semesterid"].ToString() + ",'" + reg + "','" + examMode + "')\"/>");
                                sb.Append("</td>");
                                sb.Append("</tr>");
                            }
                        }
                        sb.Append("</table>");
                    }
                    else
                    {
                        // A semester with no marks rows gets the regulation picker. Its Add New
                        // passes "-" for both regulation and mode, so no layout is chosen yet.
                        sb.Append("<table>");
                        sb.Append("<tr>");
                        sb.Append("<td align='left' id='tdregulation" + drSem["semesterid"].ToString() + "'>");
                        sb.Append("Regulation:" + sbReg.ToString());
                        sb.Append("</td>");
                        sb.Append("<td align='left'>");
                        sb.Append("<input type='button' value='Add New' class='newbuttonStyle' onclick=\"onAddNewEntryClick(" + courseid + "," + branchid + "," + drSem["semesterid"].ToString() + ",'-','-')\"/>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                    }
                    sb.Append("</div>");
                }
                sb.Append("</div>");
            }
        }
        else
        {
            // Shown only when the DataSet check fails. Other errors from the DAL or from
            // conversions are not caught here.
            sb.Append("<span class='style24'>Sorry, database error/Invalid roll.no</span>");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Saves a marks-mode semester. The call always uses mode 'M' and passes null for grades.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string SaveStudentSupplyMarks(int studentId, int semesterId, string tableName, int[] arrSubjectId, int[] arrIntMarks, int[] arrExtMarks, string[] arrCredits, string[] arrShortName, int heldMonth, int heldYear, string[] arrresult, string academicbatchsystem, string examtype)
    {
        objAdmin = new CAPAdminDAL();
        // char.Parse throws unless examtype is exactly one character. The internal, external,
        // credits and result arrays are passed on in the order the client sent them.
        return objAdmin.SaveStudentMarks(studentId, heldMonth, heldYear, 'M', char.Parse(examtype), tableName, arrSubjectId, arrIntMarks, arrExtMarks, arrCredits, null, arrresult);
    }

    [Ajax.AjaxMethod()]
    public string SaveStudentSupplyGrades(int studentId, int semesterId, string tableName, int[] arrSubjectId, string[] arrshortname, string[] arrGrades, string[] arrCredits, int[] arrgradeid, int heldMonth, int heldYear, string examtype)
    {
        objAdmin = new CAPAdminDAL();
        // Grades mode passes null for internal marks, external marks and results, and sends the
        // grade letters as the grades array.
        return objAdmin.SaveStudentMarks(studentId, heldMonth, heldYear, 'G', char.Parse(examtype), tableName, arrSubjectId, null, null, arrCredits, arrGrades, null);
    }
    [Ajax.AjaxMethod()]
    public string GetRegulationSubjects(int courseid, int branchid, int semesterid, string regulation)
    {
        objAdmin = new CAPAdminDAL();

        // Serialises the DAL's subject table to indented JSON. Newtonsoft writes a DataTable as an
        // array of row objects keyed by column name.
        return JsonConvert.SerializeObject(objAdmin.GetSubjects(courseid, branchid, semesterid, regulation), Formatting.Indented);

    }
    [Ajax.AjaxMethod()]
    public string GetGrades(int courseid, string regulation)
    {
        objAdmin = new CAPAdminDAL();
        // Returns the external grade table for a course and regulation in the same JSON row-array
        // form.
        return JsonConvert.SerializeObject(objAdmin.GetExternalGrades(courseid, regulation), Formatting.Indented);

    }
}

/*
 * Lets a user view and set the maximum and pass marks of every subject for each internal exam of a
 * semester. ShowSubjectsAndExams reads three tables (exams, subjects, stored marks) and renders a
 * grid with two text inputs per subject per exam, prefilled from the stored marks. SaveMaxMarks
 * takes marks as parallel arrays and flattens them into one row per subject-exam pair for the DAL.
 * It expects subjects in the order of arrsubjectid and, within each subject's string, exam groups
 * separated by '|' in arrexamid order, with max and pass separated by ','.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using NsCAPDAL;


public partial class Examinations_setinternalmaxmarks : System.Web.UI.Page
{
    /// <summary>
    /// DAL field, assigned anew in each method before use.
    /// </summary>
    CAPAdminDAL objdal;
    protected void Page_Load(object sender, EventArgs e)
    {
        //Register the class for Ajax
        Ajax.Utility.RegisterTypeForAjax(typeof(Examinations_setinternalmaxmarks));
    }
    [Ajax.AjaxMethod()]
    public string ShowSubjectsAndExams(int courseid, int branchid, int semesterid)
    {
        StringBuilder sbhtml = new StringBuilder();
        objdal = new CAPAdminDAL();
        DataSet ds = objdal.GetSemesterInternalMaxMarks(courseid, semesterid, branchid);
        // A null DataSet or one with fewer than three tables produces the error message rather
        // than a grid.
        if (ds != null && ds.Tables.Count >= 3)
        {
            DataTable dtexams = ds.Tables[0];//ExamsList
            DataTable dtsubjects = ds.Tables[1];//SubjectList
            DataTable dtmaxmarks = ds.Tables[2];//MaxMarks Of Exams for Subjects
            if (dtsubjects.Rows.Count > 0)
            {
                if (dtexams.Rows.Count > 0)
                {
                    sbhtml.Append("<table id='tblsubjects' width='95%' class='popupTable' cellpadding='2' cellspacing='0'>");
                    sbhtml.Append("<tr class='gvHeaderStyle'>");
                    sbhtml.Append("<td>Sl.No</td>");
                    sbhtml.Append("<td align='left'>Subject</td>");
                    //appending all the internal exam names
                    foreach (DataRow drexam in dtexams.Rows)
                    {
                        // Each exam spans two columns (max and pass), and its id is kept in the
                        // header cell's name attribute.
                        sbhtml.Append("<td align='center' colspan='2' name='" + HttpUtility.HtmlEncode(drexam["examnameid"].ToString()) + "'>" + HttpUtility.HtmlEncode(drexam["examname"].ToString()) + "</td>");
                    }
                    sbhtml.Append("</tr>");
                    //To set maxmarks and passmarks
                    sbhtml.Append("<tr class='gvHeaderStyle'>");
                    sbhtml.Append("<td colspan='2'></td>");
                    foreach (DataRow drexam in dtexams.Rows)
                    {
                        sbhtml.Append("<td align='center'>Max<br/>Marks</td><td align='center'>Pass<br/>Marks</td>");
                    }
                    sbhtml.Append("</tr>");
                    int slno = 1;
                    //getting list of subjects and exams ids for setting maximum and pass marks.
                    foreach (DataRow dr in dtsubjects.Rows)
                    {
                        // The subject id sits in the row's name attribute next to that subject's
                        // inputs.
                        sbhtml.Append("<tr name='" + dr["subjectid"].ToString() + "'>");
                        sbhtml.Append("<td align='center'>" + slno + "</td>");
                        sbhtml.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["subjectname"].ToString()) + "</td>");
                        foreach (DataRow dr1 in dtexams.Rows)
                        {
                            // Numeric filter on subject and exam id; with no stored row, both
                            // inputs are left empty.
                            DataRow[] drowMaxMarks = dtmaxmarks.Select("subjectid=" + dr["subjectid"].ToString() + " and examid=" + dr1["examnameid"].ToString());
                            // Inputs come in pairs per exam, max then pass, matching the header
                            // order.
                            sbhtml.Append("<td align='center'><input type='text' style='width:30px;text-align:center' value='" + (drowMaxMarks.Length > 0 ? drowMaxMarks[0]["maxmarks"].ToString() : string.Empty) + "'/></td>");
                            sbhtml.Append("<td align='center'><input type='text' style='width:30px;text-align:center' value='" + (drowMaxMarks.Length > 0 ? drowMaxMarks[0]["passmarks"].ToString() : string.Empty) + "'/></td>");
                        }
                        sbhtml.Append("</tr>");
                        slno++;
                    }
                    sbhtml.Append("</table><br/>");
                    sbhtml.Append("<center><div style='width:200px;'><div style='width:auto;float:left' ><input type='button' value='Save' class='buttonStyle' onclick='onSaveMaxMarksClick()'/></div>");
                    sbhtml.Append("<div style='width:auto;float:left'>&nbsp;</div><div style='width:auto;float:left'><input type='button' value='Cancel' class='buttonStyle' onclick='clearSubjects()'/></div></div></center>");
                }
                else
                {
                    sbhtml.Append("<span class='style24'>No internal exams, Please set Internals=>Exam Types</span>");
                }

            }
            else
            {
                sbhtml.Append("<span class='style24'>No subjects, Please enter</span>");
            }
        }
        else
        {
            sbhtml.Append("<span class='style24'>Error while getting data</span>");
        }
        return sbhtml.ToString();
    }

    [Ajax.AjaxMethod()]
    public string SaveMaxMarks(int branchid, int semesterid, int[] arrsubjectid, int[] arrexamid, string[] arrmarks)
    {
        //Creating max marks datatable.
        DataTable dtMaxMarks = new DataTable();
        // All columns are Int16: a non-numeric string or a value outside -32768..32767 throws when
        // assigned to a row.
        dtMaxMarks.Columns.Add("subjectid", typeof(Int16));
        dtMaxMarks.Columns.Add("examid", typeof(Int16));
        dtMaxMarks.Columns.Add("maxmarks", typeof(Int16));
        dtMaxMarks.Columns.Add("passmarks", typeof(Int16));
        //setting values to Datatable.
        for (int slnosubject = 0; slnosubject < arrsubjectid.Length; slnosubject++)
        {
            // arrmarks runs in step with arrsubjectid, one string per subject. For example,
            // "100,40|50,20" gives two exams with max 100/pass 40 and max 50/pass 20.
            string str = arrmarks[slnosubject];//getting marks of each subject individually;
            string[] arrsubjectmarks = str.Split('|');//dividing the each subject exams 
            for (int slnoexam = 0; slnoexam < arrexamid.Length; slnoexam++)
            {
                // There must be one '|' group per exam; fewer groups than arrexamid entries throws
                // IndexOutOfRangeException.
                string strmarks = arrsubjectmarks[slnoexam];
                string[] arrmarks1 = strmarks.Split(',');
                DataRow drow = dtMaxMarks.NewRow();
                drow["subjectid"] = arrsubjectid[slnosubject];
                drow["examid"] = arrexamid[slnoexam];
                // A missing or empty value becomes "0": "100," gives max 100 and pass 0, and ""
                // gives 0 and 0.
                drow["maxmarks"] = (arrmarks1.Length > 0 && arrmarks1[0] != string.Empty ? arrmarks1[0] : "0");
                drow["passmarks"] = (arrmarks1.Length > 1 && arrmarks1[1]!=string.Empty ? arrmarks1[1] : "0");
                dtMaxMarks.Rows.Add(drow);
            }
        }
        objdal = new CAPAdminDAL();
        // Returns the DAL's string result unchanged.
        return objdal.SaveSemesterInternalMaxMarks(branchid, semesterid, dtMaxMarks);
    }
}

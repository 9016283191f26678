/*
 * Runs the betterment (improvement) registration page and answers the Ajax calls its script makes.
 * On the first request Page_Load registers the class for the Ajax proxy and picks one of two
 * modes. Opened plainly, it wires the course, branch and semester selector to LoadSubjects();
 * FillSubjects builds that mode's simple form and SaveBetterment stores each entry. Opened with
 * semId, it copies that semester's course, branch and semester ids and the user's academic year
 * into session, and wires the selector to ShowBetterment() instead. GetBetterment builds the paged
 * subject form and its notes as HTML strings for the script to insert. No state carries between
 * calls: each Ajax method creates its own CAPAdminDAL, and semReg is set and read within one
 * GetBetterment call.
 */
using System;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;
using NsCAPDAL;
using Newtonsoft.Json;
using EduMinistry.Security;

public partial class betterment : System.Web.UI.Page
{
    /// <summary>
    /// Every Ajax method assigns this anew before using it, while Page_Load builds its own local
    /// instance instead.
    /// </summary>
    private CAPAdminDAL objAdmin;

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // Setup runs only on the first request, so a postback adds no onload attribute or selector
        // handler names here.
        if (!IsPostBack)
        {
            // Makes the [AjaxMethod] members below callable from the page's script through a
            // generated proxy object named after this class.
            Utility.RegisterTypeForAjax(typeof(betterment));
            // The section selector stays hidden in both modes.
            CourseBranchSemester1.IsShowSection = false;
            // Without semId the page runs in plain mode, where a subject and a roll number are
            // entered one at a time.
            if (Request.QueryString["semId"] == null)
            {
                // The master page must expose its body as an HtmlGenericControl with the id
                // MasterBody; its onload starts the page script.
                HtmlGenericControl masterbody = (HtmlGenericControl)Master.FindControl("MasterBody");
                masterbody.Attributes.Add("onload", "BettermentOnLoad()");
                // Every change of course, branch or semester calls the client function
                // LoadSubjects().
                CourseBranchSemester1.CourseMethods = "LoadSubjects()";
                CourseBranchSemester1.BranchMethods = "LoadSubjects()";
                CourseBranchSemester1.SemesterMethods = "LoadSubjects()";
            }
            else
            {
                // Opened by the portal with a class semester: the betterment / improvement form of that semester.
                int semesterId = int.Parse(Request.QueryString["semId"] + "");
                // The semester row supplies the course and branch ids, so the caller passes only
                // semId.
                CAPAdminDAL objDal = new CAPAdminDAL();
                DataTable dtSemester = objDal.GetSemesterDetailsById(semesterId);

                // serialized_context is JSON for UserLoginInformation; the tests send
                // {"GlobalAcademicId":7}, which gives academicYear 7.
                string serializedContent = Utilities.Cast<string>(Request.QueryString["serialized_context"]);
                UserLoginInformation userLoginInformation = JsonConvert.DeserializeObject<UserLoginInformation>(serializedContent);

                // The academic year comes from the user's context, not from the semester row.
                int academicYear = userLoginInformation.GlobalAcademicId;


                // When semId matches no semester, these session entries keep whatever they held
                // before, but the rest of this mode's setup still runs.
                if (dtSemester.Rows.Count > 0)
                {
                    // The row's ids and the academic year are stored as strings; for example,
                    // semId 1 with GlobalAcademicId 7 leaves AcademicYearId as "7".
                    Session["CourseId"] = dtSemester.Rows[0]["CourseId"].ToString();
                    Session["BranchId"] = dtSemester.Rows[0]["BranchId"].ToString();
                    Session["SemesterId"] = dtSemester.Rows[0]["SemesterId"].ToString();
                    Session["AcademicYearId"] = academicYear.ToString();
                    Session["userLogo"] = CAPBase.UniversityLogo();

                }
                // Appending "" turns a missing role into an empty string, so a missing role and
                // any role other than HOD both hide the selector.
                if (Session["roleName"] + "" != "HOD")
                    CourseBranchSemester1.Visible = false;
                // This is the same MasterBody lookup as in plain mode, but here the script starts
                // with BettermentLoad().
                System.Web.UI.HtmlControls.HtmlGenericControl body = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Master.FindControl("MasterBody");
                body.Attributes.Add("onload", "BettermentLoad()");
                // Here a selector change redraws the whole form through ShowBetterment() instead
                // of reloading a subject list.
                CourseBranchSemester1.CourseMethods="ShowBetterment()";
                CourseBranchSemester1.BranchMethods="ShowBetterment()";
                CourseBranchSemester1.SemesterMethods="ShowBetterment()";
            }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns an HTML fragment for the script to insert. It holds the entry form when the semester
    /// has subjects, a No subjects notice when the table is empty, and a Database error notice when
    /// the DAL returns null.
    /// </summary>
    [AjaxMethod]
    public string FillSubjects(int courseId, int branchId, int semesterId)
    {
        StringBuilder strData = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable tblSubjects = objAdmin.GetSubjects(courseId, branchId, semesterId);
        if (tblSubjects != null)
        {
            if (tblSubjects.Rows.Count > 0)
            {
                // The ids ddlSubject and txtRollNo and the handler OnBettermentSaveClick() tie
                // this markup to the page script, so renaming any of them needs the same change
                // there.
                strData.Append("<table width='75%' cellspacing='2' cellpadding='1' border='0'>");
                strData.Append("<tr><td style='width:30%' align='right'>Subject</td><td style='width:1%'>:</td>");
                // The first option, value -1, is the unselected placeholder.
                strData.Append("<td align='left'><select id='ddlSubject'><option value='-1'>Select Subject</option>");
                foreach (DataRow dr in tblSubjects.Rows)
                {
                    // Each option carries SubjectId as its value and shows SubjectCode, e.g. value
                    // 102 with text CS302 in the tests; SaveBetterment takes both.
                    strData.Append("<option value='" + dr["SubjectId"].ToString() + "'>" + dr["SubjectCode"].ToString() + "</option>");
                }
                strData.Append("</select></td></tr>");
                strData.Append("<tr><td align='right'>Roll Number</td><td>:</td>");
                strData.Append("<td align='left'><input type='text' id='txtRollNo' /></td></tr>");
                strData.Append("<tr><td colspan='2'></td><td align='left'><input type='button' value='Save' class='buttonStyle' onclick='OnBettermentSaveClick()' /></td></tr>");
                strData.Append("</table>");
            }
            else
            {
                strData.Append("<span class='subMainHead'>No subjects</span>");
            }
        }
        else
        {
            strData.Append("<span class='subMainHead'>Database error...</span>");
        }
        return strData.ToString();
    }

    /// <summary>
    /// Hands the entry straight to InsertBetterment and returns its message. The tests expect an
    /// empty string on success. A duplicate, an unknown roll number or a subject of another
    /// semester gets a text message instead, and nothing is stored.
    /// </summary>
    [AjaxMethod]
    public string SaveBetterment(string rollNo, int semesterId, string subjectCode, int subjectId)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.InsertBetterment(rollNo, semesterId, subjectCode, subjectId);
    }

    #endregion

    /// <summary>The class-semester record GetBetterment reads its flags from (FinalOther: 'Y' or 'N').</summary>
    private class SemesterRecord
    {
        public string FinalOther;
    }

    /// <summary>
    /// Written from the first row at the start of GetBetterment and read later in the same call to
    /// choose the legends; it has no meaning outside that call.
    /// </summary>
    private SemesterRecord semReg;

    #region Ajax methods
    //This method is used to Get betterment
    [Ajax.AjaxMethod()]
    public string GetBetterment(int courseId,int branchId,int semesterId)
    {
        //Dal instantiation
        objAdmin = new CAPAdminDAL();




        // Each row is read for SubjectId, SubjectName, RegulationTypeCode, IsLookup and
        // FinalOther.
        DataTable dt = objAdmin.GetBetterment(courseId, branchId, semesterId);
        // Rows flagged IsLookup='Y' only decide whether the improvement note and the hidden
        // divSubjects block are added.
        DataRow[] lookUpRows = dt.Select("IsLookup='Y'");

        // The same rows, sorted by SubjectId; only its length is read, and it always equals that
        // of lookUpRows.
        DataRow[] lookUpRows1 = dt.Select("IsLookup='Y'", "SubjectId");
        string completeData;

        // An empty result ends in a plain HTML error message, e.g. course 2, branch 3, semester 1
        // in the tests.
        if ((dt != null) && (dt.Rows.Count > 0))
        {
            // FinalOther is read from the first row only, so all rows are taken to share one flag.
            semReg = new SemesterRecord { FinalOther = dt.Rows[0]["FinalOther"].ToString() };
            StringBuilder sb = new StringBuilder();
            // Subjects are shown in pages of three. With 7 rows iIndex takes 0, 3 and 6, giving
            // tables tblStudent0, tblStudent3 and tblStudent6, and the last one holds only row 6.
            for (int iIndex = 0; iIndex < dt.Rows.Count; iIndex = iIndex + 3)
            {
                // Only the first page is shown; later pages start with display:none, for the Prev
                // and Next handlers to reveal.
                if (iIndex == 0)
                {
                    sb.Append("<table id='tblStudent" + (iIndex) + "' width='95%' cellspacing='0' cellpadding='2' bordercolor='black' border='1' style='border-collapse:collapse;font-family:Times New Roman;font-size:12px' >");
                    sb.Append("<tr align='center'><td rowspan='2' style='width: 10%'>S.No</td><td rowspan='2' style='width: 30%'>Subject</td>");
                }
                else
                {
                    sb.Append("<table id='tblStudent" + (iIndex) + "' width='95%' cellspacing='0' cellpadding='2' bordercolor='black' border='1' style='border-collapse:collapse;font-family:Times New Roman;font-size:12px;display:none'  >");
                    sb.Append("<tr align='center'><td rowspan='2' style='width: 10%'>S.No</td><td rowspan='2' style='width: 30%'>Subject</td>");
                }
                    // The first row of a page has one checkbox and name per subject, with ids
                    // sub<SubjectId> and chkSub<SubjectId>, each bound to check(this).
                    for (int iIndex1 = iIndex; iIndex1 < iIndex + 3; iIndex1++)
                    {
                        
                        // Guards the last page, which may hold fewer than three subjects.
                        if (iIndex1 < dt.Rows.Count)
                        {
                            // Only the page's first subject row is visible; the other two start
                            // hidden.
                            if (iIndex1 != iIndex)
                                sb.Append("<tr align='center'  id='sub" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' style='display:none'><td><input OnChange='check(this)' id='chkSub" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='checkbox'  /></td><td>" + dt.Rows[iIndex1]["SubjectName"].ToString() + "</td>");
                            else
                                sb.Append("<tr align='center'  id='sub" + dt.Rows[iIndex1]["SubjectId"].ToString() + "'><td><input OnChange='check(this)' id='chkSub" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='checkbox' /></td><td>" + dt.Rows[iIndex1]["SubjectName"].ToString() + "</td>");
                        }
               
                    }

                    sb.Append("</tr>");
                  
                    // The second row has one group of radios per subject, all named
                    // rad<SubjectId>, so only one choice per subject can be set.
                    sb.Append("<tr align='center'>");
                  
                    
                    for (int iIndex1 = iIndex; iIndex1 < iIndex + 3; iIndex1++)
                    {
                        if (iIndex1 < dt.Rows.Count)
                        {
                            // Regulation CBCS2015, matched regardless of case, gets F, I, IF, IP
                            // and N; any other regulation gets only F and N. The N radio has the
                            // id rad<SubjectId> with no letter and is labelled with the subject
                            // name. In the tests subject 131 gets radIP131 and subject 111 does
                            // not.
                            if (dt.Rows[iIndex1]["RegulationTypeCode"].ToString().ToUpper() == "CBCS2015")
                            {
                                // for new regulation - radio displayed for CBCS2015
                                sb.Append("<td colspan='2' align='center'><table><tr><td><input id='radF" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='F'/></td><td>F</td></tr><tr align='center'><td><input id='radI" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='I'/></td><td>I</td></tr><tr align='center'><td><input id='radIF" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='IF'/></td><td>IF</td></tr><tr align='center'><td><input id='radIP" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='IP'/></td><td>IP</td></tr><tr><td><input id='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='N'/></td><td>" + dt.Rows[iIndex1]["SubjectName"].ToString() + "</td></tr></table></td>");
                            }
                            else
                            {
                                
                                 sb.Append("<td><input id='radF" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='F'/></td><td>F</td>");
                                
                                 sb.Append("<td>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;</td><td><input id='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' name='rad" + dt.Rows[iIndex1]["SubjectId"].ToString() + "' type='radio' value='N'/></td><td>" + dt.Rows[iIndex1]["SubjectName"].ToString() + "</td>");
                            
                            }
                        }
                    }


                    sb.Append("</tr></table>");
                    sb.Append("<br/><br/><table width='95%' cellspacing='0' cellpadding='0' border='0'>");
                    sb.Append("<tr align='right'><td>");
                    // Prev is disabled on the first page only.
                    if (iIndex == 0)
                        sb.Append("<input id='btnprev' disabled type='button' value='Prev' onclick='OnPrevClick(this)' />");
                    else
                        sb.Append("<input id='btnprev' class='buttonStyle' type='button' value='Prev' onclick='OnPrevClick(this)' />");
                    // Next is disabled once no row lies past this page. With 7 rows, page 3 gives
                    // 3 >= 4, false, so Next stays enabled, and page 6 gives 6 >= 4, true. With 3
                    // rows, page 0 gives 0 >= 0, true.
                    if (iIndex >= dt.Rows.Count - 3)
                        sb.Append("&nbsp;&nbsp;<input id='btnnext' disabled type='button' value='Next' onclick='OnNextClick(this)' />");
                    else
                        sb.Append("&nbsp;&nbsp;<input id='btnnext' class='buttonStyle' type='button' value='Next' onclick='OnNextClick(this)' />");
                    sb.Append("</td></tr></table>");
                     sb.Append("</div>");
                     // Every page writes its own hdnNo holding its start index, e.g. 0, 3 and 6.
                     sb.Append("<input type='hidden' id='hdnNo' value='" + iIndex + "'/>");
                
            }
            
            // The total subject count for the paging script, e.g. 7.
            sb.Append("<input type='hidden' id='hdnRows' value='" + (dt.Rows.Count) + "'/>");
            sb.Append("<br/><br/><br/><table width='98%' cellspacing='0' cellpadding='0'><tr align='left'>");
            sb.Append("<td colspan='2'>Note :</td></tr>");
            // The improvement-list note is added only when lookup subjects exist.
            if (lookUpRows.Length > 0)
            {
                sb.Append("<tr><td style='height:5px; width:2%'></td></tr>");
                sb.Append("<tr align='left' ><td style='width:2%'>1&nbsp;</td><td> List of subjects that can be considered for improvement, optional </td></tr>");
              
            }
            if(lookUpRows1.Length>0)
                sb.Append("<tr><td style='height:5px'></td></tr>");
            sb.Append("<tr align='left'><td style='width:2%'>1&nbsp;</td><td>Clear any existing data that has been already registred</td></tr>");
            sb.Append("<tr><td style='height:5px'></td></tr>");
            sb.Append("<tr align='left'><td style='width:2%'>2&nbsp;</td><td>This list will be Fresh List means kindly enter all the fields while Registering for Betterment / Improvements.</td></tr>");
            sb.Append("<tr><td style='height:5px'></td></tr>");
            sb.Append("<tr align='left'><td style='width:2%'>3&nbsp;</td><td>Subject column intentionally left blank to enter Subject name for Betterment / Improvements</td></tr>");
            sb.Append("<tr><td style='height:5px'></td></tr>");
            // Only "Y" picks the five-choice legend and the next-working-day deadline. Any other
            // value, including "N" or empty, gives the Fail/New legend and the five-day deadline.
            if (semReg.FinalOther == "Y")
            {
                sb.Append("<tr><td style='width:2%'>4&nbsp;</td><td>I: Improvement, F: Fail, N: New, IF: Improvement & Fail, IP: Improvement & Permitted</td></tr>");
                sb.Append("<tr><td style='height:5px'></td></tr>");
                sb.Append("<tr align='left'><td style='width:2%'>5&nbsp;</td><td>Backup copy to be submitted to college Next Working Day after Final Submit Date</td></tr>");

            }
            else
            {
                sb.Append("<tr><td style='width:2%'>4&nbsp;</td><td>F: Fail, N: New</td></tr>");
                sb.Append("<tr><td style='height:5px'></td></tr>");
                sb.Append("<tr align='left'><td style='width:2%'>5&nbsp;</td><td>Backup copy to be submitted in college within 5 days after Final Submit Date</td></tr>");

            }
            sb.Append("</table>");

             // The form is JSON-encoded as one string literal, which the tests decode before
             // matching.
             completeData = JsonConvert.SerializeObject(sb.ToString()); 
            // With lookup subjects the result becomes the JSON string, then "divider", then the
            // raw HTML of the hidden divSubjects. Without them it is the JSON string alone, so
            // callers split on "divider".
            if (lookUpRows.Length > 0)
            {
                completeData = completeData + "divider";
                sb = new StringBuilder();
                sb.AppendLine("<div id='divSubjects' style='display:none;font-size:12px;font-family:Arial'>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2' bordercolor='black' border='1' style='border-collapse:collapse;font-family:Times New Roman;font-size:12px'>");
                sb.AppendLine(" <tr align='center'><td rowspan='2' style='width: 10%'>S.No</td><td rowspan='2' style='width: 80%'>Subject</td>");
                // The divSubjects legend follows FinalOther too: "Y" lists I, F, N, IF and IP;
                // otherwise an R column is added and the legend lists F, N and L.
                if (semReg.FinalOther == "Y")
                {
                    sb.AppendLine("<td>&nbsp;&nbsp;</td></tr><tr align='center'><td >&nbsp;&nbsp;</td></tr>");
                    sb.AppendLine("</table>");
                    sb.AppendLine("<br /><br /><br /><table width='33%' cellspacing='0' cellpadding='0'  border='1' bordercolor='black' style='border-collapse:collapse;font-family:Times New Roman;font-size:12px'><tr align ='left'><td width='50%' style='text-align:center'>I: Improvement</td><td style='text-align:center'>F: Fail</td></tr>");
                    sb.AppendLine("<tr align ='left'><td width='50%' style='text-align:center;height:20px'>N: New</td><td style='text-align:center'>IF: Imp & Fail</td></tr>");
                    sb.AppendLine("<tr align ='left'><td width='50%' style='text-align:center;height:20px'>IP: Imp & Permitted</td><td>&nbsp;</td></tr></table>");

                }
                else
                {
                    sb.Append("<td>R</td></tr><tr align='center'><td >&nbsp;&nbsp;</td></tr>");
                    sb.AppendLine("</table>");
                    sb.AppendLine("<br /><br /><br /><table width='33%' cellspacing='0' cellpadding='0'  border='1' bordercolor='black' style='border-collapse:collapse;font-family:Times New Roman;font-size:12px'><tr align ='left'><td width='50%' style='text-align:center'>F: Fail</td><td style='text-align:center' width='50%'>N: New</td></tr>");
                    sb.AppendLine("<tr align ='left'><td width='50%' style='text-align:center;height:20px'>L: Look Up</td><td style='text-align:center'>&nbsp;</td></tr>");
                    sb.AppendLine("<tr align ='left'><td width='50%' style='text-align:center;height:20px'>&nbsp;</td><td>&nbsp;</td></tr></table>");

                }
                sb.AppendLine("</div>");
                completeData = completeData + sb.ToString();
            }
            
        }
        else
        {
            // Unlike the success result, this message is plain HTML and not JSON-encoded.
            return "<table><tr><td style='height:100px'>Error while getting betterment for this subject associations</td></tr></table>";
        }
        return completeData;
    }
   
    #endregion
}

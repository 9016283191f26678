using System;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using Ajax;
using NsCAPDAL;

public partial class betterment : System.Web.UI.Page
{
    private CAPAdminDAL objAdmin;

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Utility.RegisterTypeForAjax(typeof(betterment));
            CourseBranchSemester1.IsShowSection = false;
            HtmlGenericControl masterbody = (HtmlGenericControl)Master.FindControl("MasterBody");
            masterbody.Attributes.Add("onload", "BettermentOnLoad()");
            CourseBranchSemester1.CourseMethods = "LoadSubjects()";
            CourseBranchSemester1.BranchMethods = "LoadSubjects()";
            CourseBranchSemester1.SemesterMethods = "LoadSubjects()";
        }
    }

    #endregion

    #region Methods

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
                strData.Append("<table width='75%' cellspacing='2' cellpadding='1' border='0'>");
                strData.Append("<tr><td style='width:30%' align='right'>Subject</td><td style='width:1%'>:</td>");
                strData.Append("<td align='left'><select id='ddlSubject'><option value='-1'>Select Subject</option>");
                foreach (DataRow dr in tblSubjects.Rows)
                {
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

    [AjaxMethod]
    public string SaveBetterment(string rollNo, int semesterId, string subjectCode, int subjectId)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.InsertBetterment(rollNo, semesterId, subjectCode, subjectId);
    }

    #endregion
}

using System;
using System.Data;
using System.Text;
using System.Web;
using Ajax;
using NsCAPDAL;

/// <summary>
/// Ajax methods shared by the pages: the course, regulation, branch, semester and section lists of the
/// CourseBranchSemester control and of the pages that fill their own selects.
/// </summary>
public class AjaxGeneral
{
    static string Options(DataTable dt, string valueColumn, string textColumn, string titleColumn, string firstValue, string firstText)
    {
        StringBuilder sb = new StringBuilder("<option value='" + firstValue + "'>" + firstText + "</option>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append("<option value='" + dr[valueColumn] + "'" + (titleColumn == null ? "" : " title='" + HttpUtility.HtmlAttributeEncode(dr[titleColumn].ToString()) + "'")
                + ">" + HttpUtility.HtmlEncode(dr[textColumn].ToString()) + "</option>");
        }
        return sb.ToString();
    }

    /// <summary>The course's branch options (title = branch code) and semester options (title = batch).</summary>
    [AjaxMethod]
    public string[] FillBranchesAndSemesters(int courseId)
    {
        DataSet ds = new CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId);
        return new string[] { Options(ds.Tables[0], "branchid", "branchname", "branchcode", "0", "-Select-"),
            Options(ds.Tables[1], "semesterid", "semestername", "batch", "-1", "-Select-") };
    }

    /// <summary>The section options of a course and branch, "-All-" (0) first.</summary>
    [AjaxMethod]
    public string FillSections(int courseId, int branchId)
    {
        return Options(new CAPAdminDAL().GetSections(courseId, branchId), "sectionid", "sectionid", null, "0", "-All-");
    }

    /// <summary>The course options, "-Select-" (0) first.</summary>
    [AjaxMethod]
    public string FillCourses()
    {
        return Options(new CAPAdminDAL().GetCourses(false)[0], "courseid", "coursename", null, "0", "-Select-");
    }

    /// <summary>The course's regulation options, "-Select-" (0) first.</summary>
    [AjaxMethod]
    public string FillRegulations(int courseId)
    {
        return new General().FillRegulations(courseId, "0", "-Select-");
    }
}

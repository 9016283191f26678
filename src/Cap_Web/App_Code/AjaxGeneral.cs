using System;
using System.Data;
using Ajax;
using NsCAPDAL;

/// <summary>
/// Ajax methods shared by the pages: the course, regulation, branch, semester and section lists of the
/// CourseBranchSemester control and of the pages that fill their own selects.
/// </summary>
public class AjaxGeneral
{
    /// <summary>The course's branch options (title = branch code) and semester options (title = batch).</summary>
    [AjaxMethod]
    public string[] FillBranchesAndSemesters(int courseId)
    {
        DataSet ds = new CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId);
        return new string[] { General.Options(ds.Tables[0], "branchid", "branchname", "branchcode", "0", "-Select-"),
            General.Options(ds.Tables[1], "semesterid", "semestername", "batch", "-1", "-Select-") };
    }

    /// <summary>The section options of a course and branch, "-All-" (0) first.</summary>
    [AjaxMethod]
    public string FillSections(int courseId, int branchId)
    {
        return General.Options(new CAPAdminDAL().GetSections(courseId, branchId), "sectionid", "sectionid", null, "0", "-All-");
    }

    /// <summary>The course options, "-Select-" (0) first.</summary>
    [AjaxMethod]
    public string FillCourses()
    {
        return General.Options(new CAPAdminDAL().GetCourses(false)[0], "courseid", "coursename", null, "0", "-Select-");
    }

    /// <summary>The course's regulation options, "-Select-" (0) first.</summary>
    [AjaxMethod]
    public string FillRegulations(int courseId)
    {
        return new General().FillRegulations(courseId, "0", "-Select-");
    }
}

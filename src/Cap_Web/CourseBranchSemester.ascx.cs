using System;

/// <summary>
/// Course, branch, semester and (optionally) section selects. The page sets the script each select runs on change;
/// the settings are kept in ViewState, so a page sets them on its first load only.
/// </summary>
public partial class CourseBranchSemester : System.Web.UI.UserControl
{
    public bool IsShowSection
    {
        get { return ViewState["IsShowSection"] == null || (bool)ViewState["IsShowSection"]; }
        set { ViewState["IsShowSection"] = value; }
    }

    public string CourseMethods
    {
        get { return (string)ViewState["CourseMethods"] ?? ""; }
        set { ViewState["CourseMethods"] = value; }
    }

    public string BranchMethods
    {
        get { return (string)ViewState["BranchMethods"] ?? ""; }
        set { ViewState["BranchMethods"] = value; }
    }

    public string SemesterMethods
    {
        get { return (string)ViewState["SemesterMethods"] ?? ""; }
        set { ViewState["SemesterMethods"] = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
    }
}

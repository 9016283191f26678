/*
 * Only on first load, fills the course drop-down from the first table that GetCourses(false)
 * returns, showing CourseName and posting CourseId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Examinations_midexams : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource = new NsCAPDAL.CAPAdminDAL().GetCourses(false)[0];
            ddlCourse.DataBind();
        }
    }
}

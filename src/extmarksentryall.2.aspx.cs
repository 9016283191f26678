using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EduMinistry.Security;
using CAP_DAL.UnitOfWork;
using CAP_DAL.DAOS.EntityDaos;

public partial class Examinations_extmarksentryall : UITemplatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        
        
        if (!IsPostBack)
        {
             GraduationResult Result = new GraduationResult();
        
       
            Result.CourseId = 1;
            Result.BranchID = 1;
            Result.SemesterID = 1;
            Result.AcademicYearId = 1;
            Result.ExamCode = 1;
            Result.Month =12;
            Result.Year =2016;

            Result.RegularORArrear ="R";
            ApplicationData.GraduationResultsExsiting = GraduationResultValues.InitializeGradResultsForAllStudents(Result);

        }

    }

   

}

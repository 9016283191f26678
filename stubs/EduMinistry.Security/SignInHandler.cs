// Stand-in for the portal's sign-in, which keeps the signed-in user's id and role in the session that the pages read
// (Session["UserId"], Session["roleName"]). GET signin.ashx?userId=<id>[&roleName=<role>] does the same here.
using System.Web;
using System.Web.SessionState;

namespace EduMinistry.Security
{
    public class SignInHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Session["UserId"] = context.Request.QueryString["userId"];
            context.Session["roleName"] = context.Request.QueryString["roleName"];
            context.Response.ContentType = "text/plain";
            context.Response.Write("Signed in as user " + context.Session["UserId"]);
        }
    }
}

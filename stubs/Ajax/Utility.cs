// Stand-in for the Ajax.NET library (namespace Ajax), which no package registry serves.
// It keeps only what the pages call: Utility.RegisterTypeForAjax, AjaxMethodAttribute and
// HttpSessionStateRequirement. AjaxHandler.cs answers the script and method requests.
using System;
using System.Web;
using System.Web.UI;

namespace Ajax
{
    public enum HttpSessionStateRequirement
    {
        None,
        Read,
        ReadWrite
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute()
        {
        }

        public AjaxMethodAttribute(HttpSessionStateRequirement requireSessionState)
        {
            RequireSessionState = requireSessionState;
        }

        public HttpSessionStateRequirement RequireSessionState { get; private set; }
    }

    public static class Utility
    {
        /// <summary>
        /// Adds to the current page the shared client script and the proxy script of the type:
        /// ajax/[Type.FullName],[assembly name].ashx under the site root.
        /// </summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = (Page)HttpContext.Current.Handler;
            string root = VirtualPathUtility.ToAbsolute("~/ajax/");
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "common", root + "common.ashx");
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), type.FullName,
                root + type.FullName + "," + type.Assembly.GetName().Name + ".ashx");
        }
    }
}

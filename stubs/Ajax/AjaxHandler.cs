// Stand-in for the Ajax.NET library's request handler (registered in web.config for ajax/*.ashx).
// GET ajax/common.ashx: the shared client code. GET ajax/<Type>,<assembly>.ashx: a JavaScript object named
// like the type with one function per [AjaxMethod]. POST ajax/<Type>,<assembly>.ashx?method=<name> with the
// named arguments as JSON: runs the method on a new instance and answers {"value": ..., "error": ...}.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Compilation;
using System.Web.SessionState;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ajax
{
    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        const string ClientScript = @"var AjaxNET = {
    call: function (url, method, args, callback, context) {
        var async = typeof callback == 'function';
        var x = new XMLHttpRequest();
        x.open('POST', url + '?method=' + method, async);
        x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        var done = function () {
            var r;
            try { r = JSON.parse(x.responseText); }
            catch (e) { r = { value: null, error: { Message: x.status + ' ' + x.statusText } }; }
            r.context = context;
            return r;
        };
        if (async) x.onreadystatechange = function () { if (x.readyState == 4) callback(done()); };
        x.send(JSON.stringify(args));
        return async ? null : done();
    },
    proxy: function (name, url, methods) {
        var obj = window[name] = {};
        for (var m in methods) (function (m, names) {
            obj[m] = function () {
                var args = {};
                for (var i = 0; i < names.length; i++) args[names[i]] = arguments[i];
                return AjaxNET.call(url, m, args, arguments[names.length], arguments[names.length + 1]);
            };
        })(m, methods[m]);
    }
};
";

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            string name = Path.GetFileNameWithoutExtension(context.Request.FilePath);
            if (name == "common")
            {
                context.Response.ContentType = "text/javascript";
                context.Response.Write(ClientScript);
                return;
            }
            string[] parts = name.Split(',');
            Type type = FindType(parts[0], parts.Length > 1 ? parts[1] : "");
            if (type == null)
                throw new HttpException(404, "Unknown type " + name);
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true));
            if (context.Request.HttpMethod == "GET")
            {
                var proxy = methods.ToDictionary(m => m.Name, m => m.GetParameters().Select(p => p.Name).ToArray());
                context.Response.ContentType = "text/javascript";
                context.Response.Write("AjaxNET.proxy(" + JsonConvert.SerializeObject(type.FullName) + ", "
                    + JsonConvert.SerializeObject(context.Request.FilePath) + ", " + JsonConvert.SerializeObject(proxy) + ");");
                return;
            }
            context.Response.ContentType = "application/json";
            try
            {
                MethodInfo method = methods.First(m => m.Name == context.Request.QueryString["method"]);
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject args = string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body);
                object[] values = method.GetParameters().Select(p => args[p.Name] == null || args[p.Name].Type == JTokenType.Null
                    ? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
                    : args[p.Name].ToObject(p.ParameterType)).ToArray();
                object target = method.IsStatic ? null : Activator.CreateInstance(type);
                object value = method.Invoke(target, values);
                context.Response.Write(JsonConvert.SerializeObject(new { value = value, error = (object)null }));
            }
            catch (Exception ex)
            {
                Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                context.Response.Write(JsonConvert.SerializeObject(new
                {
                    value = (object)null,
                    error = new { Message = cause.Message, Type = cause.GetType().FullName }
                }));
            }
        }

        /// <summary>The type from the named assembly when it is loaded (a page compiled anew gets a new one), else any.</summary>
        static Type FindType(string fullName, string assemblyName)
        {
            var found = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).Where(t => t != null).ToList();
            return found.FirstOrDefault(t => t.Assembly.GetName().Name == assemblyName)
                ?? found.LastOrDefault() ?? BuildManager.GetType(fullName, false);
        }
    }
}

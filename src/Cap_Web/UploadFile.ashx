<%@ WebHandler Language="C#" Class="UploadFile" %>

using System;
using System.IO;
using System.Web;

/// <summary>
/// Stores a workbook posted by the import pages (the first file of the form) in TempPhotos, where the imports read it,
/// and answers the stored file's name.
/// </summary>
public class UploadFile : IHttpHandler
{
    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest(HttpContext context)
    {
        HttpPostedFile file = context.Request.Files[0];
        string name = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
        file.SaveAs(Path.Combine(context.Server.MapPath("~/TempPhotos"), name));
        context.Response.ContentType = "text/plain";
        context.Response.Write(name);
    }
}

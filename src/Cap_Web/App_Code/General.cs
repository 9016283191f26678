using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

/// <summary>
/// Shared report pieces and selects that the pages build their HTML with.
/// </summary>
public class General
{
    static string InstitutionName
    {
        get { return HttpUtility.HtmlEncode(ConfigurationManager.AppSettings["InstitutionName"]); }
    }

    /// <summary>The institution's letterhead, placed inside a report's table cell.</summary>
    public static string VELTEVIOReportHead()
    {
        return "<table width='100%'><tr><td align='center' class='mainHeading'>" + InstitutionName + "</td></tr></table>";
    }

    /// <summary>The letterhead and the report heading (written as given: callers pass HTML).</summary>
    public static string ReportHead(string heading)
    {
        return "<table width='100%'><tr><td align='center' class='mainHeading'>" + InstitutionName + "</td></tr>"
            + "<tr><td align='center' class='reportHeading1'>" + heading + "</td></tr></table>";
    }

    /// <summary>The heading followed by label : value pairs.</summary>
    public static string ReportHead(string heading, string[] labels, string[] values)
    {
        StringBuilder sb = new StringBuilder(ReportHead(heading));
        sb.Append("<table class='reportData1'>");
        for (int i = 0; i < labels.Length; i++)
            sb.Append("<tr><td align='left'>" + HttpUtility.HtmlEncode(labels[i]) + "</td><td>:&nbsp;" + HttpUtility.HtmlEncode(values[i]) + "</td></tr>");
        sb.Append("</table>");
        return sb.ToString();
    }

    /// <summary>Print and (when a script is given) Cancel buttons, written after the report's tblReport div.</summary>
    public static string AppendUtilityButtons(bool showPrint, string cancelScript)
    {
        StringBuilder sb = new StringBuilder("<div class='utilityButtons'>");
        if (showPrint)
            sb.Append("<input type='button' class='buttonStyle' value='Print' onclick='_onPrintClick()' />&nbsp;");
        if (cancelScript != "")
            sb.Append("<input type='button' class='buttonStyle' value='Cancel' onclick=\"" + HttpUtility.HtmlAttributeEncode(cancelScript) + "\" />");
        sb.Append("</div>");
        return sb.ToString();
    }

    /// <summary>The course's regulations as options, the first one given (value = text = regulation code).</summary>
    public string FillRegulations(int courseId, string firstValue, string firstText)
    {
        StringBuilder sb = new StringBuilder("<option value='" + HttpUtility.HtmlAttributeEncode(firstValue) + "'>" + HttpUtility.HtmlEncode(firstText) + "</option>");
        DataTable dt = new CAPAdminDAL().GetRegulations(courseId);
        if (dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                string regulation = HttpUtility.HtmlEncode(dr["regulation"].ToString());
                sb.Append("<option value='" + regulation + "'>" + regulation + "</option>");
            }
        }
        return sb.ToString();
    }

    /// <summary>The regulation select, id ddlRegulation, that runs onChange when it changes.</summary>
    public string FillRegulations(int courseId, string firstValue, string firstText, string onChange)
    {
        return "<select id='ddlRegulation' onchange=\"" + HttpUtility.HtmlAttributeEncode(onChange) + "\">"
            + FillRegulations(courseId, firstValue, firstText) + "</select>";
    }
}

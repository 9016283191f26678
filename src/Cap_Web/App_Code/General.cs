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

    /// <summary>The current time in India (UTC+5:30).</summary>
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    /// <summary>The OLE DB connection string of an Excel workbook (.xls or .xlsx) whose first row names the columns, read as text.</summary>
    public static string GetOLEDBConnectionString(string fullPath)
    {
        return fullPath.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase)
            ? "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fullPath + ";Extended Properties=\"Excel 12.0 Xml;HDR=YES;IMEX=1\""
            : "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fullPath + ";Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";
    }

    /// <summary>A dd/MM/yyyy date (a time may follow) as yyyy-MM-dd, which parses the same under any culture.</summary>
    public static string DateConversion(string date)
    {
        string[] parts = date.Trim().Split(new[] { ' ' }, 2);
        string[] dmy = parts[0].Split('/', '-', '.');
        return dmy[2] + "-" + dmy[1].PadLeft(2, '0') + "-" + dmy[0].PadLeft(2, '0') + (parts.Length > 1 ? " " + parts[1] : "");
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

    /// <summary>The ids and names of the branches of a table with branchid and branchname columns.</summary>
    public void GetBranches(DataTable dtBranches, ref int[] branches, ref string[] branchNames)
    {
        branches = new int[dtBranches.Rows.Count];
        branchNames = new string[dtBranches.Rows.Count];
        for (int i = 0; i < branches.Length; i++)
        {
            branches[i] = Convert.ToInt32(dtBranches.Rows[i]["branchid"]);
            branchNames[i] = dtBranches.Rows[i]["branchname"].ToString();
        }
    }

    /// <summary>Options from a table's rows (a title column is optional), after a first option; a null table gives the first only.</summary>
    public static string Options(DataTable dt, string valueColumn, string textColumn, string titleColumn, string firstValue, string firstText)
    {
        StringBuilder sb = new StringBuilder("<option value='" + HttpUtility.HtmlAttributeEncode(firstValue) + "'>" + HttpUtility.HtmlEncode(firstText) + "</option>");
        if (dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<option value='" + HttpUtility.HtmlAttributeEncode(dr[valueColumn].ToString()) + "'"
                    + (titleColumn == null ? "" : " title='" + HttpUtility.HtmlAttributeEncode(dr[titleColumn].ToString()) + "'")
                    + ">" + HttpUtility.HtmlEncode(dr[textColumn].ToString()) + "</option>");
            }
        }
        return sb.ToString();
    }

    /// <summary>The course's regulations as options, the first one given (value = text = regulation code).</summary>
    public string FillRegulations(int courseId, string firstValue, string firstText)
    {
        return Options(new CAPAdminDAL().GetRegulations(courseId), "regulation", "regulation", null, firstValue, firstText);
    }

    /// <summary>The regulation select, id ddlRegulation, that runs onChange when it changes.</summary>
    public string FillRegulations(int courseId, string firstValue, string firstText, string onChange)
    {
        return "<select id='ddlRegulation' onchange=\"" + HttpUtility.HtmlAttributeEncode(onChange) + "\">"
            + FillRegulations(courseId, firstValue, firstText) + "</select>";
    }

    static string Select(string id, string onChange, string firstValue, string firstText, DataTable dt, string valueColumn, string textColumn)
    {
        return "<select id='" + id + "' onchange=\"" + HttpUtility.HtmlAttributeEncode(onChange) + "\">"
            + Options(dt, valueColumn, textColumn, null, firstValue, firstText) + "</select>";
    }

    /// <summary>
    /// The subject select, id ddlSubjectList (value = subject id), of a course, branch, semester and regulation,
    /// running script on change; a multiple select when isMultiple, with "-Select-" (0) first when isShowSelect.
    /// </summary>
    public string ShowSubjects(int courseId, int branchId, int semesterId, bool isMultiple, string script, bool isShowSelect, string regulation)
    {
        string html = Select("ddlSubjectList", script, "0", "-Select-", new CAPAdminDAL().GetSubjects(courseId, branchId, semesterId, regulation), "subjectid", "subjectname");
        if (!isShowSelect)
            html = html.Replace("<option value='0'>-Select-</option>", "");
        return "Subject : " + (isMultiple ? html.Replace("<select ", "<select multiple='multiple' ") : html);
    }

    /// <summary>The course's branch select (id ddlBranch_{suffix}) and semester select (id ddlYear_{suffix}).</summary>
    public string ShowBranchAndYear(int courseId, string suffix, string branchScript, string yearScript)
    {
        DataSet ds = new CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId);
        return "Branch : " + Select("ddlBranch_" + suffix, branchScript, "0", "-Select-", ds == null ? null : ds.Tables[0], "branchid", "branchname")
            + "&nbsp;Semester : " + Select("ddlYear_" + suffix, yearScript, "-1", "-Select-", ds == null ? null : ds.Tables[1], "semesterid", "semestername");
    }

    /// <summary>A student's supplementary attempts (subject, sitting, marks, cleared or pending), with a heading when withHeading.</summary>
    public string ShowStudentSupplyDetails(string rollNo, bool withHeading)
    {
        DataTable dt = new CAPAdminDAL().GetStudentSupplyDetails(rollNo);
        if (dt == null)
            return "<span class='style24'>Sorry, database error !</span>";
        StringBuilder sb = new StringBuilder(withHeading ? "<div class='reportHeading2WithBackground'>SUPPLEMENTARY DETAILS</div>" : "");
        if (dt.Rows.Count == 0)
            return sb.Append("<span class='reportData1'>No supplementary exams</span>").ToString();
        sb.Append("<table width='90%' cellspacing='0' cellpadding='2'><tr class='reportHeading2WithBackground'>");
        foreach (string heading in new[] { "Semester", "Subject", "Exam", "Held", "Marks", "Status" })
            sb.Append("<td align='left' class='headcellBorder'>" + heading + "</td>");
        sb.Append("</tr>");
        foreach (DataRow dr in dt.Rows)
        {
            int marks = Convert.ToInt32(dr["marksobtained"]);
            sb.Append("<tr><td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["semestername"].ToString()) + "</td>"
                + "<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["subjectcode"] + " - " + dr["subjectname"]) + "</td>"
                + "<td class='cellBorder'>" + (dr["examtype"].ToString() == "R" ? "Regular" : "Supplementary") + "</td>"
                + "<td class='cellBorder'>" + dr["heldmonth"] + "/" + dr["heldyear"] + "</td>"
                + "<td class='cellBorder'>" + (marks == -1 ? "AB" : marks == -2 ? "-" : marks == -3 ? "Grade" : marks.ToString()) + "</td>"
                + "<td class='cellBorder'>" + dr["status"] + "</td></tr>");
        }
        return sb.Append("</table>").ToString();
    }
}

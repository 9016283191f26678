/*
 * Produces a toppers report. Page load fills the batch list with recent years. ShowToppersList
 * fetches marks for a course, batch, branch, semester and section, then lays out ranked lists. The
 * report can cover everyone, one list per caste, one per branch, or one per branch and caste.
 * Every list is cut to nooftoppers by AppendStudents.
 */
using System;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ajax;
using System.Data;
using NsCAPDAL;

public partial class Examinations_rpttoppers : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Examinations_rpttoppers));
        if (!IsPostBack)
        {
            // The list starts at the current year in the converted time and counts down six times.
            // If the year is Y, the items are Y, Y-1 and so on down to Y-5.
            int year=General.ConvertUTCTimeToIndianTime().Year;
            for (int i = 0; i < 6; i++)
            {
                ddlbatch.Items.Add(new ListItem(year.ToString(), year.ToString()));
                year--;
            }
        }
    }

    [AjaxMethod]
    public string ShowToppersList(int courseid, int batch, int branchid, bool branchwise, bool categorywise, int[] arrbranchid, string[] arrbranchname,
        int nooftoppers, int semesterid, int sectionid)
    {
        StringBuilder strData = new StringBuilder();
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        // A null table gives an error message and an empty one gives "No marks entered".
        DataTable tblToppers = objAdmin.GetToppers(courseid, batch, branchid, semesterid, sectionid);
        if (tblToppers != null)
        {
            if (tblToppers.Rows.Count > 0)
            {
                strData.Append("<div id='tblReport' style='background-color:White'>");
                strData.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                strData.Append("<tr><td align='center'>" + General.ReportHead("TOPPERS LIST") + "</td></tr>");
                strData.Append("<tr><td valign='top'>");
                strData.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                strData.Append("<tr class='reportHeading2WithBackground'>");
                strData.Append("<td class='headcellBorder'>Sl.No</td>");
                strData.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
                strData.Append("<td class='headcellBorder' align='left'>Student Name</td>");
                strData.Append("<td class='headcellBorder' align='center'>%</td>");
                strData.Append("</tr>");

                DataRow[] drstudents = null;
                DataView dvToppers = tblToppers.DefaultView;
                if (!branchwise)
                {
                    if (!categorywise)
                    {
                        // An empty filter selects all rows, sorted by obtainedpercent from highest
                        // to lowest.
                        drstudents = tblToppers.Select("", "obtainedpercent desc");
                        strData.Append(AppendStudents(drstudents, nooftoppers));
                    }
                    else
                    {
                        // ToTable(true, "caste") yields the distinct castes. Sorted by name, each
                        // caste gets a heading row and its own capped list.
                        DataTable tblcaste = dvToppers.ToTable(true, "caste");
                        DataRow[] drcastes = tblcaste.Select("", "caste");
                        foreach (DataRow drcaste in drcastes)
                        {
                            strData.Append("<tr><td align='left' colspan='4' class='cellBorder'><b>" + drcaste["caste"].ToString() + "</b></td></tr>");
                            drstudents = tblToppers.Select("caste='" + drcaste["caste"].ToString() + "'", "obtainedpercent desc");
                            strData.Append(AppendStudents(drstudents, nooftoppers));
                        }
                    }
                }
                else
                {
                    // arrbranchid and arrbranchname are paired by index. Every branch gets a
                    // heading row, but students are listed only when that branch has rows.
                    for (int i = 0; i < arrbranchid.Length; i++)
                    {
                        drstudents = tblToppers.Select("branchid=" + arrbranchid[i] + "", "obtainedpercent desc");
                        strData.Append("<tr><td align='left' colspan='4' class='cellBorder'><b>" + HttpUtility.HtmlEncode(arrbranchname[i]) + "</b></td></tr>");
                        
                        if (drstudents.Length > 0)
                        {
                            if (!categorywise)
                            {
                                strData.Append(AppendStudents(drstudents, nooftoppers));
                            }
                            else
                            {
                                // Filtering the view by branch first means only castes present in
                                // that branch get headings.
                                DataTable tblcaste = new DataView(tblToppers, "branchid=" + arrbranchid[i], "", DataViewRowState.CurrentRows).ToTable(true, "caste");
                                DataRow[] drcastes = tblcaste.Select("", "caste");
                                foreach (DataRow drcaste in drcastes)
                                {
                                    strData.Append("<tr><td align='left' colspan='4' class='cellBorder'><b>" + drcaste["caste"].ToString() + "</b></td></tr>");
                                    drstudents = tblToppers.Select("branchid=" + arrbranchid[i] + " and caste='" + drcaste["caste"].ToString() + "'", "obtainedpercent desc");
                                    strData.Append(AppendStudents(drstudents, nooftoppers));
                                }
                            }
                        }
                    }
                }
                strData.Append("</table>");
                strData.Append("</td></tr>");
                strData.Append("</table>");
                strData.Append("</div>");
                // The utility buttons get a handler that clears divreport and calls ResizeIFrame.
                strData.Append("<br/>" + General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
            }
            else
            {
                strData.Append("<span class='style24'>No marks entered !</span>");
            }
        }
        else
        {
            strData.Append("<span class='style24'>Sorry, error when getting data !</span>");
        }
        return strData.ToString();
    }

    /// <summary>
    /// Expects rows already sorted by percentage. It numbers them from 1 and stops once count
    /// passes NoOfToppers, so rank is simply position. With 5 rows and NoOfToppers 3, rows 1 to 3
    /// are written and the loop breaks at the fourth. A value of 0 or less yields an empty string.
    /// </summary>
    private string AppendStudents(DataRow[] drstudents, int NoOfToppers)
    {
        StringBuilder strData = new StringBuilder();
        int count = 1;
        foreach (DataRow dr in drstudents)
        {
            if (count > NoOfToppers)
            {
                break;
            }
            strData.Append("<tr>");
            strData.Append("<td class='cellBorder'>" + count + "</td>");
            strData.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
            strData.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
            strData.Append("<td class='cellBorder' align='center'>" + dr["obtainedpercent"].ToString() + "</td>");

            strData.Append("</tr>");
            count++;
        }
        return strData.ToString();
    }
}

/*
 * Checks the toppers list: the top N students of a batch by percent, either overall, per branch,
 * per category, or per branch and then per category. Toppers sends fixed course and branch arrays
 * and varies only the batch, the two grouping flags and N. Rows strips the HTML down so that a
 * whole list compares as a single string.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ToppersTests
{
    const string Page = "/Examinations/rpttoppers.aspx";

    static string Toppers(int batch, bool branchwise, bool categorywise, int count) =>
        Site.Value(Page, "Examinations_rpttoppers", "ShowToppersList", new
        {
            courseid = 1, batch, branchid = 0, branchwise, categorywise, arrbranchid = new[] { 1, 2 },
            arrbranchname = new[] { "Computer Science", "Electronics" }, nooftoppers = count, semesterid = -1, sectionid = 0
        });

    // The rows of the list as "group|rank roll percent" lines, in order.
    static string Rows(string html) => string.Join("\n", Regex.Matches(html,
        "<b>([^<]*)</b>|<td class='cellBorder'>(\\d+)</td><td class='cellBorder' align='left'>([^<]*)</td><td class='cellBorder' align='left'>[^<]*</td><td class='cellBorder' align='center'>([^<]*)</td>")
        .Select(m => m.Groups[1].Success ? m.Groups[1].Value + "|" : m.Groups[2].Value + " " + m.Groups[3].Value + " " + m.Groups[4].Value));

    [Fact]
    public void OverallListIsTheTopNByPercent()
    {
        // The batch year list includes the current year, taken as UTC plus 330 minutes.
        Assert.Contains("<option value=\"" + DateTime.UtcNow.AddMinutes(330).Year + "\">", Site.Page(Page));
        // Rank follows descending percent, and asking for 3 returns exactly three rows.
        Assert.Equal("1 24A02 92.00\n2 24B01 87.00\n3 24A01 83.50", Rows(Toppers(2024, false, false, 3)));

        // The apostrophe is doubled for SQL and must come back as &#39; in the HTML.
        Site.WithChange("update tblstudents set studentname = 'Kiran D''Souza' where rollno = '24A02'", "update tblstudents set studentname = 'Kiran Kumar' where rollno = '24A02'",
            () => Assert.Contains("24A02</td><td class='cellBorder' align='left'>Kiran D&#39;Souza</td>", Toppers(2024, false, false, 1)));
    }

    [Fact]
    public void BranchWiseListIsTheTopNOfEachBranch()
    {
        // Each branch gets its own top 2, with ranks restarting at 1 under each branch heading.
        Assert.Equal("Computer Science|\n1 24A02 92.00\n2 24A01 83.50\nElectronics|\n1 24B01 87.00\n2 24B02 67.50", Rows(Toppers(2024, true, false, 2)));
    }

    [Fact]
    public void CategoryWiseListIsTheTopNOfEachCategory()
    {
        Assert.Equal("BC|\n1 24A02 92.00\nOC|\n1 24B01 87.00", Rows(Toppers(2024, false, true, 1)));
        // With both flags set, category headings nest under each branch and ranks restart within
        // every category.
        Assert.Equal("Computer Science|\nBC|\n1 24A02 92.00\nOC|\n1 24A01 83.50\nElectronics|\nBC|\n1 24B02 67.50\nOC|\n1 24B01 87.00", Rows(Toppers(2024, true, true, 1)));
    }

    [Fact]
    public void BatchWithoutMarksSaysSo()
    {
        // A batch with no marks returns only a message span.
        Assert.Equal("<span class='style24'>No marks entered !</span>", Toppers(2023, false, false, 3));
    }
}

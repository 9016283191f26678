/*
 * Checks the exam-fee due list by calling its report methods for one course and matching fragments
 * of the HTML they return. Report fixes the course and its name, so each test varies only the
 * method, the branch and the semester. Most tests use branch 0 and semester -1. The regular,
 * earlier-regular, supply and earlier-supply layouts are each checked for the rows they include or
 * leave out, the per-group totals, the grand total and the total written in words.
 */
using Xunit;

public class ExamFeeDueListTests
{
    const string Page = "/Examinations/rptexamfeeduelist.aspx";

    /// <summary>
    /// The anonymous object's property names are the argument names sent to the report method, and
    /// the course value comes back in the heading checked below.
    /// </summary>
    static string Report(string method, int branchId = 0, int semesterId = -1) =>
        Site.Value(Page, "Examinations_rptexamfeeduelist", method, new { courseId = 1, branchId, semesterId, course = "B.Tech" });

    [Fact]
    public void RegularListHasTheUnpaidStudentsWithTotalsInFiguresAndWords()
    {
        string html = Report("ShowRegularDuesReport");
        Assert.Contains("B.Tech REGULAR EXAM FEE DUE LIST", html);
        Assert.Contains("<td colspan='5'>Semester 3, Computer Science</td>", html);
        // Rows are numbered from 1, and the amount is printed with two decimals in a right-aligned
        // cell; the two assertions after it expect other roll numbers to be absent from the list.
        Assert.Contains("<td class='cellBorder'>1</td><td class='cellBorder'>15A03</td><td class='cellBorder'>Chaitanya Reddy</td><td class='cellBorder'>9000000003</td><td align='right' class='cellBorder'>750.00</td>", html);
        Assert.DoesNotContain("15A01", html);
        Assert.DoesNotContain("15A02", html);
        // The first group totals 3750.00 and the grand total is 4500.00, which leaves 750.00 for
        // the remaining groups.
        Assert.Contains("<td colspan='4' align='right'>Total</td><td align='right'>3750.00</td>", html);
        Assert.Contains("Semester 3, Electronics", html);
        Assert.Contains("<td colspan='4'>Grand Total</td><td>4500.00</td>", html);
        // The words line spells out the same figure as the grand total, so changing the total must
        // also change this text.
        Assert.Contains("<td colspan='5'>Rupees Four Thousand Five Hundred Only</td>", html);
    }

    [Fact]
    public void RegularListAsksForTheExamMonthOfASemesterWithoutOne()
    {
        // Branch 1 with semester 5 selects a semester that has no exam month set, so the report
        // shows a prompt in place of rows and has no grand total.
        string html = Report("ShowRegularDuesReport", 1, 5);
        Assert.Contains("Set exam month/year to Semester 5", html);
        Assert.DoesNotContain("14A01", html);
        Assert.DoesNotContain("Grand Total", html);
    }

    [Fact]
    public void EarlierRegularLayoutChargesTheYearRate()
    {
        // The earlier layout uses plain cells without the border class and charges 600.00 per row
        // here, giving a group total of 3000.00 and a grand total of 4800.00.
        string html = Report("ShowRegularDuesReport_Old");
        Assert.Contains("<td>14A01</td><td>Indira Priya</td><td>9000000009</td><td align='right'>600.00</td>", html);
        Assert.Contains("<td colspan='4' align='right'>Total</td><td align='right'>3000.00</td>", html);
        Assert.Contains("<td colspan='4'>Grand Total</td><td>4800.00</td>", html);
        Assert.Contains("Rupees Four Thousand Eight Hundred Only", html);
    }

    [Fact]
    public void SupplyListChargesTheSlabOfTheSubjectCountLessWhatWasPaid()
    {
        string html = Report("ShowSupplyDuesReport");
        // The header gives every semester three columns, so each student row needs three cells per
        // semester to keep the columns aligned.
        Assert.Contains("<td class='headcellBorder' colspan='3'>Semester 1</td><td class='headcellBorder' colspan='3'>Semester 3</td><td class='headcellBorder' colspan='3'>Semester 5</td>", html);
        Assert.Contains("15A01</td><td class='cellBorder' align='left'>Anil Kumar</td><td class='cellBorder' align='left'>9000000001&nbsp;</td><td class='cellBorder'>1</td><td class='cellBorder' align='right'>300.00</td><td class='cellBorder' align='right'>150.00</td>", html);
        // A zero amount is written as 00.00, not 0.00, and a second semester's three cells follow
        // straight after the first.
        Assert.Contains("14A01</td><td class='cellBorder' align='left'>Indira Priya</td><td class='cellBorder' align='left'>9000000009&nbsp;</td><td class='cellBorder'>1</td><td class='cellBorder' align='right'>300.00</td><td class='cellBorder' align='right'>00.00</td><td class='cellBorder'>1</td><td class='cellBorder' align='right'>350.00</td>", html);
        // A student with nothing due under the supply rules must not appear at all.
        Assert.DoesNotContain("15A02", html);

        // A semester of the header without a regular fee keeps its three columns, empty.
        Site.WithChange("update tblexamfeestructure set semesterid = 2 where examtype = 'R' and semesterid = 1", "update tblexamfeestructure set semesterid = 1 where examtype = 'R' and semesterid = 2",
            () => Assert.Contains("9000000009&nbsp;</td><td class='cellBorder'>&nbsp;</td><td class='cellBorder'>&nbsp;</td><td class='cellBorder'>&nbsp;</td><td class='cellBorder'>1</td><td class='cellBorder' align='right'>350.00</td>", Report("ShowSupplyDuesReport")));
    }

    [Fact]
    public void EarlierSupplyLayoutChargesPerSubjectAndTotals()
    {
        string html = Report("ShowSupplyDuesReport_Old");
        // For each semester the row shows a count and two amounts, then three totals: 150 + 400 =
        // 550, 150 + 100 = 250, and 550 - 250 = 300. Amounts in rows have no decimals.
        Assert.Contains("<td>15A01</td><td>Anil Kumar</td><td>9000000001</td><td align='center'>1</td><td align='right'>150</td><td align='right'>150</td><td align='center'>2</td><td align='right'>400</td><td align='right'>100</td><td align='right'>550</td><td align='right'>250</td><td align='right'>300</td>", html);
        Assert.Contains("<td>14A02</td>", html);
        // The footer totals use a thousands separator and two decimals, and balance equals payable
        // less paid: 1,050.00 - 250.00 = 800.00.
        Assert.Contains("Total Payable</td><td>:</td><td>1,050.00</td>", html);
        Assert.Contains("Total Paid</td><td>:</td><td>250.00</td>", html);
        Assert.Contains("Total Balance</td><td>:</td><td>800.00</td>", html);
    }
}

/*
 * Produces exam fee due lists as HTML strings that client script fetches through the page's
 * [AjaxMethod] members, while Page_Load only registers the type for Ajax and, on the first
 * request, hooks the master page's body onload. Each report method puts a new CAPAdminDAL in the
 * objAdmin field, asks GetExamFeeDueList for a DataSet of regular ('R') or supply ('S') data, and
 * reads its tables by position. It then walks the branch list from General.GetBranches and the
 * semester rows of table 0, filters the other tables with DataTable.Select and Compute, and
 * appends rows to a StringBuilder. The regular reports list unpaid students at one amount each,
 * with group totals and a grand total. The supply reports price each student's subject count per
 * semester and set it beside the summed payments, and when the data layer reports an error the
 * method returns only that message in a span.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using Newtonsoft.Json;
using Ajax;
using System.Security.Cryptography;
using AmountInWords;
using System.Data.SqlClient;
using System.Web.SessionState;
using System.Data.SqlTypes;

public partial class Examinations_rptexamfeeduelist : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object used by the report methods; each of them assigns a new CAPAdminDAL here
    /// before calling GetExamFeeDueList, so a call does not reuse the object set by an earlier one.
    /// </summary>
    CAPAdminDAL objAdmin;
    /// <summary>
    /// Loads no report data itself; report markup is built only when one of the four [AjaxMethod]
    /// members below is called.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page class so that the [AjaxMethod] members below can be called from
        // client script on every request, including postbacks.
        Utility.RegisterTypeForAjax(typeof(Examinations_rptexamfeeduelist));
        if (!IsPostBack)
        {
            // The master page's body tag gets an onload handler on the first load only, which
            // starts the client-side setup.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            // FindControl returns null when the master page has no control with that ID, and in
            // that case the onload hook is simply not added.
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    /// <summary>
    /// Regular-exam due list in which every listed student owes the same single amount, taken from
    /// the fee structure by the requested semesterId. Groups are branch and semester pairs, each
    /// with its own heading, numbered rows and total, followed by a grand total and the amount in
    /// words.
    /// </summary>
    [AjaxMethod()]
    public string ShowRegularDuesReport_Old(int courseId, int branchId, int semesterId, string course)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // strErr is passed by ref so the data layer can hand back an error message; an empty
        // string is read as success.
        string strErr = "";
        // 'R' requests the regular-exam data set. The tables are then picked by position, so the
        // order of the tables returned must match these indexes.
        DataSet ds = objAdmin.GetExamFeeDueList(courseId, branchId, semesterId, 'R', ref strErr);
        // Any error text from the data layer replaces the whole report.
        if (strErr == "")
        {
            // With no error but a null DataSet nothing is appended, so the caller receives an
            // empty string rather than a report.
            if (ds != null)
            {
                DataTable dtStudents = ds.Tables[0];
                DataTable dtBranches = ds.Tables[1];
                // Going by how they are used below, table 2 gives the students per branch and
                // semester, table 3 is only tested for a matching row, table 4 is searched by roll
                // number, and table 5 is searched by YearType.
                DataTable dtPaidList = ds.Tables[4];
                DataTable dtBrSemTotal = ds.Tables[3];
                DataTable dtBrSemRegular = ds.Tables[2];
                DataTable dtFeesStructure = ds.Tables[5];
                // Stays 0 when no fee row matches or its AboveSubjectsAmount is DBNull; students
                // are then still listed, each with an amount shown as ".00", and the grand total
                // stays 0, so no grand-total row is written.
                double regularAmount = 0;
                DataRow[] filterRows = null;

                // Regular Fee                                
                if (semesterId < 2)
                {
                    // This uses the semesterId argument, not each student row's semester, so one
                    // amount applies to every group in the report; a request with semesterId 3
                    // prices every listed group at the 'O' rate.
                    filterRows = dtFeesStructure.Select("YearType='F'");
                }
                else
                {
                    filterRows = dtFeesStructure.Select("YearType='O'");
                }
                // When several rows share the YearType, only the first one returned by Select is
                // read.
                if (filterRows.Length > 0)
                {
                    if (filterRows[0]["AboveSubjectsAmount"] != DBNull.Value)
                        regularAmount = Convert.ToDouble(filterRows[0]["AboveSubjectsAmount"]);
                }
                int[] branches = null;
                string[] branchNames = null;

                General objGeneral = new General();
                // branches and branchNames are filled by ref from table 1; both are later indexed
                // with the same i, so the code relies on them having matching lengths.
                objGeneral.GetBranches(dtBranches, ref branches, ref branchNames);
                double grandTotal = 0;
                sb.Append("<center><div id='tblReport' style='background-color:White'>");
                // The outer table has a single column, and the report heading and the inner
                // five-column table each sit in one of its rows.
                sb.Append("<table width='98%' border='1' style='border-collapse:collapse'>");
                // The course name is HTML-encoded before it goes into the heading. Database fields
                // such as semester and branch names are written as they are.
                sb.Append("<tr><td>" + General.ReportHead(HttpUtility.HtmlEncode(course) + " REGULAR EXAM FEE DUE LIST") + "</td></tr>");
                // The five columns here match the colspan values used below: group headings span
                // 5, and total rows span 4 plus the amount cell.
                sb.Append("<tr><td><table width='100%' border='1' cellspacing='0' cellpadding='2'>");

                sb.Append("<tr align='left' class='reportHeading2'>");
                sb.Append("<td>Sl.No</td><td>Roll.No</td><td>Student Name</td><td>Contact.No</td><td align='right'>Amount</td>");
                sb.Append("</tr>");

                // The outer loop runs over branches and the inner loop over semesters, so groups
                // are ordered by branch first.
                for (int i = 0; i < branches.Length; i++)
                {
                    int branchId1 = branches[i];
                    // dtStudents serves as the list of semesters: each of its rows supplies a
                    // SemesterId and SemesterName, and every row is tried once per branch, so 2
                    // branches and 3 rows mean 6 branch and semester groups are checked.
                    foreach (DataRow dr in dtStudents.Rows)
                    {
                        // Convert.ToInt16 throws if the value is DBNull or does not fit in a
                        // short.
                        int semId = Convert.ToInt16(dr["SemesterId"]);

                        // Filter strings are built by joining the integer ids into expressions
                        // such as "BranchId=4 And SemesterId=2"; only whether any row matches is
                        // used.
                        DataRow[] drBranchTotal = dtBrSemTotal.Select("BranchId=" + branchId1 + " And SemesterId=" + semId);
                        double grouptotal = 0;
                        // Rows go into sb1 first so that the group heading, which must come before
                        // them, is written only once it is known that the group is not empty.
                        StringBuilder sb1 = new StringBuilder();
                        // Serial numbers restart at 1 in every branch and semester group.
                        int counter = 1;
                        DataRow[] filterRowsStudents = dtBrSemRegular.Select("BranchId=" + branchId1 + " And SemesterId=" + semId);
                        // If the branch and semester have an entry in dtBrSemTotal, students who
                        // already appear in the paid list are left out. If there is no entry,
                        // every regular student is listed as due.
                        if (drBranchTotal.Length > 0)
                        {
                            foreach (DataRow dr1 in filterRowsStudents)
                            {
                                // Matching is by roll number alone, so any paid row for that roll
                                // number counts the student as paid.
                                DataRow[] drPaid = dtPaidList.Select("RollNo='" + dr1["RollNo"].ToString() + "'");
                                if (drPaid.Length == 0)
                                {
                                    sb1.Append("<tr class='reportData2' align='left'>");
                                    sb1.Append("<td>" + counter + "</td>");
                                    sb1.Append("<td>" + HttpUtility.HtmlEncode(dr1["RollNo"].ToString()) + "</td>");
                                    sb1.Append("<td>" + HttpUtility.HtmlEncode(dr1["StudentName"].ToString()) + "</td>");
                                    sb1.Append("<td>" + HttpUtility.HtmlEncode(dr1["MobileNumber"].ToString()) + "</td>");
                                    // The "#.00" format drops a leading zero and has no group
                                    // separators: 0 is shown as ".00", 0.5 as ".50" and 12345 as
                                    // "12345.00".
                                    sb1.Append("<td align='right'>" + regularAmount.ToString("#.00") + "</td>");
                                    sb1.Append("</tr>");
                                    // Each listed student adds the same regularAmount to both
                                    // totals, so 4 unpaid students at 1500 give a group total of
                                    // 6000.
                                    grouptotal += regularAmount;
                                    grandTotal += regularAmount;
                                    counter++;
                                }
                            }
                        }
                        else
                        {
                            // Without a branch and semester entry, every student in
                            // filterRowsStudents is listed, with the same markup and totals as the
                            // paid-filtered path above.
                            foreach (DataRow dr1 in filterRowsStudents)
                            {
                                sb1.Append("<tr class='reportData2' align='left'>");
                                sb1.Append("<td>" + counter + "</td>");
                                sb1.Append("<td>" + HttpUtility.HtmlEncode(dr1["RollNo"].ToString()) + "</td>");
                                sb1.Append("<td>" + HttpUtility.HtmlEncode(dr1["StudentName"].ToString()) + "</td>");
                                sb1.Append("<td>" + HttpUtility.HtmlEncode(dr1["MobileNumber"].ToString()) + "</td>");
                                sb1.Append("<td align='right'>" + regularAmount.ToString("#.00") + "</td>");
                                sb1.Append("</tr>");
                                grouptotal += regularAmount;
                                grandTotal += regularAmount;
                                counter++;
                            }
                        }
                        // The counter starts at 1, so a value above 1 means at least one student
                        // row was written. Empty branch and semester groups get no heading and no
                        // total.
                        if (counter > 1)
                        {
                            // A blank branch name leaves out the comma, for courses that have no
                            // branches.
                            sb.Append("<tr class='reportHeading1' align='left'><td colspan='5'>" + dr["SemesterName"].ToString() + (branchNames[i] != "" ? ", " + branchNames[i] : "") + "</td></tr>");
                            sb.Append(sb1.ToString());
                            // The total row puts its label across the first four columns and the
                            // sum under Amount, in the same "#.00" format.
                            sb.Append("<tr class='reportHeading2'><td colspan='4' align='right'>Total</td><td align='right'>" + grouptotal.ToString("#.00") + "</td></tr>");
                        }
                    }
                }
                // When every student has paid or the amount is 0, neither the grand total nor the
                // amount in words is written.
                if (grandTotal > 0)
                {
                    sb.Append("<tr class='reportHeading1' align='right'><td colspan='4'>Grand Total</td><td>" + grandTotal.ToString("#.00") + "</td></tr>");

                    AmountInWords.AmountInWords amt = new AmountInWords.AmountInWords();
                    // Converted to decimal for the words routine. The report shows it only when
                    // the grand total is above zero.
                    sb.Append("<tr class='reportHeading1'><td colspan='5'>" + amt.ConvertIntoWords(Convert.ToDecimal(grandTotal)) + "</td></tr>");
                }
                // These three closing steps close, in reverse order, the inner table, the outer
                // table and the centred div opened before the group loop, and they run even when
                // no group rows were written.
                sb.Append("</table></td></tr>");
                sb.Append("</table>");
                sb.Append("</div></center>");
            }
        }
        else
        {
            // No report markup is built on this path; the caller receives only the message.
            sb.Append("<span class='style24'>" + strErr + "</span>");
        }
        return (sb.ToString());
    }

    /// <summary>
    /// Supply-exam due list. For each current-semester row it builds a separate sub-table whose
    /// columns are the earlier semesters, then lists, branch by branch, the students who have
    /// supply subjects, with subject count, payable and paid per earlier semester and their own
    /// payable, paid and balance. Report-wide payable, paid and balance follow when anything is
    /// payable, and then the utility buttons.
    /// </summary>
    [AjaxMethod()]
    public string ShowSupplyDuesReport_Old(int courseId, int branchId, int semesterId, string course)
    {
        StringBuilder sbHtml = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        string strErr = "";
        // 'S' requests the supply-exam data set, which has more tables than the regular one and
        // indexes them differently.
        DataSet ds = objAdmin.GetExamFeeDueList(courseId, branchId, semesterId, 'S', ref strErr);
        if (strErr == "")
        {
            if (ds != null)
            {
                DataTable dtStudents = ds.Tables[0];
                DataTable dtBranches = ds.Tables[1];
                // Tables 3 and 6 differ: table 3 is searched by BranchId and SemesterId for a SlNo
                // used as the supply code, while table 6 is searched by StudentId and Semester for
                // the student's own subject rows.
                DataTable dtSubjectsList = ds.Tables[3];
                DataTable dtBrSemTotal = ds.Tables[4];
                DataTable dtBrSemSubjects = ds.Tables[2];
                DataTable dtFeesStructure = ds.Tables[5];
                DataTable dtPaidList = ds.Tables[7];
                DataTable dtSubjectList = ds.Tables[6];
                DataTable dtSemesters = ds.Tables[8];

                // In each two-slot array, index 0 holds the 'F' fee row and index 1 the 'O' row;
                // later code picks the slot by whether the subject's semester is below 2.
                double[] regularAmount = new double[2];
                double[] incrementAmount = new double[2];
                int[] aboveSubjects = new int[2];
                double[] aboveSubjectAmount = new double[2];
                // The fee rows are read once for the whole report. A missing 'F' or 'O' row leaves
                // that slot at 0, so those semesters come out as zero payable.
                DataRow[] feeRows = dtFeesStructure.Select("YearType='F'");
                if (feeRows.Length > 0)
                {
                    regularAmount[0] = Convert.ToDouble(feeRows[0]["TotalAmount"]);
                    incrementAmount[0] = Convert.ToDouble(feeRows[0]["IncrementAmount"]);
                    aboveSubjects[0] = Convert.ToInt16(feeRows[0]["AboveSubjects"]);
                    aboveSubjectAmount[0] = Convert.ToDouble(feeRows[0]["AboveSubjectsAmount"]);
                }
                feeRows = dtFeesStructure.Select("YearType='O'");
                if (feeRows.Length > 0)
                {
                    regularAmount[1] = Convert.ToDouble(feeRows[0]["TotalAmount"]);
                    incrementAmount[1] = Convert.ToDouble(feeRows[0]["IncrementAmount"]);
                    aboveSubjects[1] = Convert.ToInt16(feeRows[0]["AboveSubjects"]);
                    aboveSubjectAmount[1] = Convert.ToDouble(feeRows[0]["AboveSubjectsAmount"]);
                }

                int[] branches = null;
                string[] branchNames = null;

                General objGeneral = new General();
                objGeneral.GetBranches(dtBranches, ref branches, ref branchNames);
                // The fixed width has horizontal scrolling because each sub-table adds three
                // columns per earlier semester, plus three total columns.
                sbHtml.Append("<center><div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                sbHtml.Append("<table width='98%' border='1' style='border-collapse:collapse'>");
                sbHtml.Append("<tr><td>" + General.ReportHead(HttpUtility.HtmlEncode(course) + " SUPPLY EXAM FEE DUE LIST") + "</td></tr>");
                sbHtml.Append("<tr><td><table width='100%' border='1' cellspacing='0' cellpadding='2'>");
                double grandTotal = 0;
                double grandPaid = 0;



                // Each row here is one current semester with its batch, and the students in it are
                // priced on subjects from the semesters before it.
                foreach (DataRow dr in dtStudents.Rows)
                {
                    int semId = Convert.ToInt16(dr["SemesterId"]);
                    int batch = Convert.ToInt16(dr["Batch"]);
                    // Only semesters before the current one can have supply subjects, so
                    // dtSemesters is filtered to SemesterId below semId. With no earlier
                    // semester, the whole block for this student row is skipped.
                    DataRow[] drSems = dtSemesters.Select("SemesterId<" + semId);
                    if (drSems.Length > 0)
                    {
                        // One supply code per branch per earlier semester. The second dimension is
                        // drSems.Length, but the eachSem index only counts the semesters that pass
                        // the batch test, so some trailing slots can stay 0.
                        int[,] supplyCodes = new int[branches.Length, drSems.Length];
                        // eachSem is the column pointer into supplyCodes. codeIndex walks branches
                        // in the same order as the student loop's i, so supplyCodes[i, eachSem]
                        // later picks this branch's code.
                        int eachSem = 0; int codeIndex = 0;
                        for (codeIndex = 0; codeIndex < branches.Length; codeIndex++)
                        {
                            eachSem = 0;
                            foreach (DataRow dr1 in drSems)
                            {
                                // Batches up to 2009 skip semester 0, so every loop over drSems
                                // must apply this same test; otherwise eachSem falls out of step
                                // with the supplyCodes columns filled here.
                                if (batch > 2009 || dr1["SemesterId"].ToString() != "0")
                                {
                                    // Only the first matching row's SlNo is kept as the branch and
                                    // semester supply code.
                                    DataRow[] drSupCode = dtSubjectsList.Select("BranchId=" + branches[codeIndex] + " And SemesterId=" + dr1["SemesterId"]);
                                    if (drSupCode.Length > 0)
                                    {
                                        supplyCodes[codeIndex, eachSem] = Convert.ToInt32(drSupCode[0]["SlNo"]);
                                    }
                                    else
                                    {
                                        supplyCodes[codeIndex, eachSem] = 0;
                                    }
                                    eachSem++;
                                }
                            }
                        }

                        // sb1 holds the two header rows for this semester's sub-table. It is
                        // rebuilt for each current-semester row because the set of earlier
                        // semesters and the batch test both depend on that row.
                        StringBuilder sb1 = new StringBuilder();
                        // Four fixed headings come first, then one three-column heading for each
                        // earlier semester that passes the batch test, then a three-column Total.
                        sb1.Append("<tr class='reportHeading2' align='left'><td>Sl.No</td><td>Roll.No</td><td>Student Name</td><td>Contact.No</td>");
                        foreach (DataRow dr1 in drSems)
                        {
                            if (batch > 2009 || dr1["SemesterId"].ToString() != "0")
                            {
                                // Batches before 2010 show semester 1 as "First Year", because
                                // semester 0 is dropped for them.
                                if (batch < 2010 && dr1["SemesterId"].ToString() == "1")
                                {
                                    sb1.Append("<td colspan='3'>First Year</td>");
                                }
                                else
                                {
                                    // Shortens the name for the narrow columns, so a name such as
                                    // "Semester 3" becomes "Sem 3".
                                    sb1.Append("<td colspan='3'>" + dr1["SemesterName"].ToString().Replace("Semester", "Sem") + "</td>");
                                }
                            }
                        }
                        sb1.Append("<td align='right' colspan='3'>Total</td></tr>");
                        // The second header row leaves the four fixed columns blank and labels
                        // each semester's three cells; these must match the three cells written
                        // per semester for every student.
                        sb1.Append("<tr class='reportHeading2'><td colspan='4'>&nbsp;</td>");
                        foreach (DataRow dr1 in drSems)
                        {
                            if (batch > 2009 || dr1["SemesterId"].ToString() != "0")
                            {
                                sb1.Append("<td>Count</td><td>Payable</td><td>Paid</td>");
                            }
                        }
                        sb1.Append("<td align='right'>Payable</td><td align='right'>Paid</td><td align='left'>Balance</td></tr>");
                        // isPaymentDue is set as soon as any student in any branch of this
                        // semester has supply subjects, and it decides whether the sub-table is
                        // appended at all.
                        bool isPaymentDue = false;
                        StringBuilder sb2 = new StringBuilder();
                        // Here semesters are the outer grouping and branches the inner one, the
                        // reverse of the regular reports.
                        for (int i = 0; i < branches.Length; i++)
                        {
                            int brId = branches[i];
                            string brName = branchNames[i];
                            StringBuilder sb3 = new StringBuilder();
                            bool isBranchPaymentDue = false;

                            // Students of this branch in the current semester, each checked below
                            // for supply subjects.
                            DataRow[] filterRowsStudents = dtBrSemSubjects.Select("BranchId=" + brId + " And SemesterId=" + semId);
                            int counter = 1;

                            foreach (DataRow dr1 in filterRowsStudents)
                            {
                                double totalAmount = 0;
                                double paidAmount = 0;
                                // StudentId links the student row to its subject rows in table 6.
                                int studId = Convert.ToInt32(dr1["StudentId"]);

                                // Student Subject Wise Amounts
                                DataRow[] filterRows2 = dtSubjectList.Select("StudentId=" + studId);
                                // Students with no supply subjects at all are left out, and so are
                                // the branch and semester headings that only they would trigger.
                                if (filterRows2.Length > 0)
                                {
                                    isPaymentDue = true;
                                    isBranchPaymentDue = true;
                                    // counter numbers only the students who have supply subjects,
                                    // and it restarts at 1 for each branch.
                                    sb3.Append("<tr class='reportData2' align='left'><td>" + counter + "</td><td>" + HttpUtility.HtmlEncode(dr1["RollNo"].ToString()) + "</td>");
                                    sb3.Append("<td>" + HttpUtility.HtmlEncode(dr1["StudentName"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr1["MobileNumber"].ToString()) + "</td>");
                                    // Reset for each student so that eachSem steps through the
                                    // same supplyCodes columns, in the same order, as the header
                                    // loops did.
                                    eachSem = 0;
                                    foreach (DataRow dr2 in drSems)
                                    {
                                        int semester = Convert.ToInt16(dr2["SemesterId"]);
                                        // This is the same batch test as in the header loops,
                                        // applied to the integer; with semester 0 and batch 2009
                                        // this semester contributes no cells.
                                        if (batch > 2009 || semester > 0)
                                        {
                                            // Only the number of matching rows is used: it is the
                                            // subject count that drives the fee, and the rows'
                                            // contents are not read.
                                            DataRow[] stuSubjectRows = dtSubjectList.Select("StudentId=" + studId + " And Semester=" + semester);
                                            int iSubjects = stuSubjectRows.Length;
                                            if (iSubjects > 0)
                                            {
                                                double tAmount = 0;
                                                double pAmount = 0;
                                                // Semesters 0 and 1 use the first-year fee row
                                                // (index 0). Every later semester uses the
                                                // other-year row (index 1).
                                                if (semester < 2)
                                                {
                                                    tAmount = regularAmount[0];
                                                    // When the fee row was missing, aboveSubjects is 0,
                                                    // so every count meets it and the payable becomes
                                                    // aboveSubjectAmount, which is also 0. With
                                                    // aboveSubjects 4 and aboveSubjectAmount 1800, both
                                                    // 4 and 6 subjects cost 1800.
                                                    if (iSubjects >= aboveSubjects[0])
                                                    {
                                                        tAmount = aboveSubjectAmount[0];
                                                    }
                                                    else
                                                    {
                                                        // Below the subject threshold the fee is the
                                                        // per-subject rate times the subject count. For
                                                        // example, a rate of 500 with 3 subjects gives 500 +
                                                        // 500*2 = 1500. At or above aboveSubjects the flat
                                                        // aboveSubjectAmount replaces it.
                                                        tAmount += (tAmount * (iSubjects - 1));
                                                    }
                                                }
                                                else
                                                {
                                                    // Semester 2 and above use slot 1, so the other-year
                                                    // rate, threshold and flat amount apply.
                                                    tAmount = regularAmount[1];
                                                    if (iSubjects >= aboveSubjects[1])
                                                    {
                                                        tAmount = aboveSubjectAmount[1];
                                                    }
                                                    else
                                                    {
                                                        // This is the same per-subject rule with the
                                                        // other-year values: below the threshold, a rate of
                                                        // 600 and 2 subjects give 600 + 600 = 1200.
                                                        tAmount += (tAmount * (iSubjects - 1));
                                                    }
                                                }
                                                // Compute returns DBNull when no paid row matches,
                                                // so pAmount then stays 0. A supply code of 0 (no
                                                // subject list for that branch and semester) will
                                                // match only paid rows whose RefSerialNo is 0.
                                                object amount = dtPaidList.Compute("Sum(Amount)", "RefSerialNo=" + supplyCodes[i, eachSem] + " And RollNo='" + dr1["RollNo"].ToString() + "'");
                                                // The Compute result is checked for both null and
                                                // DBNull, and only a real sum replaces the 0 in
                                                // pAmount.
                                                if (amount != null)
                                                {
                                                    if (amount != DBNull.Value)
                                                    {
                                                        pAmount = Convert.ToDouble(amount);
                                                    }
                                                }

                                                // Amounts are written with default double
                                                // formatting, not the "0,0.00" format used for the
                                                // totals.
                                                sb3.Append("<td align='center'>" + iSubjects + "</td><td align='right'>" + tAmount + "</td><td align='right'>" + pAmount + "</td>");

                                                // totalAmount and paidAmount cover this student
                                                // across all earlier semesters, while grandTotal and
                                                // grandPaid cover every student in the report.
                                                totalAmount += tAmount;
                                                paidAmount += pAmount;
                                                grandTotal += tAmount;
                                                grandPaid += pAmount;

                                            }
                                            else
                                            {
                                                // A semester in which the student has no supply
                                                // subjects shows zeros but adds nothing to any
                                                // total.
                                                sb3.Append("<td align='center'>0</td><td align='right'>0</td><td align='right'>0</td>");
                                            }

                                            // Advanced only for semesters that pass the batch
                                            // filter, which keeps it aligned with how the
                                            // supplyCodes columns were filled.
                                            eachSem++;
                                        }
                                    }

                                    // These three cells sit under the Payable, Paid and Balance
                                    // columns of the Total heading.
                                    sb3.Append("<td align='right'>" + totalAmount + "</td><td align='right'>" + paidAmount + "</td>");
                                    // The balance is payable minus paid, and it can go negative if
                                    // a student overpaid.
                                    sb3.Append("<td align='right'>" + (totalAmount - paidAmount) + "</td></tr>");
                                    counter++;
                                }
                            }
                            // A branch heading is written only when at least one student in it has
                            // supply subjects.
                            if (isBranchPaymentDue)
                            {
                                // The branch heading spans four columns and is written even when
                                // the branch name is blank.
                                sb2.Append("<tr class='reportHeading2'><td align='left' colspan='4'>" + brName + "</td></tr>");
                                sb2.Append(sb3.ToString());
                            }
                        }

                        // A semester's header and rows are appended only if some student in it is
                        // due, so empty semesters leave no trace.
                        if (isPaymentDue)
                        {
                            // The semester name row sits in the single-column outer table, and the
                            // next row holds the sub-table with sb1's headers and sb2's branches
                            // and students.
                            sbHtml.Append("<tr><td align='left' class='reportHeading2'>" + dr["SemesterName"].ToString() + "</td></tr>");
                            sbHtml.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2' border='1'>");
                            sbHtml.Append(sb1.ToString());
                            sbHtml.Append(sb2.ToString());
                            sbHtml.Append("</table></td></tr>");
                        }
                    }
                }
                // Closes the inner and outer tables opened before the semester loop; the totals
                // table below is placed outside them but inside the scrolling div.
                sbHtml.Append("</table></td></tr>");
                sbHtml.Append("</table>");
                if (grandTotal > 0)
                {
                    sbHtml.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                    // The "0,0.00" format adds group separators and two decimals, so 12345.5 is
                    // shown as 12,345.50.
                    sbHtml.Append("<tr class='reportHeading1' align='left'><td align='right'>Total Payable</td><td>:</td><td>" + string.Format("{0:0,0.00}", grandTotal) + "</td>");
                    sbHtml.Append("<td align='right'>Total Paid</td><td>:</td><td>" + string.Format("{0:0,0.00}", grandPaid) + "</td>");
                    // The balance is payable minus paid over the whole report, so overpayment by
                    // some students lowers it, and the result can be negative.
                    sbHtml.Append("<td align='right'>Total Balance</td><td>:</td><td>" + string.Format("{0:0,0.00}", (grandTotal - grandPaid)) + "</td>");
                    sbHtml.Append("</tr>");
                    sbHtml.Append("</table>");
                }
                sbHtml.Append("</div></center><br/>");
                // Appends the buttons returned by General.AppendUtilityButtons, passing the
                // _onCancelClick() script call; this happens only when a DataSet came back without
                // error.
                sbHtml.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
        }
        else
        {
            sbHtml.Append("<span class='style24'>" + strErr + "</span>");
        }
        // Returns the accumulated HTML, which is empty when there was no error and no DataSet.
        return sbHtml.ToString();
    }

    /// <summary>
    /// Regular-exam due list in which the amount comes per semester from the exam fee table rather
    /// than once per request. Semester rows with a null batch are skipped, and semesters missing
    /// from the fee structure get a prompt line. Otherwise each branch and semester group lists its
    /// unpaid students with a group total, followed by a grand total and the amount in words.
    /// </summary>
    [AjaxMethod()]
    public string ShowRegularDuesReport(int courseId, int branchId, int semesterId, string course)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        string strErr = "";
        // In this data set table 5 holds the exam fee per semester and table 6 is the fee
        // structure that is checked for semid.
        DataSet ds = objAdmin.GetExamFeeDueList(courseId, branchId, semesterId, 'R', ref strErr);
        if (strErr == "")
        {
            if (ds != null)
            {
                DataTable dtStudents = ds.Tables[0];
                DataTable dtBranches = ds.Tables[1];
                DataTable dtPaidList = ds.Tables[4];
                DataTable dtBrSemTotal = ds.Tables[3];
                DataTable dtBrSemRegular = ds.Tables[2];
                DataTable dtFeesStructure = ds.Tables[6];
                DataTable dtExamFees = ds.Tables[5];
                // Declared outside the loops but reset for each priced semester, so a value never
                // carries from one semester group to the next.
                double regularAmount = 0;

                int[] branches = null;
                string[] branchNames = null;

                General objGeneral = new General();
                objGeneral.GetBranches(dtBranches, ref branches, ref branchNames);
                double grandTotal = 0;
                sb.Append("<center><div id='tblReport' style='background-color:White'>");
                // Borders here come from CSS classes such as reportTable and cellBorder, where the
                // other regular report uses border attributes.
                sb.Append("<table width='95%' class='reportTable' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr><td>" + General.ReportHead(HttpUtility.HtmlEncode(course) + " REGULAR EXAM FEE DUE LIST") + "</td></tr>");
                sb.Append("<tr><td><table width='100%'  cellspacing='0' cellpadding='2'>");

                sb.Append("<tr align='left' class='reportHeading2WithBackground'>");
                sb.Append("<td>Sl.No</td><td>Roll.No</td><td>Student Name</td><td>Contact.No</td><td align='right'>Amount</td>");
                sb.Append("</tr>");

                for (int i = 0; i < branches.Length; i++)
                {
                    int branchId1 = branches[i];
                    // As in the other regular report, each branch is crossed with every semester
                    // row, so groups come out ordered by branch first.
                    foreach (DataRow dr in dtStudents.Rows)
                    {
                        // Semester rows with a null batch are skipped completely, with no row and
                        // no warning.
                        if (dr["batch"] != DBNull.Value)
                        {
                            // SemesterId is parsed only after the batch check, and a null
                            // SemesterId would still make Convert.ToInt16 throw.
                            int semId = Convert.ToInt16(dr["SemesterId"]);

                            // A semester with no fee-structure row shows a prompt to set the exam
                            // month and year in place of students. It is written once, under the
                            // first branch.
                            DataRow[] semRows = dtFeesStructure.Select("semid=" + semId);
                            if (semRows.Length > 0)
                            {
                                // Reset for each semester so that a semester with no 'R' fee row
                                // shows 0, not the previous semester's amount.
                                regularAmount = 0;
                                // The first 'R' fee row for the semester sets the amount for every
                                // student listed under it.
                                DataRow[] amtrows = dtExamFees.Select("SemesterId=" + semId + " And ExamType='R'");
                                // With no 'R' row for the semester, the students are still listed
                                // at 0, which is shown as ".00".
                                if (amtrows.Length > 0)
                                {
                                    regularAmount = Convert.ToDouble(amtrows[0]["TotalAmount"]);
                                }
                                // As in the other regular report, a matching table 3 row turns on
                                // the paid-list check, and no row lists every student.
                                DataRow[] drBranchTotal = dtBrSemTotal.Select("BranchId=" + branchId1 + " And SemesterId=" + semId);
                                double grouptotal = 0;
                                StringBuilder sb1 = new StringBuilder();
                                int counter = 1;
                                DataRow[] filterRowsStudents = dtBrSemRegular.Select("BranchId=" + branchId1 + " And SemesterId=" + semId);
                                if (drBranchTotal.Length > 0)
                                {
                                    foreach (DataRow dr1 in filterRowsStudents)
                                    {
                                        // The paid list is searched by roll number alone, with no
                                        // semester condition in the filter.
                                        DataRow[] drPaid = dtPaidList.Select("RollNo='" + dr1["RollNo"].ToString() + "'");
                                        if (drPaid.Length == 0)
                                        {
                                            sb1.Append("<tr  align='left'>");
                                            sb1.Append("<td class='cellBorder'>" + counter + "</td>");
                                            sb1.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr1["RollNo"].ToString()) + "</td>");
                                            sb1.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr1["StudentName"].ToString()) + "</td>");
                                            sb1.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr1["MobileNumber"].ToString()) + "</td>");
                                            // Same "#.00" format, so 2500 is shown as 2500.00 and
                                            // 0 as .00.
                                            sb1.Append("<td align='right' class='cellBorder'>" + regularAmount.ToString("#.00") + "</td>");
                                            sb1.Append("</tr>");
                                            grouptotal += regularAmount;
                                            grandTotal += regularAmount;
                                            counter++;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (DataRow dr1 in filterRowsStudents)
                                    {
                                        sb1.Append("<tr align='left'>");
                                        sb1.Append("<td class='cellBorder'>" + counter + "</td>");
                                        sb1.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr1["RollNo"].ToString()) + "</td>");
                                        sb1.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr1["StudentName"].ToString()) + "</td>");
                                        sb1.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr1["MobileNumber"].ToString()) + "</td>");
                                        sb1.Append("<td align='right' class='cellBorder'>" + regularAmount.ToString("#.00") + "</td>");
                                        sb1.Append("</tr>");
                                        grouptotal += regularAmount;
                                        grandTotal += regularAmount;
                                        counter++;
                                    }
                                }
                                if (counter > 1)
                                {
                                    sb.Append("<tr class='reportHeading2WithBackground' align='left'><td colspan='5'>" + dr["SemesterName"].ToString() + (branchNames[i] != "" ? ", " + branchNames[i] : "") + "</td></tr>");
                                    sb.Append(sb1.ToString());
                                    sb.Append("<tr class='reportHeading2WithBackground'><td colspan='4' align='right'>Total</td><td align='right'>" + grouptotal.ToString("#.00") + "</td></tr>");
                                }
                            }
                            else if (i == 0)
                            {
                                // The column is named in lower case here; DataRow lookups fall
                                // back to a case-insensitive match, so this reads the same
                                // SemesterName column as above.
                                sb.Append("<tr class='reportHeading2WithBackground' align='left'><td colspan='5' align='left'>Set exam month/year to " + dr["semestername"].ToString() + "</td></tr>");
                            }
                        }
                    }
                }
                // As before, the grand total and its words appear only when some amount above zero
                // was listed.
                if (grandTotal > 0)
                {
                    sb.Append("<tr class='reportHeading2WithBackground' align='right'><td colspan='4'>Grand Total</td><td>" + grandTotal.ToString("#.00") + "</td></tr>");

                    AmountInWords.AmountInWords amt = new AmountInWords.AmountInWords();
                    sb.Append("<tr class='reportHeading2WithBackground'><td colspan='5'>" + amt.ConvertIntoWords(Convert.ToDecimal(grandTotal)) + "</td></tr>");
                }
                sb.Append("</table></td></tr>");
                sb.Append("</table>");
                sb.Append("</div></center>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>" + strErr + "</span>");
        }
        return (sb.ToString());
    }

    /// <summary>
    /// Supply-exam due list built as one wide table: a header with three columns per semester row
    /// of table 0, then, for each branch, every supply student with subject count, payable and paid
    /// for each semester. Payable comes from the fee-structure range that contains the subject
    /// count, and paid from payments filed under the branch and semester supply code. A student is
    /// listed only if some semester is underpaid or unpriced.
    /// </summary>
    [AjaxMethod()]
    public string ShowSupplyDuesReport(int courseId, int branchId, int semesterId, string course)
    {


        StringBuilder sbHtml = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        string strErr = "";
        DataSet ds = objAdmin.GetExamFeeDueList(courseId, branchId, semesterId, 'S', ref strErr);
        if (strErr == "")
        {
            if (ds != null)
            {
                DataTable dtStudents = ds.Tables[0];
                DataTable dtBranches = ds.Tables[1];
                DataTable dtSubjectsList = ds.Tables[3];
                DataTable dtBrSemTotal = ds.Tables[4];
                DataTable dtBrSemSubjects = ds.Tables[2];
                DataTable dtFeesStructure = ds.Tables[5];
                DataTable dtPaidList = ds.Tables[7];
                DataTable dtSubjectList = ds.Tables[6];
                DataTable dtSemesters = ds.Tables[8];
                // Table 9 is only tested for a row with the semester's semid; without one, that
                // semester's cells stay blank for every student.
                DataTable dtRegularFee = ds.Tables[9];


                int[] branches = null;
                string[] branchNames = null;

                General objGeneral = new General();
                objGeneral.GetBranches(dtBranches, ref branches, ref branchNames);
                // A fixed-width div with horizontal scrolling, since the table grows by three
                // columns per semester.
                sbHtml.Append("<center><div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                sbHtml.Append("<table width='98%' cellpadding='2' cellspacing='0' class='cellBorder'>");
                sbHtml.Append("<tr><td>" + General.ReportHead(HttpUtility.HtmlEncode(course) + " SUPPLY EXAM FEE DUE LIST") + "</td></tr>");
                sbHtml.Append("<tr><td valign='top'>");
                sbHtml.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                double grandTotal = 0;
                double grandPaid = 0;

                // Each row in dtStudents becomes a three-column semester group. The two Total
                // columns are added only when there is more than one semester.
                int semesterCount = dtStudents.Rows.Count;


                sbHtml.Append("<tr class='reportHeading2WithBackground'>");
                sbHtml.Append("<td class='headcellBorder'>Sl.No</td>");
                sbHtml.Append("<td class='headcellBorder'>Roll.No</td>");
                sbHtml.Append("<td class='headcellBorder'>Student Name</td>");
                sbHtml.Append("<td class='headcellBorder'>Contact.No</td>");
                // Header order follows the rows of table 0, and each student's cell loop walks the
                // same rows in the same order, which keeps every student's cells under the right
                // semester.
                foreach (DataRow dr in dtStudents.Rows)
                {
                    sbHtml.Append("<td class='headcellBorder' colspan='3'>" + dr["semestername"].ToString() + "</td>");
                }
                if (semesterCount > 1)
                {
                    sbHtml.Append("<td class='headcellBorder' colspan='2'>Total</td>");
                }
                sbHtml.Append("</tr>");
                sbHtml.Append("<tr class='reportHeading2WithBackground'><td colspan='4'></td>");
                // The second header row has four blank fixed columns, then Subjects, Payable and
                // Paid for each semester, matching the three cells every student row writes per
                // semester.
                foreach (DataRow dr in dtStudents.Rows)
                {
                    sbHtml.Append("<td class='headcellBorder'>Subjects</td>");
                    sbHtml.Append("<td class='headcellBorder'>Payable</td>");
                    sbHtml.Append("<td class='headcellBorder'>Paid</td>");
                }
                if (semesterCount > 1)
                {
                    sbHtml.Append("<td class='headcellBorder'>Payable</td>");
                    sbHtml.Append("<td class='headcellBorder'>Paid</td>");
                }
                sbHtml.Append("</tr>");
                for (int k = 0; k < branches.Length; k++)
                {
                    // Every supply student row for the branch is listed once, across all semester
                    // columns, rather than grouped by semester.
                    DataRow[] drStudents = dtBrSemSubjects.Select("branchid=" + branches[k]);
                    // A branch with no supply student rows produces nothing, not even its heading.
                    if (drStudents.Length > 0)
                    {
                        // Branch Name
                        if (branchNames[k] != string.Empty)
                        {
                            // A blank branch name writes no heading row, but the branch's students
                            // are still listed.
                            sbHtml.Append("<tr class='reportHeading2WithBackground'>");
                            if (semesterCount > 1)
                            {
                                // The span covers all header columns: 4 fixed columns, plus 3 for
                                // each semester, plus the 2 totals. For example, 2 semesters give 4+6+2 = 12.
                                sbHtml.Append("<td class='headcellBorder' colspan='" + (4 + (semesterCount * 3) + 2) + "' align='left' >");
                            }
                            else
                            {
                                // For a single semester the span is fixed at 10, which is wider
                                // than the 7 columns that are actually rendered.
                                sbHtml.Append("<td colspan='10' align='left' class='headcellBorder'>");
                            }
                            sbHtml.Append(branchNames[k]);
                            sbHtml.Append("</td></tr>");
                        }


                        // Numbering restarts at 1 for each branch.
                        int counter = 1;
                        foreach (DataRow dr in drStudents)
                        {

                            // Student details
                            StringBuilder sb1 = new StringBuilder();
                            // Starts false and is set only by a semester that is underpaid or
                            // unpriced; the finished row is discarded if it stays false.
                            bool paymentAvail = false;

                            sb1.Append("<tr>");
                            sb1.Append("<td class='cellBorder'>" + counter + "</td>");
                            // Roll number, name and contact are HTML-encoded, and the contact cell
                            // ends with &nbsp; so an empty number still gives the cell content.
                            sb1.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                            sb1.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                            sb1.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["mobilenumber"].ToString()) + "&nbsp;</td>");
                            foreach (DataRow drSemester in dtStudents.Rows)
                            {
                                // Semesters with no regular-fee row get three empty cells, so
                                // the later semesters stay under their header columns.
                                DataRow[] drFeeSem = dtRegularFee.Select("semid=" + drSemester["semesterid"].ToString());
                                if (drFeeSem.Length > 0)
                                {
                                    // supCode stays 0 when the branch has no subject-list row for
                                    // the semester; the paid lookup below is then skipped, so paid
                                    // shows 0.
                                    int supCode = 0;
                                    DataRow[] drSubj = dtSubjectsList.Select("branchid=" + branches[k] + " and semesterid=" + drSemester["semesterid"].ToString());
                                    if (drSubj.Length > 0)
                                    {
                                        supCode = Convert.ToInt32(drSubj[0]["slno"]);
                                    }

                                    // Student wise subjects
                                    drSubj = dtSubjectList.Select("studentid=" + dr["studentid"].ToString() + " and semester=" + drSemester["semesterid"].ToString());
                                    if (drSubj.Length > 0)
                                    {
                                        // subjectCount is captured before drSubj is reused for the
                                        // fee lookup. That filter keeps fee rows whose fromno to
                                        // tono range contains the count, both ends inclusive, so
                                        // with ranges 1–3 and 4–10 a count of 3 picks the first
                                        // row and 4 picks the second.
                                        int subjectCount = drSubj.Length;

                                        // Fee Structure
                                        drSubj = dtFeesStructure.Select("branchid=" + branches[k] +
                                                                        " and semesterid=" + drSemester["semesterid"].ToString() +
                                                                        " and (" + subjectCount +
                                                                        ">=fromno and " + subjectCount + "<=tono)");


                                        double totalamt = 0;
                                        double paidamt = 0;
                                        // No matching range, or a DBNull totalamount, leaves
                                        // totalamt at 0, and the check below then lists the
                                        // student.
                                        if (drSubj.Length > 0 && drSubj[0]["totalamount"] != DBNull.Value)
                                        {
                                            totalamt = Convert.ToDouble(drSubj[0]["totalamount"]);
                                        }


                                        // Paid Amount
                                        if (supCode > 0)
                                        {
                                            // Payments are summed for this roll number under the
                                            // branch and semester supply code, so payments filed
                                            // under another code do not count toward this
                                            // semester.
                                            object sAmt = dtPaidList.Compute("sum(amount)", "rollno='" + dr["rollno"].ToString() + "' and refserialno=" + supCode);
                                            if (sAmt != null && sAmt != DBNull.Value)
                                            {
                                                paidamt = Convert.ToDouble(sAmt);
                                            }
                                        }

                                        // A student is shown if any semester is underpaid or has
                                        // no fee found (payable 0). Students who have fully paid
                                        // every semester are dropped.
                                        if (paidamt < totalamt || totalamt == 0)
                                        {
                                            // paymentAvail only decides whether the row is kept;
                                            // the cells are written either way.
                                            paymentAvail = true;
                                        }

                                        sb1.Append("<td class='cellBorder'>" + subjectCount + "</td>");
                                        // The "0,0.00" format has two integer zero placeholders,
                                        // so 0 is shown as 00.00 and 5 as 05.00, while 12345.5
                                        // becomes 12,345.50.
                                        sb1.Append("<td class='cellBorder' align='right'>" + string.Format("{0:0,0.00}", totalamt) + "</td>");
                                        sb1.Append("<td class='cellBorder' align='right'>" + string.Format("{0:0,0.00}", paidamt) + "</td>");
                                    }
                                    else
                                    {
                                        // The student has no subjects in this semester, so the
                                        // three cells are blank rather than zero, and paymentAvail
                                        // is not affected.
                                        sb1.Append("<td class='cellBorder'>&nbsp;</td>");
                                        sb1.Append("<td class='cellBorder'>&nbsp;</td>");
                                        sb1.Append("<td class='cellBorder'>&nbsp;</td>");
                                    }
                                }
                                else
                                {
                                    sb1.Append("<td class='cellBorder'>&nbsp;</td><td class='cellBorder'>&nbsp;</td><td class='cellBorder'>&nbsp;</td>");
                                }
                            }

                            // These filler cells keep the row the same width as the header. The
                            // per-student totals are not calculated.
                            if (semesterCount > 1)
                            {
                                sb1.Append("<td class='cellBorder'>&nbsp;</td>");
                                sb1.Append("<td class='cellBorder'>&nbsp;</td>");
                            }

                            sb1.Append("</tr>");

                            // Rows are built for every student but appended only when paymentAvail
                            // is true.
                            if (paymentAvail)
                            {
                                sbHtml.Append(sb1.ToString());
                                // Only listed students are numbered.
                                counter++;
                            }
                        }
                    }
                }
                // Closes the inner table and the outer table's cell; any totals and the utility
                // buttons follow outside them.
                sbHtml.Append("</table></td></tr>");
                sbHtml.Append("</table>");
                // grandTotal is never added to in this method, so the totals table is not
                // rendered.
                if (grandTotal > 0)
                {
                    sbHtml.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                    sbHtml.Append("<tr class='reportHeading1' align='left'><td align='right'>Total Payable</td><td>:</td><td>" + string.Format("{0:0,0.00}", grandTotal) + "</td>");
                    sbHtml.Append("<td align='right'>Total Paid</td><td>:</td><td>" + string.Format("{0:0,0.00}", grandPaid) + "</td>");
                    sbHtml.Append("<td align='right'>Total Balance</td><td>:</td><td>" + string.Format("{0:0,0.00}", (grandTotal - grandPaid)) + "</td>");
                    sbHtml.Append("</tr>");
                    sbHtml.Append("</table>");
                }
                sbHtml.Append("</div></center><br/>");
                // The utility buttons are appended after the div, as in the other supply report.
                sbHtml.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
        }
        else
        {
            sbHtml.Append("<span class='style24'>" + strErr + "</span>");
        }
        return sbHtml.ToString();
    }
}

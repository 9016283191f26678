/*
 * Lets staff record and print attendance for one exam room. The first load fills a room list, and
 * three Ajax methods then work from client script. ShowStudents builds an HTML grid from the
 * seating plan for a room, date and time. Each row of that grid carries its serialno and
 * SequenceNo in name attributes. SaveDetails takes those keys and the grid's values as parallel
 * arrays and sends one batch of UPDATE statements. PrintDetails turns the same kind of arrays into
 * a signed hall-wise report. The methods share no data, since each creates its own data-access
 * object first.
 */
using System;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.Data;

public partial class Examinations_externalattendance : System.Web.UI.Page
{
    /// <summary>
    /// Each method that uses this field assigns it again first, so none relies on a value left by
    /// another call.
    /// </summary>
    private CAPAdminDAL objAdmin;

    #region Page Load

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the page's [AjaxMethod] members stay
        // callable from client script.
        Utility.RegisterTypeForAjax(typeof(Examinations_externalattendance));
        if (!IsPostBack)
        {
            // The body onload hook is added only if the master page exposes a MasterBody control,
            // and is skipped otherwise.
            HtmlGenericControl masterbody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (masterbody != null)
            {
                masterbody.Attributes.Add("onload", "_onBodyLoad()");
            }

            objAdmin = new CAPAdminDAL();
            DataTable tblRooms = objAdmin.GetClassRooms('T');
            // The placeholder row goes in at index 0, so "-Select-" is always the first item. Both
            // the text and value fields bind RoomNo, so its value is "-Select-" too.
            DataRow dr = tblRooms.NewRow();
            dr["RoomNo"] = "-Select-";
            tblRooms.Rows.InsertAt(dr, 0);
            ddlRoom.DataTextField = "RoomNo";
            ddlRoom.DataValueField = "RoomNo";
            ddlRoom.DataSource = tblRooms;
            ddlRoom.DataBind();
        }
    }

    #endregion

    #region Methods

    [AjaxMethod]
    public string ShowStudents(string roomNo, string strDate, string strTime)
    {
        StringBuilder strData = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The converted date is joined to the time text with a space before parsing. If the
        // combined string does not parse, DateTime.Parse throws and no HTML is returned.
        strDate = General.DateConversion(strDate);
        strDate = strDate + " " + strTime;
        DateTime doe = DateTime.Parse(strDate);
        string noofExams = string.Empty;
        string nameOfExam = string.Empty;
        string subjectName = string.Empty;

        // A null table counts as a database error and an empty one means no plan exists. The three
        // out values fill the exam and subject header.
        DataTable tblSeatingPlan = objAdmin.GetSeatingPlan(roomNo, doe, out noofExams, out nameOfExam, out subjectName);
        if (tblSeatingPlan != null)
        {
            if (tblSeatingPlan.Rows.Count > 0)
            {
                strData.Append("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2'>");
                strData.Append("<tr><td align='right' style='width:45%'>Name Of Exam:&nbsp;</td><td align='left' id='tdExam'>" + HttpUtility.HtmlEncode(nameOfExam) + "</td></tr>");
                strData.Append("<tr><td align='right'>Subject:&nbsp;</td><td align='left' id='tdSubject'>" + HttpUtility.HtmlEncode(subjectName) + "</td></tr>");
                strData.Append("</table><br/>");

                strData.Append("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2' id='tblStudents'>");
                // The header checkbox passes the table id and column index 1, the checkbox column
                // that follows Sl.No at index 0.
                strData.Append("<tr class='gvHeaderStyle'><td>Sl.No</td><td><input type='checkbox' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/></td>");
                strData.Append("<td>Roll.No</td><td>Main Answer<br/>Book SNo</td><td>Question<br/>Paper<br/>Set No</td>");
                strData.Append("<td>No Of Addl<br/>Books Taken</td></tr>");

                int count = 1;
                foreach (DataRow dr in tblSeatingPlan.Rows)
                {
                    // The row name holds serialno and the first cell's name holds SequenceNo.
                    // Together these form the key that SaveDetails uses in its WHERE clause. count
                    // is a 1-based display number that is independent of the data.
                    strData.Append("<tr name='" + dr["serialno"].ToString() + "'>");
                    strData.Append("<td name='" + dr["SequenceNo"].ToString() + "'>" + count + "</td>");
                    // A null IsAttend counts as present, so a plan with no saved attendance shows
                    // every student ticked and editable.
                    bool isAttended = true;
                    if (dr["IsAttend"] != DBNull.Value)
                    {
                        isAttended = Convert.ToBoolean(dr["IsAttend"]);
                    }
                    strData.Append("<td>");
                    strData.Append("<input type='checkbox' " + (isAttended ? "checked='checked'" : "") + "  onclick='_onCBClick(this)'>");
                    strData.Append("</td>");
                    strData.Append("<td>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    // For absent students both text inputs render disabled, matching the unticked
                    // checkbox.
                    strData.Append("<td><input type='text' style='width:50px' " + (isAttended ? "" : "disabled='disabled'") + " onkeypress='validate(event)' value='" + dr["MainAnswerBookSNo"].ToString() + "'/></td>");
                    strData.Append("<td>" + dr["SetNo"].ToString() + "</td>");
                    strData.Append("<td><input type='text' style='width:50px' " + (isAttended ? "" : "disabled='disabled'") + " onkeypress='validate(event)' value='" + dr["NoOfAddnls"].ToString() + "'/></td>");
                    strData.Append("</tr>");
                    count++;
                }
                strData.Append("</table>");

                // Save and Print both call _onSaveClick and differ only by the 'S' or 'P' flag.
                strData.Append("<br/><input type='button' value='Save' class='buttonStyle' onclick=\"_onSaveClick('S')\" />");
                strData.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
                strData.Append("<input type='button' value='Print' class='buttonStyle' onclick=\"_onSaveClick('P')\"/>");
            }
            else
            {
                strData.Append("<span class='style24'>Seating plan not generated to this room on selected date & time !</span>");
            }
        }
        else
        {
            strData.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return strData.ToString();
    }

    [AjaxMethod]
    public string SaveDetails(int[] arrserialNo, int[] arrSequenceNo, bool[] arrattendStatus, int[] arrmainAnswerSlno, int[] arrAddnls)
    {
        StringBuilder strQuery = new StringBuilder();

        // All five arrays are read by the same index, so they must be equal in length and in row
        // order. An array shorter than arrSequenceNo throws IndexOutOfRangeException.
        for (int i = 0; i < arrSequenceNo.Length; i++)
        {
            // A present student gets IsAttend=1 with the answer-book number and additional-book
            // count. An absent one gets IsAttend=0 with both columns set to Null. Each statement
            // starts with a space so that the joined statements stay separate.
            if (arrattendStatus[i])
            {
                strQuery.Append(" Update tblSeatingplanDetails Set IsAttend=1,MainAnswerBookSNo=" + arrmainAnswerSlno[i] + ",NoOfAddnls=" + arrAddnls[i] + " Where SerialNo=" + arrserialNo[i] + " And SequenceNo=" + arrSequenceNo[i] + "");
            }
            else
            {
                strQuery.Append(" Update tblSeatingplanDetails Set IsAttend=0,MainAnswerBookSNo=Null,NoOfAddnls=Null Where SerialNo=" + arrserialNo[i] + " And SequenceNo=" + arrSequenceNo[i] + "");
            }
        }
        // With empty arrays the batch is an empty string, and it is still passed on. The DAL's
        // returned string goes back to the caller unchanged.
        objAdmin = new CAPAdminDAL();
        return objAdmin.SaveSeatingPlanDetails(strQuery.ToString());
    }

    [AjaxMethod]
    public string PrintDetails(string[] arrRollNo, bool[] arrAttendance, int[] arrSetNo, int[] arrmainAnswerSlno, int[] arrAddnls, string nameOfExam, string subjectName, string doe)
    {
        StringBuilder strData = new StringBuilder();
        strData.Append("<div id='tblReport' style='background-color:White'>");
        strData.Append("<table width='95%' cellspacing='0' cellpadding='2'>");
        strData.Append("<tr><td colspan='2'>");
        strData.Append(General.VELTEVIOReportHead());
        strData.Append("</td></tr>");
        strData.Append("<tr><td class='reportHeading2' colspan='2'>");
        strData.Append("HALL-WISE ATTENDANCE OF CANDIDATES AND INFORMATION RELATING TO ANSWER BOOKS");
        strData.Append("</td></tr>");

        strData.Append("<tr><td style='width:25%' align='left'>Name of Exam:</td><td align='left'>"+ HttpUtility.HtmlEncode(nameOfExam) +"</td>");
        strData.Append("<tr><td align='left'>Date:</td><td align='left'>"+ HttpUtility.HtmlEncode(doe) +"</td>");
        strData.Append("<tr><td align='left'>Subject:</td><td align='left'>"+ HttpUtility.HtmlEncode(subjectName) +"</td>");
        strData.Append("<tr><td colspan='2'>&nbsp;</td></tr>");
        strData.Append("<tr><td colspan='2'>");
        strData.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        strData.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>S.No.</td><td class='cellBorder'>Hall Ticket No.</td>");
        strData.Append("<td class='cellBorder'>Main Answer<br/>Book S.No.</td><td class='cellBorder'>Question<br/>Paper<br/>Set No.</td>");
        strData.Append("<td>No. of Addl<br/>Books Taken</td><td class='cellBorder'>Signatur of candidate</td>");
        strData.Append("</tr>");
        int count = 1;
        int absentCount = 0;
        // arrRollNo sets the row count, and the other arrays are indexed in parallel with it.
        for (int i = 0; i < arrRollNo.Length; i++)
        {
            strData.Append("<tr>");
            if (!arrAttendance[i])
            {
                absentCount++;
            }
            strData.Append("<td class='cellBorder'>"+ count +"</td>");
            // An absent student's roll-number cell gets a red border, which the note below the
            // table refers to.
            strData.Append("<td class='cellBorder' "+(arrAttendance[i] ? "" : "style='border-color:Red'")+">"+ HttpUtility.HtmlEncode(arrRollNo[i]) +"</td>");
            strData.Append("<td class='cellBorder'>" + arrmainAnswerSlno[i] + "</td>");
            strData.Append("<td class='cellBorder'>" + arrSetNo[i] + "</td>");
            strData.Append("<td class='cellBorder'>" + arrAddnls[i] + "</td>");
            strData.Append("<td class='cellBorder'>&nbsp;</td>");
            strData.Append("</tr>");
            count++;
        }
        strData.Append("</table>");
        strData.Append("</td></tr>");
        // After the loop, count is one past the number of rows, so this brings it back to the
        // allotted total. For example, 30 rows leave count at 31, which becomes 30. With 4 absent,
        // present shows 26.
        count--;
        strData.Append("<tr><td colspan='2'>");
        strData.Append("<div style='width:33%;float:left' class='cellBorder' >No.Alloted:&nbsp;" + count + "</div>");
        strData.Append("<div style='width:33%;float:left' class='cellBorder'>No.Absent:&nbsp;" + absentCount + "</div>");
        strData.Append("<div style='width:33%;float:left' class='cellBorder'>No.Present:&nbsp;" + (count - absentCount) + "</div>");
        strData.Append("</td></tr>");
        strData.Append("<tr><td colspan='2' align='left'>Note: Absentees are rounded in RED ink</td></tr>");
        strData.Append("<tr><td colspan='2' style='height:30px'>&nbsp;</td></tr>");
        strData.Append("<tr class='reportHeading2'><td align='left'>Name & Signature of Invigilator(s)</td><td align='right'>Signature of Chief Superintendent</td></tr>");
        strData.Append("</table>");
        strData.Append("</div>");

        return strData.ToString();
    }
    #endregion
}

<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="externalattendance.aspx.cs" Inherits="Examinations_externalattendance"
    Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script src="../Scripts/jquery-1.2.6.min.js" type="text/javascript"></script>

    <script src="../Scripts/gen.js" type="text/javascript"></script>

    <link href="../Styles/Calendar.css" rel="Stylesheet" type="text/css" />

    <style type="text/css">
        .style24
        {
            color: #993300;
            font-size: medium;
            width: 81px;
        }
    </style>

    <script src="../Scripts/externalattendance.js" type="text/javascript"></script>

    <table style="width: 95%" cellspacing="0" cellpadding="0" border="0">
        <tr>
            <td class="style4" align="left">
                External Attendance
            </td>
        </tr>
        <tr>
            <td align="center">
                <table width="40%" cellpadding="2" cellspacing="2">
                    <tr>
                        <td align="right" class="style24">
                            Select classroom :</td>
                        <td align="left">
                            <asp:DropDownList ID="ddlRoom" runat="server">
                            </asp:DropDownList>
                        </td>
                    </tr>
                    <tr>
                        <td align="right" class="style24">
                            Date of exam :</td>
                        <td align="left">
                            <input type="text" id="txtdate" name="txtdate" class="textStyle" />
                        </td>
                    </tr>
                    <tr>
                        <td align="right" class="style24">
                            Start time :</td>
                        <td align="left">
                            <input type="time" id="txttime" class="textStyle" />
                        </td>
                    </tr>
                    <tr>
                        <td align="center" colspan="2" >
                            <input type="button" value="Show" class="buttonStyle" onclick="_onShowClick()" />
                            <input type="button" class="buttonStyle" 
                                value="Blank Attendence" onclick="_onblankClick()" /></td>
                    </tr>
                    <tr>
                        <td colspan="2">
                            <div id="divreport">
                            </div>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td>
                <div id="divattendance">
                </div>
            </td>
        </tr>
    </table>
    
    
    <!-- load JScalendar at bottom or it will not show correctly -->
 <link rel="stylesheet" type="text/css" media="all" href="../Styles/jsDatePick_ltr.css" />
 <link href="../Styles/calendar.css" rel="stylesheet" type="text/css" />
 <script type="text/javascript" src="../Scripts/jsDatePick.min.1.3.js"></script>
 
 <script type="text/javascript">
  window.onload = function(){
   new JsDatePick({
    useMode:2,
    target:"txtdate",
    endDate:"2010-12-31",
    isStripped:true,
    selectedDate:{
     day:25,
     month:3,
     year:2008
    },
    yearsRange:[1940,2010],
    limitToToday:false,
    cellColorScheme:"blue_light",
    dateFormat:"%d/%m/%Y"
   });
  };
 </script>

</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="studentsupplymarks.aspx.cs"
    Inherits="Examinations_studentsupplymarks" Title="Student Supply Marks" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script src="../Scripts/studentsupplymarks.js" type="text/javascript"></script>
    <div class="mainhead" align="center">Student Marks / Grades</div>
    <div align="center">
        Roll Number : <input type="text" id="txtRollNo" class="textStyle" />
        <input type="button" class="buttonStyle" value="Show" onclick="onShowStudentClick()" />
    </div>
    <div id="divStudent" align="center"></div>
</asp:Content>

<%@ Page Title="Mid Exams" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="midexams.aspx.cs" Inherits="Examinations_midexams" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<center>
<table   border="0" style="width:100%;">
<tr>
<td colspan="9">
    <span class="mainHeading">Internal Marks</span> 
</td>
</tr>
<tr>
    <td>
      Course :  
    </td>
    <td>
        <asp:DropDownList ID="ddlCourse"  
                            Width="35%" runat="server">
                        </asp:DropDownList>
    </td>
</tr>
</table>
</center>
</asp:Content>

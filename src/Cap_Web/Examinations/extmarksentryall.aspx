<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="extmarksentryall.aspx.cs"
    Inherits="Examinations_extmarksentryall" Title="External Marks Import" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // The university's marks or grades of every branch of a course and marks semester, from an uploaded workbook.
        function _onImportClick() {
            var courseId = _getEle('ucCourse').value, semesterId = _getEle('ucSemester').value, year = document.querySelector('select[id$=ddlyear]').value;
            if (courseId <= 0 || semesterId < 0 || year == 0 || _getEle('ddlHeldMonth').value == 0)
                return _showStatusMessage('Please select course, marks semester, held month and year');
            var fileName = _uploadWorkbook('fileWorkbook');
            if (fileName == null) return;
            _showStatusMessage('');
            Examinations_extmarksentryall.ImportAllBranchesData(courseId, semesterId, fileName, _getEle('txtSheet').value,
                _getEle('ddlHeldMonth').value, year, _getEle('ddlExamType').value, function (response) {
                    if (response.error == null) _getEle('divImport').innerHTML = response.value + '</table>';
                    else _callbackError(response);
                });
        }
    </script>
    <div class="mainhead" align="center">External Marks Import</div>
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="false" />
    <div align="center">
        Held month : <select id="ddlHeldMonth"><option value="0">-Month-</option><option value="1">Jan</option><option value="2">Feb</option>
            <option value="3">Mar</option><option value="4">Apr</option><option value="5">May</option><option value="6">Jun</option>
            <option value="7">Jul</option><option value="8">Aug</option><option value="9">Sep</option><option value="10">Oct</option>
            <option value="11">Nov</option><option value="12">Dec</option></select>
        Held year : <asp:DropDownList ID="ddlyear" runat="server"></asp:DropDownList>
        Exam type : <select id="ddlExamType"><option value="R">Regular</option><option value="S">Supply</option></select>
        <br />
        Workbook : <input type="file" id="fileWorkbook" accept=".xls,.xlsx" />
        Sheet : <input type="text" id="txtSheet" value="Sheet1" size="10" />
        <input type="button" class="buttonStyle" value="Import" onclick="_onImportClick()" />
    </div>
    <div id="divImport"></div>
</asp:Content>

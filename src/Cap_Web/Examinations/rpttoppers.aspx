<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="rpttoppers.aspx.cs" Inherits="Examinations_rpttoppers" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        // The top N students of a batch: overall, per branch, per category, or per branch and category.
        function ShowToppers() {
            var batch = document.querySelector('select[id$=ddlbatch]').value, branch = _getEle('ucBranch'), count = _getEle('txtNoOfToppers').value;
            if (_getEle('ucCourse').value <= 0) return _showStatusMessage('Please select Course');
            if (!(parseInt(count, 10) > 0)) return _showStatusMessage('Please enter the number of toppers');
            _showStatusMessage('');
            var branchIds = [], branchNames = [];
            for (var i = 1; i < branch.options.length; i++) {
                if (branch.value <= 0 || branch.value == branch.options[i].value) {
                    branchIds.push(branch.options[i].value);
                    branchNames.push(branch.options[i].text);
                }
            }
            Examinations_rpttoppers.ShowToppersList(_getEle('ucCourse').value, batch, branch.value, _getEle('chkBranchwise').checked,
                _getEle('chkCategorywise').checked, branchIds, branchNames, count, _getEle('ucSemester').value, _getEle('ucSection').value,
                function (response) {
                    if (response.error == null) $('#divreport').html(response.value);
                    else _callbackError(response);
                    ResizeIFrame();
                });
        }
    </script>
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <table style="width: 95%" cellspacing="0" cellpadding="0" border="0">
        <tr>
            <td align="center">
                Batch :
                <asp:DropDownList ID="ddlbatch" runat="server">
                </asp:DropDownList>
                No. of toppers : <input type="text" id="txtNoOfToppers" value="3" size="3" onkeypress="validate(event)" />
                <input type="checkbox" id="chkBranchwise" />Branch wise
                <input type="checkbox" id="chkCategorywise" />Category wise
                <input type="button" class="buttonStyle" value="Show" onclick="ShowToppers()" />
            </td>
        </tr>
        <tr>
            <td>
                <div id="divreport">
                </div>
            </td>
        </tr>
    </table>
</asp:Content>

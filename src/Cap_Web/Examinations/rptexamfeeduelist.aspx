<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptexamfeeduelist.aspx.cs"
    Inherits="Examinations_rptexamfeeduelist" Title="Exam Fee Due List" %>

<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="ucl" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function _onBodyLoad() {
            _updateups('boxoverlay');
        }
        function _onCancelClick() {
            _getEle('divReport').innerHTML = '';
        }
        // The regular or supply due list of the course (a branch and a semester narrow it), in the current or the earlier layout.
        function _onShowClick() {
            if (_getEle('ucCourse').value <= 0) return _showStatusMessage('Please select Course');
            _showStatusMessage('');
            var report = 'Show' + (_getEle('radSupply').checked ? 'Supply' : 'Regular') + 'DuesReport' + (_getEle('chkOld').checked ? '_Old' : '');
            Examinations_rptexamfeeduelist[report](_getEle('ucCourse').value, _getEle('ucBranch').value, _getEle('ucSemester').value,
                ucSelected('ucCourse').text, _showIn('divReport'));
        }
    </script>
    <ucl:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="false" CourseMethods="_onCancelClick()"
        BranchMethods="_onCancelClick()" SemesterMethods="_onCancelClick()" />
    <div class="mainhead" align="center">Exam Fee Due List</div>
    <div align="center">
        <input type="radio" name="radType" id="radRegular" checked="checked" />Regular
        <input type="radio" name="radType" id="radSupply" />Supply
        <input type="checkbox" id="chkOld" />Earlier layout
        <input type="button" class="buttonStyle" value="Show" onclick="_onShowClick()" />
    </div>
    <div id="divReport"></div>
</asp:Content>

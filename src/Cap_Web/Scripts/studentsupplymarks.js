// Script of the student supply marks page: a student's marks and grades per semester, updated or entered anew.

function onShowStudentClick() {
    var rollNo = _getEle('txtRollNo').value.replace(/^\s+|\s+$/g, '');
    if (rollNo == '') return _showStatusMessage('Please enter Roll Number');
    Examinations_studentsupplymarks.ShowStudentMarksData(rollNo, function (response) {
        if (response.error != null) return _callbackError(response);
        _getEle('divStudent').innerHTML = response.value;
        _preselect(_getEle('divStudent'));
        var links = document.querySelectorAll('#divMarks > ul a');
        for (var i = 0; i < links.length; i++) links[i].onclick = function () { _showTab(this.getAttribute('href').substring(1)); return false; };
        if (links.length > 0) _showTab(links[0].getAttribute('href').substring(1));
    });
}

// Plain tabs: the semester's div shows, the others hide.
function _showTab(id) {
    var tabs = document.querySelectorAll('#divMarks > div');
    for (var i = 0; i < tabs.length; i++) tabs[i].style.display = tabs[i].id == id ? '' : 'none';
    var links = document.querySelectorAll('#divMarks > ul a');
    for (var j = 0; j < links.length; j++) links[j].style.fontWeight = links[j].getAttribute('href') == '#' + id ? 'bold' : 'normal';
}

// The stored grade (cell name), held month and year (row title) and exam type (cell name) chosen in their selects.
function _preselect(root) {
    var grades = root.querySelectorAll('select[name=grade]');
    for (var i = 0; i < grades.length; i++) grades[i].value = grades[i].parentNode.getAttribute('name');
    var months = root.querySelectorAll('select[name=ddlMonth]');
    for (var j = 0; j < months.length; j++) {
        var row = months[j].parentNode.parentNode, held = row.title.split('-');
        months[j].value = held[0];
        row.querySelector('select[name=ddlYear]').value = held[1];
        var type = row.querySelector('select[name=ddlexamtype]');
        type.value = type.parentNode.getAttribute('name');
    }
}

// A ticked subject is open for editing; mode 1 marks, 2 grades.
function onEMCheckboxClick(chk, mode) {
    var row = chk.parentNode.parentNode, fields = row.querySelectorAll(mode == 1 ? 'input[type=text]' : 'select');
    for (var i = 0; i < fields.length; i++) {
        if (mode == 2 || i < 2) fields[i].disabled = !chk.checked;
    }
}

// Result and credits of a marks row from the pass marks in its cells' names ("A" = absent).
function onExtMarksBlur(semesterId, slNo) {
    var row = _getEle('tblSem_' + semesterId).rows[slNo + 1], inputs = row.querySelectorAll('input[type=text]');
    var external = inputs[1].value.toUpperCase(), internal = parseInt(inputs[0].value, 10) || 0;
    var extPass = parseInt(row.cells[0].getAttribute('name'), 10), totalPass = parseInt(row.cells[1].getAttribute('name'), 10);
    var passed = external != 'A' && parseInt(external, 10) >= extPass && internal + parseInt(external, 10) >= totalPass;
    inputs[2].value = passed ? inputs[2].getAttribute('name') : 0;
    inputs[2].title = passed ? 'P' : 'F';
}

// Credits of a grade row: the subject's credits unless the grade fails.
function onExtGradesBlur(select) {
    var credits = select.parentNode.parentNode.querySelector('input[type=text]');
    var failed = select.value == 'F' || select.value == 'AB' || select.value == '-';
    credits.value = failed ? 0 : credits.getAttribute('name');
    credits.title = failed ? 'F' : 'P';
}

// The ticked rows of a semester's table and its footer's month, year and exam type.
function _ticked(semesterId) {
    var table = _getEle('tblSem_' + semesterId), entry = { rows: [] };
    for (var i = 0; i < table.rows.length; i++) {
        var row = table.rows[i];
        if (row.getAttribute('name') == '') {
            entry.month = row.querySelector('select[name=ddlMonth]').value;
            entry.year = row.querySelector('select[name=ddlYear]').value;
            entry.examType = row.querySelector('select[name=ddlexamtype]').value;
        }
        else if (row.getAttribute('name') != null && row.querySelector('input[type=checkbox]').checked) entry.rows.push(row);
    }
    if (entry.rows.length == 0) _showStatusMessage('Please tick the subjects to update');
    else if (entry.month == 0 || entry.year == 0) _showStatusMessage('Please select the held month and year');
    else return entry;
    return null;
}

function _saved(response) {
    if (response.error != null) return _callbackError(response);
    if (response.value != '') return _showStatusMessage(response.value);
    _showStatusMessage('Saved');
    onShowStudentClick();
}

function onSaveStudentMarksClick(semesterId, studentId) {
    var entry = _ticked(semesterId);
    if (entry == null) return;
    var ids = [], internals = [], externals = [], credits = [], names = [], results = [];
    for (var i = 0; i < entry.rows.length; i++) {
        var inputs = entry.rows[i].querySelectorAll('input[type=text]'), external = inputs[1].value.toUpperCase();
        ids.push(entry.rows[i].getAttribute('name'));
        internals.push(parseInt(inputs[0].value, 10) || 0);
        externals.push(external == 'A' ? -1 : parseInt(external, 10) || 0);
        credits.push(inputs[2].value);
        names.push(entry.rows[i].cells[1].textContent);
        results.push(inputs[2].title);
    }
    Examinations_studentsupplymarks.SaveStudentSupplyMarks(studentId, semesterId, _getEle('tblStudent').getAttribute('name'), ids, internals,
        externals, credits, names, entry.month, entry.year, results, _getEle('divMarks').getAttribute('name'), entry.examType, _saved);
}

function onSaveStudentGradesClick(semesterId, studentId) {
    var entry = _ticked(semesterId);
    if (entry == null) return;
    var ids = [], names = [], grades = [], credits = [], gradeIds = [];
    for (var i = 0; i < entry.rows.length; i++) {
        var select = entry.rows[i].querySelector('select[name=grade]');
        ids.push(entry.rows[i].getAttribute('name'));
        names.push(entry.rows[i].cells[1].textContent);
        grades.push(select.value);
        gradeIds.push(select.options[select.selectedIndex].getAttribute('name'));
        credits.push(entry.rows[i].querySelector('input[type=text]').value);
    }
    Examinations_studentsupplymarks.SaveStudentSupplyGrades(studentId, semesterId, _getEle('tblStudent').getAttribute('name'), ids, names,
        grades, credits, gradeIds, entry.month, entry.year, entry.examType, _saved);
}

// A new entry for a semester: the regulation's subjects as marks (M) or grade (G) rows, saved like the others.
function onAddNewEntryClick(courseId, branchId, semesterId, regulation, mode) {
    if (regulation == '-') {
        var select = _getEle('tdregulation' + semesterId).querySelector('select');
        if (select.value == '-') return _showStatusMessage('Please select Regulation');
        regulation = select.value;
        mode = select.options[select.selectedIndex].getAttribute('name');
    }
    var subjects = JSON.parse(Examinations_studentsupplymarks.GetRegulationSubjects(courseId, branchId, semesterId, regulation).value);
    var grades = mode == 'G' ? JSON.parse(Examinations_studentsupplymarks.GetGrades(courseId, regulation).value) : [];
    var studentId = _getEle('hdnstudentid').value, input = "<input type='text' style='width:40px;text-align:center' ";
    var html = "<table width='100%' class='popupTable' cellpadding='2' cellspacing='0' id='tblSem_" + semesterId + "'>"
        + "<tr class='gvHeaderStyle'><td colspan='5'>New entry, regulation " + regulation + "</td></tr><tr class='gvHeaderStyle'><td>Sl.No</td><td>Subject</td>"
        + (mode == 'G' ? '<td>Grade</td>' : '<td>Internal</td><td>External</td>') + '<td>Credits</td></tr>';
    var gradeList = "<select name='grade' onchange='onExtGradesBlur(this)'><option value='-' name='0'>-Grade-</option>";
    for (var g = 0; g < grades.length; g++) gradeList += "<option value='" + grades[g].gradeletter + "' name='" + grades[g].gradeid + "'>" + grades[g].gradeletter + '</option>';
    gradeList += '</select>';
    for (var i = 0; i < subjects.length; i++) {
        var s = subjects[i];
        html += "<tr name='" + s.subjectid + "'><td name='" + s.extpassmarks + "'>" + (i + 1) + ".&nbsp;<input type='checkbox' checked='checked' /></td>"
            + "<td name='" + s.totalpassmarks + "'>" + s.shortform + '(' + s.subjectcode + ')</td>'
            + (mode == 'G' ? "<td name='-'>" + gradeList + '</td>'
                : '<td>' + input + "name='" + s.totalintmaxmarks + "'/></td><td>" + input + "name='" + s.extmaxmarks + "' onblur='onExtMarksBlur(" + semesterId + ',' + (i + 1) + ")'/></td>")
            + '<td>' + input + "name='" + s.credits + "' disabled='disabled' title='-'/></td></tr>";
    }
    var months = "<select name='ddlMonth'><option value='0'>Month</option>", years = "<select name='ddlYear'><option value='0'>Year</option>";
    for (var m = 1; m <= 12; m++) months += "<option value='" + m + "'>" + m + '</option>';
    for (var y = new Date().getFullYear(), n = 0; n < 5; n++, y--) years += "<option value='" + y + "'>" + y + '</option>';
    html += "<tr name='' title='0-0'><td colspan='3'><b>Held Month & Year</b>&nbsp;" + months + '</select>&nbsp;' + years + '</select></td>'
        + "<td><b>Exam Type</b>&nbsp;<select name='ddlexamtype'><option value='R'>Regular/Supply</option><option value='S'>Supply</option></select></td>"
        + "<td><input type='button' class='newbuttonStyle' value='Save' onclick='" + (mode == 'G' ? 'onSaveStudentGradesClick(' : 'onSaveStudentMarksClick(')
        + semesterId + ',' + studentId + ")'/></td></tr></table>";
    _getEle('sem' + semesterId).innerHTML = html;
}

// Script of the external attendance page: a hall's candidates, their attendance saved, and the attendance sheet.

function _getRoom() {
    var selects = document.getElementsByTagName('select');
    for (var i = 0; i < selects.length; i++) {
        if (/ddlRoom$/.test(selects[i].id)) return selects[i];
    }
    return null;
}

function _onBodyLoad() {
    _updateups('boxoverlay');
}

// The room, date (dd/mm/yyyy) and start time the shown list is for; null (with a message) when one is missing.
function _session() {
    var room = _getRoom().value, date = _getEle('txtdate').value, time = _getEle('txttime').value;
    if (room == '-Select-') return _showStatusMessage('Please select classroom');
    if (!/^\d{1,2}\/\d{1,2}\/\d{4}$/.test(date)) return _showStatusMessage('Please enter the date of exam as dd/mm/yyyy');
    if (time == '') return _showStatusMessage('Please enter the start time');
    _showStatusMessage('');
    return { room: room, date: date, time: time };
}

function _onShowClick() {
    var session = _session();
    _getEle('divreport').innerHTML = '';
    if (session != null)
        Examinations_externalattendance.ShowStudents(session.room, session.date, session.time, _showIn('divattendance'));
}

function _onCancelClick() {
    _getEle('divattendance').innerHTML = '';
    _getEle('divreport').innerHTML = '';
}

// A present candidate's answer book boxes are open, an absent one's closed.
function _onCBClick(chk) {
    var cells = chk.parentNode.parentNode.cells;
    cells[3].getElementsByTagName('input')[0].disabled = !chk.checked;
    cells[5].getElementsByTagName('input')[0].disabled = !chk.checked;
}

function _number(input) {
    return input.disabled || input.value == '' ? 0 : parseInt(input.value, 10);
}

// The shown rows as the server methods take them; blank leaves attendance and answer books unmarked.
function _rows(blank) {
    var rows = { serialNo: [], sequenceNo: [], attend: [], rollNo: [], setNo: [], mainAnswer: [], addnls: [] };
    var table = _getEle('tblStudents').rows;
    for (var i = 1; i < table.length; i++) {
        var cells = table[i].cells;
        rows.serialNo.push(parseInt(table[i].getAttribute('name'), 10));
        rows.sequenceNo.push(parseInt(cells[0].getAttribute('name'), 10));
        rows.attend.push(blank || cells[1].getElementsByTagName('input')[0].checked);
        rows.rollNo.push(cells[2].textContent);
        rows.setNo.push(parseInt(cells[4].innerHTML, 10) || 0);
        rows.mainAnswer.push(blank ? 0 : _number(cells[3].getElementsByTagName('input')[0]));
        rows.addnls.push(blank ? 0 : _number(cells[5].getElementsByTagName('input')[0]));
    }
    return rows;
}

function _print(rows) {
    Examinations_externalattendance.PrintDetails(rows.rollNo, rows.attend, rows.setNo, rows.mainAnswer, rows.addnls,
        _getEle('tdExam').textContent, _getEle('tdSubject').textContent, _getEle('txtdate').value, _showIn('divreport'));
}

// S saves the attendance, P prints the hall-wise sheet.
function _onSaveClick(mode) {
    var rows = _rows(false);
    if (mode == 'P') return _print(rows);
    Examinations_externalattendance.SaveDetails(rows.serialNo, rows.sequenceNo, rows.attend, rows.mainAnswer, rows.addnls,
        function (response) {
            if (response.error != null) _callbackError(response);
            else _showStatusMessage(response.value == '' ? 'Attendance saved' : response.value);
        });
}

// The sheet for the hall's candidates with no attendance marked.
function _onblankClick() {
    var session = _session();
    if (session == null) return;
    var response = Examinations_externalattendance.ShowStudents(session.room, session.date, session.time);
    _getEle('divattendance').innerHTML = response.value;
    if (_getEle('tblStudents') != null) _print(_rows(true));
}

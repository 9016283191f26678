// Stand-in for the jsDatePick date picker script, which no package registry serves. It keeps what the pages use:
// new JsDatePick({ target: <input id>, dateFormat: "%d/%m/%Y" }) shows a month calendar under the input when it is
// clicked and writes the chosen day into it in that format. Other options are accepted and not used.
function JsDatePick(options) {
    var input = document.getElementById(options.target), format = options.dateFormat || '%d/%m/%Y', box = null;
    var two = function (n) { return (n < 10 ? '0' : '') + n; };
    var show = function (year, month) {
        if (box == null) {
            box = document.createElement('div');
            box.style.cssText = 'position:absolute;background:#fff;border:1px solid #888;padding:4px;z-index:10;font-size:12px';
            input.parentNode.appendChild(box);
        }
        var first = new Date(year, month, 1), days = new Date(year, month + 1, 0).getDate();
        var html = '<div><a href="#" data-move="-1">&lt;</a> ' + first.toLocaleString('en', { month: 'long' }) + ' ' + year
            + ' <a href="#" data-move="1">&gt;</a></div><table><tr>';
        for (var blank = 0; blank < first.getDay(); blank++) html += '<td></td>';
        for (var day = 1; day <= days; day++) {
            html += '<td><a href="#" data-day="' + day + '">' + day + '</a></td>';
            if ((first.getDay() + day) % 7 == 0) html += '</tr><tr>';
        }
        box.innerHTML = html + '</tr></table>';
        box.style.display = '';
        box.onclick = function (e) {
            var a = e.target;
            if (a.getAttribute('data-move') != null) show(year, month + parseInt(a.getAttribute('data-move'), 10));
            else if (a.getAttribute('data-day') != null) {
                input.value = format.replace('%d', two(parseInt(a.getAttribute('data-day'), 10))).replace('%m', two(month + 1)).replace('%Y', year);
                box.style.display = 'none';
            }
            return false;
        };
    };
    input.onclick = function () {
        var today = new Date();
        show(today.getFullYear(), today.getMonth());
    };
}

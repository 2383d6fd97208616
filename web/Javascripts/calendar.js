// calendar(box): the date box's picker that the pages' code opens on click or focus (calendar() takes the box
// that raised the event). It asks for the date (yyyy-MM-dd, today's when the box is empty) and puts it into the box
// when it is a date in that format or in the format of the date the box holds (the culture's, e.g. M/d/yyyy), or empty
// (the box cleared); any other answer leaves the box as it was.
function calendar(box) {
    box = box || window.event.srcElement || window.event.target;
    if (box.calendarOpen) return;
    box.calendarOpen = true;
    var d = new Date();
    var today = d.getFullYear() + "-" + ("0" + (d.getMonth() + 1)).slice(-2) + "-" + ("0" + d.getDate()).slice(-2);
    var value = window.prompt("yyyy-MM-dd", box.value || today);
    var own = box.value.replace(/\d{4}/, 'yyyy').replace(/\d\d?/, 'M').replace(/\d\d?/, 'd');
    if (value != null && (value == '' || isDate(value, 'yyyy-MM-dd') || isDate(value, own))) box.value = value;
    window.setTimeout(function () { box.calendarOpen = false; }, 500);

    function isDate(value, format) { // a day of the calendar written in the format (yyyy, MM or M, dd or d)
        var order = [], p = {}, m = new RegExp('^' + format.replace(/yyyy|MM?|dd?|\W/g, function (t) {
            if (/\W/.test(t)) return '\\' + t;
            order.push(t.charAt(0));
            return t == 'yyyy' ? '(\\d{4})' : '(\\d\\d?)';
        }) + '$').exec(value);
        for (var i = 0; m && i < order.length; i++) p[order[i]] = +m[i + 1];
        var date = new Date(p.y, p.M - 1, p.d);
        return date.getFullYear() == p.y && date.getMonth() == p.M - 1 && date.getDate() == p.d;
    }
}

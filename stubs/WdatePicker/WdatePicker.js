// Stand-in for the third-party date picker WdatePicker (its WdatePicker.js, which no package registry here serves),
// served at /WdatePicker/WdatePicker.js (start.sh's nginx). The date boxes of the DatePicker controls and of
// UIHelper.SetCalendarToWebControl are read-only and call WdatePicker() on click (so does the shared calendar(box) of
// Javascripts/calendar.js); it asks for the date in the box's format (its option dateFmt, else yyyy-MM-dd), the
// box's date or today's offered, and puts the answer into the clicked box (option el: the box or its id) when it is a
// date in that format or in the format of the date the box holds (the culture's, e.g. M/d/yyyy), or empty (the box
// cleared); any other answer leaves the box as it was, as the real picker hands over only dates.
function WdatePicker(options) {
    options = options || {};
    var box = options.el || (window.event && (window.event.srcElement || window.event.target));
    if (typeof box == 'string') box = document.getElementById(box);
    if (!box || box.calendarOpen) return;
    box.calendarOpen = true;
    var format = options.dateFmt || 'yyyy-MM-dd', d = new Date();
    var today = format.replace(/yyyy/, d.getFullYear()).replace(/MM/, ('0' + (d.getMonth() + 1)).slice(-2))
        .replace(/M/, d.getMonth() + 1).replace(/dd/, ('0' + d.getDate()).slice(-2)).replace(/d/, d.getDate());
    var value = window.prompt(format, box.value || today);
    var own = box.value.replace(/\d{4}/, 'yyyy').replace(/\d\d?/, 'M').replace(/\d\d?/, 'd');
    if (value != null && (value == '' || isDate(value, format) || isDate(value, own))) box.value = value;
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

// 日程 (AddCalendar, EditCalendar)、计划或任务 (AddPlanOrTask, EidtPlanOrTask) 与公告 (AddBulletin, EditBulletin 的有效期) 保存前检查日期：
// 保存按钮调用 FormCheck() / CheckForm()，程序再把日期栏转换为日期
// yyyy-M-d、yyyy/M/d，或英文 (en-US) 浏览器时程序填入的短日期 M/d/yyyy
function IsDate(value) {
    value = value.replace(/^\s+|\s+$/g, '');
    var m = /^(\d{4})[-\/](\d{1,2})[-\/](\d{1,2})$/.exec(value), y = 1, mo = 2, da = 3;
    if (!m) { m = /^(\d{1,2})\/(\d{1,2})\/(\d{4})$/.exec(value); y = 3; mo = 1; da = 2; }
    if (!m) return false;
    var d = new Date(m[y], m[mo] - 1, m[da]);
    return d.getFullYear() == m[y] && d.getMonth() == m[mo] - 1 && d.getDate() == m[da];
}
function CheckDates(ids) {
    for (var i = 0; i < ids.length; i++) {
        if (!IsDate(document.getElementById(ids[i]).value)) {
            alert('日期格式不正确！');
            document.getElementById(ids[i]).focus();
            return false;
        }
    }
    return true;
}
function FormCheck() { return CheckDates(['txtDate']); }
function CheckForm() { return CheckDates(['txtStartDate', 'txtEndDate']); }

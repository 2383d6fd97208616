// 日程 (024 AddCalendar, EditCalendar) 与计划或任务 (060 AddPlanOrTask, EidtPlanOrTask) 保存前检查日期：
// 保存按钮调用 FormCheck() / CheckForm()，程序再把日期栏转换为日期
function IsDate(value) {
    var m = /^(\d{4})[-\/](\d{1,2})[-\/](\d{1,2})$/.exec(value.replace(/^\s+|\s+$/g, ''));
    if (!m) return false;
    var d = new Date(m[1], m[2] - 1, m[3]);
    return d.getFullYear() == m[1] && d.getMonth() == m[2] - 1 && d.getDate() == m[3];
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

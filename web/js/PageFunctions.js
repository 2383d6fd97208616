// 多个页面共用的页面函数 (代码的 onchange 属性与 ExecuteClientFunction 所调用)

// 联系人下拉框 (ddlContact / ddlContacts) 的 onchange：所选联系人的主键放入隐藏栏位 contactkey (保存时服务器读它)，
// 其电话由 AutoCompleteAsyn (gettelfromcontacts) 填入电话栏 (txtContactTel 或 txtTel)
function ddlContactChange(select) {
    var key = document.getElementById('contactkey');
    if (key) key.value = select.value;
    var tel = document.getElementById('txtContactTel') || document.getElementById('txtTel');
    if (!tel) return;
    var xhr = new XMLHttpRequest();
    xhr.open("GET", "../AutoCompleteAsyn.aspx?type=gettelfromcontacts&words=" + encodeURIComponent(select.value), false);
    xhr.send(null);
    tel.value = eval(xhr.responseText).value;
}

// 列表绑定后 (换页、查询)：所选收件人记在隐藏栏位 txt_Keeping_email ("{;$~" 分隔的 "联系人主键{|$^邮箱…"，发送时服务器读它)。
// 本页的勾选框 (…chkSelect，值为 "联系人主键{|$^邮箱") 按其中的主键勾上，勾选或取消时增删其值，换页后所选仍在
function keepingSelectOption(pageSize) {
    var keep = document.getElementById('txt_Keeping_email');
    if (!keep) return;
    var inputs = document.getElementsByTagName('input');
    for (var i = 0; i < inputs.length; i++) {
        var box = inputs[i];
        if (box.type != 'checkbox' || !/chkSelect$/.test(box.id) || box.value.indexOf('{|$^') < 0) continue;
        box.checked = keptAt(keep, box.value) >= 0;
        box.onclick = function () {
            var values = keep.value == '' ? [] : keep.value.split('{;$~'), at = keptAt(keep, this.value);
            if (this.checked && at < 0) values.push(this.value);
            if (!this.checked && at >= 0) values.splice(at, 1);
            keep.value = values.join('{;$~');
        };
    }
}
function keptAt(keep, value) {
    var values = keep.value == '' ? [] : keep.value.split('{;$~');
    for (var i = 0; i < values.length; i++) {
        if (values[i].split('{|$^')[0] == value.split('{|$^')[0]) return i;
    }
    return -1;
}

// 新增保存成功后 (ProvinceInfo、CityInfo、DictionaryInfo、CountryInfo)：提示，并如修改保存时那样置 window.returnValue = true，
// 窗口关闭后打开它的列表页回传，列表重新绑定
function AddSuccess(message) {
    window.returnValue = true;
    alert(message);
}

// 修改保存成功后 (CustAlertInfo、CustOtherNameInfo、CustNPOtherNameInfo)：window.returnValue = true 并关闭窗口，打开它的列表页回传刷新
function ShowSaveOk() {
    window.returnValue = true;
    window.close();
}

// 联系人、客户电话的保存按钮 (ContactsInfo、ContactTelInfo、ContactManTelInfo)：点击做保存的隐藏按钮 btnAdd (最后一个参数)，
// 服务器的 btnAdd_Click 保存；本按钮不回传。电话已存在时的提示不在此
function CheckPhone(key, areaId, telId, extId, message, btnId) {
    document.getElementById(btnId).click();
    return false;
}

// 公告、日程、计划或任务的列表增删改后 (BulletinGeneral 1、PlanOrTaskGeneral 2、CalendarList 5)：
// 框架左边的面板 (LeftPanelPage，其中有公告、计划或任务与日程) 重新载入，显示变动
function RefreshLeftWind(n) {
    if (window.parent && window.parent.frames['left']) window.parent.frames['left'].location.reload();
}

// 多个页面共用的页面函数 (代码的 onchange 属性与 ExecuteClientFunction 所调用)

// 关闭对话窗口，交回其 window.returnValue：页面在 ModalDialogFrame 的 iframe (frmDialog) 中时关闭 ModalDialogFrame 的窗口，
// 页面本身是对话窗口时关闭自己；在主框架中打开的页面 (如菜单的 ChangePassword、FlowInfo) 不关闭框架窗口
function closeDialogWindow() {
    var dialog = window.name == 'frmDialog' ? window.parent : window;
    dialog.returnValue = window.returnValue;
    if (dialog == dialog.top) dialog.close();
}

// 保存成功、选择之后 (所选在 Session) 或记录已不存在时 (ExecuteClientFunction("CloseWindow()"))：返回 true 并关闭对话窗口，
// 打开它的页面回传 (ShowModalDialog2 的 == 1、GetReturnVal 的 true)，重新列出或读取所选
function CloseWindow() {
    window.returnValue = true;
    closeDialogWindow();
}

// 客户或联系人已不存在时 (AddressList、ContactTelList、ContactManTelList、CustEmailsList、SalesList、MoreContactsList)：同 CloseWindow
function CloseWindow2() {
    CloseWindow();
}

// 取消按钮 (CustAlertInfo、CustOtherNameInfo、CustOtherNameList、ProductCreate、CreateNewSale…)：关闭对话窗口，
// returnValue 不变 (其间保存过时为 true)
function Close() {
    closeDialogWindow();
}

// 新增保存成功后 (NewAddress、CreateCustomer、NewCustomerComments、AddCustomerContact、NewLinkComment)：返回 true，
// 问是否继续新增：继续则留在页面 (服务器已清空栏位；给出按钮ID时点击它，如 CreateCustomer 的 btnInit 重置表单)，否则关闭窗口
function ConfirmMessage(btnId) {
    window.returnValue = true;
    if (!confirm('保存成功,是否继续?')) CloseWindow();
    else if (btnId) document.getElementById(btnId).click();
}

// 新增保存成功后 (AddSalesGoal、AddSalesCost、AddBulletin 1、AddPlanOrTask 2、AddCalendar 5)：返回 true，给出 n 时框架左边的
// 面板重新载入 (RefreshLeftWind)；问是否继续新增 name (服务器已清空栏位)，不继续则关闭窗口
function AddContinueConfirm(name, n) {
    window.returnValue = true;
    if (n) RefreshLeftWind(n);
    if (!confirm('新增' + name + '成功,是否继续?')) CloseWindow();
}
function AddContinueConfirm2(name, n) {
    AddContinueConfirm(name, n);
}

// 在主框架中新增日程后 (AddCalendar 带 flag)：左边的面板重新载入，不继续新增则回到日程列表 returnPage
function AddContinueConfirm_Return(name, returnPage, n) {
    RefreshLeftWind(n);
    if (!confirm('新增' + name + '成功,是否继续?')) location.href = returnPage;
}

// 重新打开按钮 (RequirementInfo、ComplainInfo、RequestInfo)：确认 message 后回传
function reopenConfirm(message) {
    return confirm(message);
}

// 服务器的提示 (附件已存在、DictionaryList 的导入导出或删除不成)：显示 message
function ShowMessage(message) {
    alert(message);
}

// 未找到产品时 (ProductCreate)：显示 message
function ShowErr(message) {
    alert(message);
}

// 上传按钮 (NewOrder、QuotationInfo、ContractInfo、RequirementInfo、CommunicationInfo、ComplainInfo、RequestInfo)：在 labelId
// 显示 message (文件上传中……) 并回传；GroupMailSend 只给出 message，显示在其 lblFileUp
function ShowInfo(labelId, message) {
    if (message === undefined) {
        message = labelId;
        labelId = 'lblFileUp';
    }
    var label = document.getElementById(labelId);
    if (label) label.innerHTML = message;
    return true;
}

// 附件控件 (AttachFile) 的上传按钮：未选文件 (fileId) 时不回传，否则同 ShowInfo
function AttachFile_ShowInfo(labelId, fileId, message) {
    if (document.getElementById(fileId).value == '') return false;
    return ShowInfo(labelId, message);
}

// 备份 (1) 与恢复按钮 (BackUpRestoreSet)：服务器处理期间光标显示为等待，按钮回传
function ShowProcessInfo(backup) {
    document.body.style.cursor = 'wait';
    return true;
}

// 备份成功后 (BackUpRestoreSet)：清空备注 txtNote
function ClearText() {
    document.getElementById('txtNote').value = '';
}

// 重置按钮 (CustomerRequirementList、CustomerRequirementList_sub)：清空查询条件的文本框，下拉框选回第一项，按钮回传
function Clear() {
    var boxes = document.getElementsByTagName('input'), lists = document.getElementsByTagName('select');
    for (var i = 0; i < boxes.length; i++) if (boxes[i].type == 'text') boxes[i].value = '';
    for (var j = 0; j < lists.length; j++) lists[j].selectedIndex = 0;
}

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

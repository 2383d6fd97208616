// 多个页面共用的页面函数 (代码的 onchange 属性与 ExecuteClientFunction 所调用)

// 关闭对话窗口，交回其 window.returnValue：页面在 ModalDialogFrame 的 iframe (frmDialog) 中时关闭 ModalDialogFrame 的窗口，
// 页面本身是对话窗口时关闭自己；在主框架中打开的页面 (如菜单的 ChangePassword、FlowInfo) 不关闭框架窗口
function closeDialogWindow() {
    var dialog = window.name == 'frmDialog' ? window.parent : window;
    dialog.returnValue = window.returnValue;
    if (dialog == dialog.top) dialog.close();
}
// 对话窗口 iframe 中的页面自己的 window.close() (ShowSaveOk、程序的 "window.returnValue=…;window.close()") 同样关闭对话窗口
if (window.name == 'frmDialog') window.close = closeDialogWindow;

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

// 日程 (CalendarList) 每次载入时：删除成功后 (隐藏栏位 txtPrompt 为 "save") 提示已删除 (message)，其他时候 ("justShow") 不提示
function PromptWind(message) {
    if (document.getElementById('txtPrompt').value == 'save') alert(message);
}

// 客户导出 (CustExport) 每次载入时：查询条件总是显示 (hiddisplay 只由查询记下，页面无收起条件的按钮)，无须再显示或隐藏
function ConditiondisPlay(state) {
}

// 健康状况 (AddCustomerContact 的 drpHealthState，同 ContactsInfo 的 CheckIsHealth)：选“其他” (CCM_HEALTH_CD 的 4) 时描述 (descId) 方可填写，其他选项时只读
function SetHealthDescrState(ddlId, descId) {
    document.getElementById(descId).readOnly = document.getElementById(ddlId).value != '4';
}

// 客户电话 (AddCustPhone) 换国家时：国家代码栏 (boxId，不可输入) 显示所选国家的代码 (下拉框的值，保存时服务器亦取它)
function SetTelCountryValue(ddlId, boxId) {
    document.getElementById(boxId).value = document.getElementById(ddlId).value;
}

// 查找产品 (ProductSearch) 的选择按钮：产品列表 gvProduct 中有勾选的行才回传，否则提示 message
function checkSelected(message) {
    return CheckSelected('gvProduct', message);
}

// 合同回款 (ContractRemitInfo) 的回款金额 (txtPayAcount) 离开时：大于该付款条项未付的金额 (hfPayItemTotal；修改时加上本笔原来的金额) 时
// 提示 hfmsg 并清空金额，其必填验证即不让保存
function CheckAmtIsMax() {
    var box = document.getElementById('txtPayAcount'), max = parseFloat(document.getElementById('hfPayItemTotal').value);
    if (document.getElementById('hfOptype').value == '2') max += parseFloat(box.defaultValue) || 0;
    if (parseFloat(box.value.replace(/,/g, '')) > max) {
        alert(document.getElementById('hfmsg').value);
        box.value = '';
    }
}

// 投诉、咨询列表 (Complain、Consulatin) 与合同、报价查询 (ContractSearche、QuotationSearche) 的删除按钮 (调用不带 return)：
// 表单中没有勾选的行时提示 warn，有则询问 message，否则不回传；按钮本身不删除的 (Consulatin) 确定后点隐藏的删除按钮 Button3
function OnDelete(message, warn) {
    var e = window.event, button = e.target || e.srcElement, del = document.getElementById('Button3');
    var ok = ShowConfirm(button.form.id, message, warn);
    if (ok && (!del || del == button)) return true;
    e.preventDefault();
    if (ok) del.click();
    return false;
}

// 列表列头的全选框 (列表标记的 doCheckAll(this, 'chkSelect')，Communication、ServiceInfo、CustomerComments 的 showChecked(this))：
// 同一列表中可改的勾选框 (给出 name 时只是 id 以它结尾的) 随它勾上或取消
function doCheckAll(box, name) {
    var table = box.parentNode;
    while (table.tagName != 'TABLE') table = table.parentNode;
    var boxes = table.getElementsByTagName('input');
    for (var i = 0; i < boxes.length; i++) {
        if (boxes[i].type == 'checkbox' && !boxes[i].disabled && (!name || boxes[i].id.slice(-name.length) == name)) boxes[i].checked = box.checked;
    }
}
function showChecked(box) {
    doCheckAll(box);
}

// 公告、日程、计划或任务的列表增删改后 (BulletinGeneral 1、PlanOrTaskGeneral 2、CalendarList 5)：
// 框架左边的面板 (LeftPanelPage，其中有公告、计划或任务与日程) 重新载入，显示变动
function RefreshLeftWind(n) {
    if (window.parent && window.parent.frames['left']) window.parent.frames['left'].location.reload();
}

// 列表 (grid：其 id) 中已勾选的行数；列头 (th) 的全选框与不可改的勾选框不计，列表未显示 (无行) 时为 0
function CheckedRows(grid) {
    var table = document.getElementById(grid), boxes = table ? table.getElementsByTagName('input') : [], n = 0;
    for (var i = 0; i < boxes.length; i++) {
        var cell = boxes[i].parentNode;
        while (cell && cell.tagName != 'TD' && cell.tagName != 'TH') cell = cell.parentNode;
        if (boxes[i].type == 'checkbox' && boxes[i].checked && !boxes[i].disabled && cell && cell.tagName == 'TD') n++;
    }
    return n;
}

// 选择、移动、重新分配等按钮 (return CheckSelected('列表', '提示'))：列表中有勾选的行才回传，否则提示
function CheckSelected(grid, message) {
    if (CheckedRows(grid) > 0) return true;
    alert(message);
    return false;
}

// 导出 (CustListExport、ProductOutput 的 return CheckOper('gvList', '提示'))：同 CheckSelected，须勾选要导出的栏位
function CheckOper(grid, message) {
    return CheckSelected(grid, message);
}

// 删除等按钮 (return ShowConfirm('列表', '确认', '提示'))：列表中没有勾选的行时提示，不回传；有则询问，确定才回传。
// 不带列表的 ShowConfirm() 只询问；不带文字的调用用页面以其语言给出的 PageTexts.confirm、PageTexts.warn
function ShowConfirm(grid, message, warn) {
    if (grid && !CheckSelected(grid, warn || PageTexts.warn)) return false;
    return confirm(message || PageTexts.confirm);
}

// 删除按钮的 onclick (CustAlertsList、CustOtherNameList 的 return ShowConform()，ProductSearch 带确认与提示)：询问，同 ShowConfirm；
// 带提示 warn 时按钮的表单中没有勾选的行则提示，不回传。
// 保存后 (ExecuteClientFunction：客户预警与别名、产品的新增，订单的新建、审核、审批、修改、完成)：返回 true (打开它的列表回传刷新)，
// 提示 message 后关闭窗口；message 问“是否继续?” (CreateOrder，服务器已备好下一张订单) 时确定则留下，取消则关闭
function ShowConform(message, warn) {
    var e = window.event;
    if (e && e.type == 'click') return ShowConfirm(warn && (e.target || e.srcElement).form.id, message, warn);
    window.returnValue = true;
    if (/[?？]$/.test(message)) {
        if (confirm(message)) return;
    }
    else if (message) alert(message);
    CloseWindow();
}

// 部门、用户组的删除 (return deleteChk('确认'[, '不能删除的提示']))：询问，确定才回传。给出提示时 (UserGroupList) 先问
// AutoCompleteAsyn (checkexistusers) 所选用户组 (nodeValue) 下是否有用户，有则提示，不回传
function deleteChk(message, err) {
    if (err) {
        var xhr = new XMLHttpRequest();
        xhr.open("GET", "../AutoCompleteAsyn.aspx?type=checkexistusers&words=" + encodeURIComponent(document.getElementById('nodeValue').value), false);
        xhr.send(null);
        if (eval(xhr.responseText).value == '1') {
            alert(err);
            return false;
        }
    }
    return confirm(message);
}

// 清除日志 (DeleteLog) 的删除：以警示图 imgWarn 的提示 (删除该日期之前的记录) 询问，确定才回传
function BeforeDel() {
    return confirm(document.getElementById('imgWarn').title);
}

// 促销效果分析 (CreateOrEditPromotion 试做中或终止未执行时)：须勾选客户群 (gvCustGroupList)，否则提示 PageTexts.warn
function checkSelect() {
    return CheckSelected('gvCustGroupList', PageTexts.warn);
}

// 单选产品 (ProductSearch 的 SEARCHSINGLE)：勾选一行时取消同一列表中其他行的勾选 (code 的 onclick 在勾选框外的 span 上)
function CheckSingle(box) {
    if (box.tagName != 'INPUT') box = box.getElementsByTagName('input')[0];
    var table = box.parentNode;
    while (table.tagName != 'TABLE') table = table.parentNode;
    var boxes = table.getElementsByTagName('input');
    for (var i = 0; i < boxes.length; i++) {
        if (box.checked && boxes[i] != box && boxes[i].type == 'checkbox') boxes[i].checked = false;
    }
}

// 员工 (EmployeeInfo) 的职位状态 ddlJobStatus 选离职 (2) 时其用户停用 (chkSuspend 勾上不可改，保存时服务器亦然)；
// 订单、报价 (NewOrder、QuotationInfo)：不发邮件 (chkSendMail) 时不能附带附件 (chkSendAtt)
function checkChange() {
    var status = document.getElementById('ddlJobStatus');
    if (status) {
        var suspend = document.getElementById('chkSuspend');
        if (status.value == '2') suspend.checked = true;
        suspend.disabled = status.value == '2';
        return;
    }
    var att = document.getElementById('chkSendAtt');
    att.disabled = !document.getElementById('chkSendMail').checked;
    if (att.disabled) att.checked = false;
}

// 员工 (EmployeeEdit) 的职位状态：离职 (2) 时不显示职位一行 (pnlJob，服务器此时也不取所选职位)
function showJobInfo(select) {
    document.getElementById('pnlJob').style.display = select.value == '2' ? 'none' : '';
}

// 客户群 (CreateCustomerGroup) 换客户类型 (radlCustType) 时服务器清空已有的逻辑表达式 (lstExpression)：
// 已有表达式时先询问 (PageTexts.confirm)，取消则不换
function chkExp(list) {
    var expressions = document.getElementById('lstExpression');
    return !expressions || expressions.options.length == 0 || confirm(PageTexts.confirm);
}

// 联系记录 (Track_ContactInfo) 保存前：拜访日期 (txtVisitDate)、下次行动日期 (txtActionDate) 不是日期的清空，
// 拜访日期必填，其验证即不让保存
function checkdatestr() {
    var ids = ['txtVisitDate', 'txtActionDate'];
    for (var i = 0; i < ids.length; i++) {
        var box = document.getElementById(ids[i]);
        if (box && isNaN(Date.parse(box.value.replace(/-/g, '/')))) box.value = '';
    }
}

// 联系人 (ContactsInfo) 接收群发 (cbl_sms、cbl_email 的第一项)：所勾选的由服务器保存时读取，页面无须另做
function ControlStatus() {
}

// 城市、国家、省份列表 (CityList、CountryList、ProvinceList) 删除失败的提示前：列表外的 div 与窗口同宽，列表较宽时在其中横向滚动
function SetDivWidth(id) {
    var div = document.getElementById(id);
    div.style.width = document.body.clientWidth + 'px';
    div.style.overflowX = 'auto';
}

// 公司标志、产品图片载入后 (onload)：按比例缩小到 w×h 之内
function DrawImage(img, w, h) {
    var scale = Math.min(1, w / img.naturalWidth, h / img.naturalHeight);
    img.width = Math.round(img.naturalWidth * scale);
    img.height = Math.round(img.naturalHeight * scale);
}

// 公司资料 (CompanyInfo) 选择标志文件时：图片 (imgId) 先显示所选的文件
function LoadFile(file, imgId) {
    if (file.files && file.files[0]) document.getElementById(imgId).src = URL.createObjectURL(file.files[0]);
}

// 查询页的“更多”按钮 (btnMore)：显示或隐藏更多条件一行 (trMore)，状态记在隐藏栏位 (id) 中 ('1' 显示，'none' 隐藏)，
// 回传后由 showMoreCondition 恢复；SalesCostGeneral 只在显示时按其中的条件查询
function onClick_show(id) {
    var hid = document.getElementById(id);
    hid.value = hid.value == '1' ? 'none' : '1';
    showMoreCondition(hid.value);
}
function showMoreCondition(value) {
    var row = document.getElementById('trMore');
    if (row) row.style.display = value == '1' ? '' : 'none';
}

// 客户收入 (CustIncomeManager) 列出后：返回收入合计 (txtCount)，关闭后打开它的客户资料回传，重新读出合计
function changeValue() {
    window.returnValue = document.getElementById('txtCount').value;
}

// 新建客户 (CreateCustomer) 的客户来源 (ddlSource)：市场活动 (2) 时才选市场活动 (ddlTGHD)，保存时服务器只在此时记下所选
function changeSource() {
    var source = document.querySelector('select[id$=ddlSource]');
    document.querySelector('select[id$=ddlTGHD]').disabled = source.value != '2';
}

// 活动 (ActivityInfo) 查看时：日期栏不再点开日期选择 (WdatePicker)
function UnBindClick() {
    var inputs = document.getElementsByTagName('input');
    for (var i = 0; i < inputs.length; i++) {
        if (/WdatePicker/.test(inputs[i].getAttribute('onclick'))) inputs[i].onclick = null;
    }
}

// 销售报表 (SalesReport)：type 所指的查询面板 (订单、分析、业务员) 已由服务器载入页面，无须再选
function SetChoisedPanle(type) {
}

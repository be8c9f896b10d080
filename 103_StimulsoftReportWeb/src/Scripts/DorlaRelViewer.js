// The script of the web viewer (DorlaRelViewer): the toolbar menus, the callbacks of the toolbar and of the
// parameters panel, and the small helpers that the controls of the viewer name in their markup.

var stiCallbackViewerId = null;

function stiElement(id) { return document.getElementById(id); }

// Toolbar buttons: the callback runs for the viewer whose button was clicked.
function ToolButton_OnClick(button, viewerId) {
    stiCallbackViewerId = viewerId;
    return !button.disabled;
}

// The argument of a toolbar callback is the name of its action.
function GenerateParameters(viewerId, action) {
    stiCallbackViewerId = viewerId;
    return action;
}

// The answer of a callback is the new HTML of the report.
function CallbackFunction(result, context) {
    var panel = stiElement((stiCallbackViewerId || "") + "_ReportPanel");
    if (panel) panel.innerHTML = result;
}

function ZoomList_OnChange(list, viewerId) {
    stiCallbackViewerId = viewerId;
    return "Zoom" + list.value.replace("%", "");
}

// A drop-down menu of the toolbar: its items run the postback or callback script with the item's action.
function BuildMenu(menus, imagesUrl, funcName, viewerId, showAnimation, printDestination, hasReport, showExportDialog) {
    for (var buttonId in menus) {
        var button = stiElement(buttonId);
        if (!button) continue;
        var items = menus[buttonId];
        var menu = document.createElement("div");
        menu.className = "stiMenu";
        menu.style.display = "none";
        for (var action in items) {
            var parts = items[action].split("##");
            var item = document.createElement("div");
            if (parts[0] == "SEPARATOR") {
                item.className = "stiMenuSeparator";
            } else {
                item.className = "stiMenuItem";
                item.innerHTML = parts[0];
                item.setAttribute("action", action);
                item.onclick = function () {
                    menu.style.display = "none";
                    if (!hasReport) return;
                    stiCallbackViewerId = viewerId;
                    var script = funcName.replace(/callbackAction/g, this.getAttribute("action"));
                    eval(script);
                };
            }
            menu.appendChild(item);
        }
        button.parentNode.appendChild(menu);
        button.onclick = function (menu) {
            return function () { menu.style.display = menu.style.display == "none" ? "" : "none"; };
        }(menu);
    }
}

// The parameters panel.
function ShowPanelParameters(viewerId, button) {
    var panel = stiElement(viewerId + "_RequestPanel");
    if (!panel) return;
    var show = panel.style.display == "none";
    panel.style.display = show ? "" : "none";
    button.className = show ? "pressed" : "out";
}

function stiVariablesPanel(viewerId) {
    var panels = document.querySelectorAll("[allVariablesNames]");
    for (var i = 0; i < panels.length; i++) {
        if (panels[i].id.indexOf(viewerId) == 0) return panels[i];
    }
    return panels.length > 0 ? panels[0] : null;
}

// Sends the values of the parameters: "SubmitParams", then for each variable its name, the state of its check
// box, the start of its range, its value (or the end of its range) and whether it is null, joined by "~#~";
// the variables are joined by "~!~".
function Submit(viewerId, callbackScript) {
    var panel = stiVariablesPanel(viewerId);
    if (!panel) return;
    var names = panel.getAttribute("allVariablesNames").split("+*+*+");
    var values = [];
    for (var i = 0; i < names.length; i++) {
        var prefix = viewerId + names[i];
        var check = stiElement(prefix + "_checkBox");
        var from = stiElement(prefix + "_textBoxFrom");
        var to = stiElement(prefix + "_textBoxTo");
        var isNull = stiElement(prefix + "_checkBoxNullValue");
        var fromText = from ? from.value : "";
        var list = [];
        for (var n = 0; stiElement(prefix + "_textBoxItem" + n); n++) list.push(stiElement(prefix + "_textBoxItem" + n).value);
        var value = to ? to.value : (list.length > 0 ? list.join("; ") : fromText);
        values.push([names[i], check && check.checked ? "true" : "false", to ? fromText : "", value,
            isNull && isNull.checked ? "true" : "false"].join("~#~"));
    }
    stiCallbackViewerId = viewerId;
    eval(callbackScript.replace(/'callbackParams'/g, "'SubmitParams' + " + JSON.stringify(values.join("~!~"))));
}

function Reset(viewerId, startValues) {
    for (var i = 0; i < startValues.length; i++) {
        var input = stiElement(startValues[i][0]);
        if (input) input.value = startValues[i][1];
    }
}

// Forms of the export settings.
function StiShowForm(viewerId, formName) { var form = stiElement(viewerId + formName); if (form) form.style.display = ""; }
function StiHideForm(element, viewerId, formName) { var form = stiElement(viewerId + formName); if (form) form.style.display = "none"; }
function StiApplySettings(element, viewerId, formName) { StiHideForm(element, viewerId, formName); }

// Hover states and inputs that need no answer of the server.
function OverImageButton(cell, name) { cell.className = "over" + name; }
function OutImageButton(cell, name) { cell.className = "out" + name; }
function OverCommandButton(cell) { cell.className = "overCommandButton"; }
function OutCommandButton(cell) { cell.className = "outCommandButton"; }
function OverDropDownMenuItem(cell) { cell.className = "overDropDownMenuItem"; }
function OutDropDownMenuItem(cell) { cell.className = "outDropDownMenuItem"; }
function OverButtonDatePicker(button) { button.className = "overButtonDatePicker"; }
function OutButtonDatePicker(button) { button.className = "outButtonDatePicker"; }
function StiOnChangeTextBox(textBox) { }
function StiMouseDownForm(form) { }
function StiClickCheckBoxExportSettings(checkBox, viewerId, name) { }
function StiClickRadioButtonExportSettings(radioButton, viewerId, name, group) { }
function StiChangeDropDownListExportSettings(list, viewerId, name) { }
function StiKeyUpTextBoxExportSettings(textBox, viewerId, name) { }
function StiDatePickerInit() { }
function StiDatePickerShow(button, format) { }

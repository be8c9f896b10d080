// The client of the mobile viewer (StiMobileViewer): a plain stand-in, as no part holds the viewer's client. The
// buttons of the toolbar and the items of its menus send their names as actions; the pages that the server answers
// are shown in the report panel, the saved and printed reports open as files; the parameters panel shows the variables
// that the report requests and submits their values.

function stiMobileViewerInit(id, url) {
    var viewer = document.getElementById(id);
    if (!viewer) return;
    var panel = document.getElementById(id + "_ReportPanel");
    var pageText = document.getElementById(id + "_PageControlText");
    var pageCount = document.getElementById(id + "_PageControlCountLabel");

    function send(action, extra) {
        if (action.indexOf("Save") == 0 || action.indexOf("Print") == 0) {
            window.open(url + "&stimulsoft_action=" + action, "_blank");
            return;
        }
        var request = new XMLHttpRequest();
        request.open("GET", url + "&stimulsoft_action=" + action + (extra || ""), true);
        request.onload = function () {
            var data = JSON.parse(request.responseText);
            if (panel && data.pagesArray) panel.innerHTML = data.pagesArray.join("");
            if (pageText) pageText.value = data.pageNumber + 1;
            if (pageCount) pageCount.innerHTML = data.pagesCount;
        };
        request.send();
    }

    // The parameters panel: the variables that the report requests, as inputs; Submit sends their values.
    var parametersPanel = document.getElementById(id + "_ParametersPanel");
    var parametersContainer = document.getElementById(id + "_ParametersPanelContainer");
    function showParameters() {
        var request = new XMLHttpRequest();
        request.open("GET", url + "&stimulsoft_action=GetParameters", true);
        request.onload = function () {
            var variables = JSON.parse(request.responseText);
            var html = "";
            for (var i = 0; i < variables.length; i++)
                html += "<div>" + variables[i].alias + " <input data-variable='" + variables[i].name + "' value='" + (variables[i].value || "") + "'/></div>";
            if (parametersContainer) parametersContainer.innerHTML = html;
            if (parametersPanel) parametersPanel.style.display = "";
        };
        request.send();
    }
    function submitParameters() {
        var values = {};
        var inputs = parametersContainer ? parametersContainer.querySelectorAll("[data-variable]") : [];
        for (var i = 0; i < inputs.length; i++) values[inputs[i].getAttribute("data-variable")] = inputs[i].value;
        send("Submit", "&stimulsoft_variables=" + encodeURIComponent(JSON.stringify(values)));
    }

    var buttons = viewer.querySelectorAll("[buttonName]");
    for (var i = 0; i < buttons.length; i++) {
        buttons[i].onclick = function () {
            var name = this.getAttribute("buttonName");
            var menu = document.getElementById(id + "_" + name + "Menu");
            if (name == "Parameters") showParameters();
            else if (name == "Submit") submitParameters();
            else if (name == "Reset") showParameters();
            else if (menu) menu.style.display = menu.style.display == "none" ? "" : "none";
            else send(name);
        };
    }
    if (pageText) pageText.onchange = function () { send("GoToPage", "&stimulsoft_page=" + pageText.value); };

    send("GetPages");
}

// The client of the mobile viewer (StiMobileViewer): a plain stand-in, as no part holds the viewer's client. The
// buttons of the toolbar and the items of its menus send their names as actions; the pages that the server answers
// are shown in the report panel, the saved and printed reports open as files.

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

    var buttons = viewer.querySelectorAll("[buttonName]");
    for (var i = 0; i < buttons.length; i++) {
        buttons[i].onclick = function () {
            var name = this.getAttribute("buttonName");
            var menu = document.getElementById(id + "_" + name + "Menu");
            if (menu) menu.style.display = menu.style.display == "none" ? "" : "none";
            else send(name);
        };
    }
    if (pageText) pageText.onchange = function () { send("GoToPage", "&stimulsoft_page=" + pageText.value); };

    send("GetPages");
}

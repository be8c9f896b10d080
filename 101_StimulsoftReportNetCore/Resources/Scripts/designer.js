/* Stand-in: the client of the designer is in no part of this program. This keeps the page's start call working and says so in the designer's place. */
function StiNetCoreDesigner(options) {
    this.options = options;
    var content = document.getElementById("content" + options.id);
    if (content) content.textContent = "The designer's client script is not part of this program.";
}

/* Stand-in: the client of the viewer is in no part of this program. This keeps the page's start call working and says so in the viewer's place. */
function StiNetCoreViewer(options) {
    this.options = options;
    var content = document.getElementById("content" + options.id);
    if (content) content.textContent = "The viewer's client script is not part of this program.";
}

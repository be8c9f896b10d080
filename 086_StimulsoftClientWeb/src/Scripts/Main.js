// Main.js of the Navigator web client (StiCloudReportsWebClient): a plain stand-in, as no part holds the client.
// It only keeps the options that the page gives; the server fills the collections below when it sends this script.

function StiCloudReportsWebClient(options) {
    this.options = options;
    this.options.encodingDataCollection = {};
    this.options.holidaysCollection = {};
    this.options.calendarDatesCollection = {};
    this.options.timeZoneCollection = {};
    this.options.fontNames = {};
    this.options.defaultExportSettings = {};
}

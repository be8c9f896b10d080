/* Stand-in: the client script of the viewer and designer (stimulsoft.reports.maps.js) is in no part of this program; it is served empty. */

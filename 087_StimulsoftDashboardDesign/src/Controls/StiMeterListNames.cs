// The element editors' meter list and its item stand in this namespace (a list of meters) and, under the same
// names, in Stimulsoft.Report.Design.Controls (027: a single-column drop box of the map and column editors, another
// class). Files that import both namespaces (the expression menus) mean the meter list: these names point them here.
global using StiMeterListBox = Stimulsoft.Dashboard.Design.Controls.StiMeterListBox;
global using StiMeterItem = Stimulsoft.Dashboard.Design.Controls.StiMeterItem;

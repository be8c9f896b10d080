namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a chart shows the buttons of its saved views in the viewer: while the mouse is over it (Default), or always
    /// (OneStateChart).
    /// </summary>
    public enum StiInteractionViewsState
    {
        Default,

        OneStateChart
    }
}

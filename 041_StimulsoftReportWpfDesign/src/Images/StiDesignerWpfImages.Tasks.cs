/*
 * Gathers the task images into regions for chart, dashboard, data, designer settings, group,
 * image, interaction and map. Every accessor has an optional StiImageSize parameter that defaults
 * to Size16x16. It forwards that value, the number 16 and a "Tasks."-prefixed key equal to its own
 * name to the three-argument GetImage of StiDesignerWpfImages. Nothing here keeps state; each
 * method returns whatever GetImage gives for that key and size, so the methods can be called in
 * any order.
 */
namespace Stimulsoft.Report.WpfDesign.Images
{
    /// <summary>
    /// Resource image class containing some required stuff for correct work with report.
    /// </summary>
    public static partial class StiDesignerWpfImages
    {
        #region class Tasks
        public static partial class Tasks
        {
            #region Chart
                /// <summary>
                /// Called with no argument, ChartCommon() calls GetImage("Tasks.ChartCommon", 16,
                /// Base.StiImageSize.Size16x16). Passing a size changes only the third argument,
                /// never the key or the 16.
                /// </summary>
                public static Base.StiScaleImage ChartCommon(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartCommon", 16, size);
                }

                /// <summary>
                /// The key literal must stay in step with the resource name. The compiler checks
                /// the method name but not the text inside the quotes.
                /// </summary>
                public static Base.StiScaleImage ChartConditions(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartConditions", 16, size);
                }

                public static Base.StiScaleImage ChartConstantLines(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartConstantLines", 16, size);
                }

                /// <summary>
                /// ChartFilters and DataFilters in the Data region use separate keys, so each
                /// region can carry its own image for a similarly named task.
                /// </summary>
                public static Base.StiScaleImage ChartFilters(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartFilters", 16, size);
                }

                /// <summary>
                /// Horizontal grid lines have two keys, this one and ChartGridLinesHorizontalRight.
                /// A caller chooses between them by calling the matching method.
                /// </summary>
                public static Base.StiScaleImage ChartGridLinesHorizontal(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartGridLinesHorizontal", 16, size);
                }

                /// <summary>
                /// The Right variant differs from ChartGridLinesHorizontal only by the key suffix,
                /// and both default to Size16x16.
                /// </summary>
                public static Base.StiScaleImage ChartGridLinesHorizontalRight(Base.StiImageSize size = Base.StiImageSize.Size16x16)
        	    {
                    return GetImage("Tasks.ChartGridLinesHorizontalRight", 16, size);
                }

                public static Base.StiScaleImage ChartGridLinesVertical(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartGridLinesVertical", 16, size);
                }

                public static Base.StiScaleImage ChartInteraction(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartInteraction", 16, size);
                }

                /// <summary>
                /// The plain interlacing pair and the radar interlacing pair further down use four
                /// distinct keys, so plain and radar charts do not share an image.
                /// </summary>
                public static Base.StiScaleImage ChartInterlacingHorizontal(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartInterlacingHorizontal", 16, size);
                }

                public static Base.StiScaleImage ChartInterlacingVertical(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartInterlacingVertical", 16, size);
                }

                /// <summary>
                /// ChartLegend, ChartTitle and ChartTable each resolve to a single key; unlike the
                /// QuickButtons pairs, they have no pressed form.
                /// </summary>
                public static Base.StiScaleImage ChartLegend(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartLegend", 16, size);
                }

                public static Base.StiScaleImage ChartLineMarker(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartLineMarker", 16, size);
                }

                public static Base.StiScaleImage ChartMarker(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartMarker", 16, size);
                }

                /// <summary>
                /// Radar grid lines come as horizontal and vertical keys, matching the plain
                /// ChartGridLines pair but without the Right variant that only the plain chart has.
                /// </summary>
                public static Base.StiScaleImage ChartRadarGridLinesHorizontal(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartRadarGridLinesHorizontal", 16, size);
                }

                public static Base.StiScaleImage ChartRadarGridLinesVertical(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartRadarGridLinesVertical", 16, size);
                }

                public static Base.StiScaleImage ChartRadarInterlacingHorizontal(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartRadarInterlacingHorizontal", 16, size);
                }

                public static Base.StiScaleImage ChartRadarInterlacingVertical(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartRadarInterlacingVertical", 16, size);
                }

                /// <summary>
                /// The radar accessors follow the same pattern with "ChartRadar" in the key. For
                /// example, ChartRadarXAxis() resolves to "Tasks.ChartRadarXAxis" with 16 and
                /// Size16x16.
                /// </summary>
                public static Base.StiScaleImage ChartRadarXAxis(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartRadarXAxis", 16, size);
                }

                public static Base.StiScaleImage ChartRadarYAxis(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartRadarYAxis", 16, size);
                }

                public static Base.StiScaleImage ChartSeriesCommon(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartSeriesCommon", 16, size);
                }

                /// <summary>
                /// ChartSeriesLabels and ChartSeriesLabelsCommon are different keys. Calling the
                /// wrong method returns the other key's image rather than failing at compile time.
                /// </summary>
                public static Base.StiScaleImage ChartSeriesLabels(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartSeriesLabels", 16, size);
                }

                public static Base.StiScaleImage ChartSeriesLabelsCommon(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartSeriesLabelsCommon", 16, size);
                }

                public static Base.StiScaleImage ChartStrips(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartStrips", 16, size);
                }

                public static Base.StiScaleImage ChartTable(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartTable", 16, size);
                }

                public static Base.StiScaleImage ChartTitle(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartTitle", 16, size);
                }

                /// <summary>
                /// The size parameter passes straight through. A call such as ChartTopN(size)
                /// reaches GetImage with that exact StiImageSize, so any scaling choice is made
                /// there, not here.
                /// </summary>
                public static Base.StiScaleImage ChartTopN(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartTopN", 16, size);
                }

                public static Base.StiScaleImage ChartTrendLine(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartTrendLine", 16, size);
                }

                /// <summary>
                /// The axis keys cover X, XTop, Y and YRight, one method each. Supporting another
                /// axis means adding a new method with its own key.
                /// </summary>
                public static Base.StiScaleImage ChartXAxis(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartXAxis", 16, size);
                }

                public static Base.StiScaleImage ChartXTopAxis(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartXTopAxis", 16, size);
                }

                public static Base.StiScaleImage ChartYAxis(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartYAxis", 16, size);
                }

                public static Base.StiScaleImage ChartYRightAxis(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	            {
                    return GetImage("Tasks.ChartYRightAxis", 16, size);
                }
            #endregion

            #region Dashboard
            /// <summary>
            /// The Dashboard region keeps the same signature as the chart accessors. A caller can
            /// pass one StiImageSize to any Tasks method, and the same value reaches GetImage each
            /// time.
            /// </summary>
            public static Base.StiScaleImage Dashboard(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.Dashboard", 16, size);
            }

            public static Base.StiScaleImage DashboardImage(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DashboardImage", 16, size);
            }

            public static Base.StiScaleImage DashboardText(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DashboardText", 16, size);
            }

            public static Base.StiScaleImage DashboardWeave(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DashboardWeave", 16, size);
            }
            #endregion

            #region Data
            /// <summary>
            /// The doubled word in DataDataSource appears in the key as well, since each key is
            /// "Tasks." followed by the method name exactly.
            /// </summary>
            public static Base.StiScaleImage DataDataSource(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataDataSource", 16, size);
            }

            public static Base.StiScaleImage DataFilters(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataFilters", 16, size);
            }

            public static Base.StiScaleImage DataGroups(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataGroups", 16, size);
            }

            public static Base.StiScaleImage DataMasterComponent(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataMasterComponent", 16, size);
            }

            public static Base.StiScaleImage DataRelation(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataRelation", 16, size);
            }

            /// <summary>
            /// DataSort and InteractionSort in the Interaction region use different keys, so the
            /// two sort tasks can show different images.
            /// </summary>
            public static Base.StiScaleImage DataSort(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataSort", 16, size);
            }

            public static Base.StiScaleImage DataSummary(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DataSummary", 16, size);
            }
            #endregion

            #region DesignerSettings
            /// <summary>
            /// The keys in this region mix singular "DesignerOption" with plural
            /// "DesignerOptionsGui". Each literal must be matched exactly rather than made uniform.
            /// </summary>
            public static Base.StiScaleImage DesignerOptionAutoSave(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DesignerOptionAutoSave", 16, size);
            }

            public static Base.StiScaleImage DesignerOptionGrid(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DesignerOptionGrid", 16, size);
            }

            /// <summary>
            /// Like every accessor in the class, this one returns the GetImage result directly,
            /// with no check or fallback in between.
            /// </summary>
            public static Base.StiScaleImage DesignerOptionMain(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DesignerOptionMain", 16, size);
            }

            public static Base.StiScaleImage DesignerOptionQuickInfo(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DesignerOptionQuickInfo", 16, size);
            }

            public static Base.StiScaleImage DesignerOptionsGui(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.DesignerOptionsGui", 16, size);
            }
            #endregion

            #region Group
            /// <summary>
            /// The Group keys for DataColumn and Expression share names with those in the Image
            /// region. The prefixes keep them distinct, for example "Tasks.GroupExpression" versus
            /// "Tasks.ImageExpression".
            /// </summary>
            public static Base.StiScaleImage GroupDataColumn(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.GroupDataColumn", 16, size);
            }

            public static Base.StiScaleImage GroupExpression(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.GroupExpression", 16, size);
            }

            public static Base.StiScaleImage GroupSummary(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.GroupSummary", 16, size);
            }
            #endregion

            #region Image
            public static Base.StiScaleImage ImageDataColumn(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.ImageDataColumn", 16, size);
            }

            public static Base.StiScaleImage ImageExpression(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.ImageExpression", 16, size);
            }

            public static Base.StiScaleImage ImageFile(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.ImageFile", 16, size);
            }

            public static Base.StiScaleImage ImageHyperlink(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.ImageHyperlink", 16, size);
            }

            public static Base.StiScaleImage ImageIcon(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.ImageIcon", 16, size);
            }

            /// <summary>
            /// ImageImage repeats the word in both the method name and the key. Renaming the method
            /// does not change the key, so both must be edited together.
            /// </summary>
            public static Base.StiScaleImage ImageImage(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.ImageImage", 16, size);
            }
            #endregion

            #region Interaction
            /// <summary>
            /// InteractionCommon and ChartInteraction in the Chart region use different keys:
            /// "Tasks.InteractionCommon" and "Tasks.ChartInteraction".
            /// </summary>
            public static Base.StiScaleImage InteractionCommon(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.InteractionCommon", 16, size);
            }

            /// <summary>
            /// InteractionDrillDown and InteractionDrillDownParameters are separate keys. The
            /// second is not built from the first; each literal is written out in full.
            /// </summary>
            public static Base.StiScaleImage InteractionDrillDown(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.InteractionDrillDown", 16, size);
            }

            public static Base.StiScaleImage InteractionDrillDownParameters(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.InteractionDrillDownParameters", 16, size);
            }

            public static Base.StiScaleImage InteractionSort(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.InteractionSort", 16, size);
            }
            #endregion

            #region Map
            /// <summary>
            /// The Map region ends the class with two accessors of the same form. A new map task
            /// needs a method with the "Tasks." prefix, the 16 and the optional size parameter to
            /// match.
            /// </summary>
            public static Base.StiScaleImage MapChoropleth(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.MapChoropleth", 16, size);
            }

            public static Base.StiScaleImage MapOnline(Base.StiImageSize size = Base.StiImageSize.Size16x16)
	        {
                return GetImage("Tasks.MapOnline", 16, size);
            }
            #endregion
        }
        #endregion
    }
}

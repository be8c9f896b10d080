/*
 * Holds one on/off switch per report check, as static boolean properties on the nested Checks
 * class. Each property is backed by a private static field that starts as true. Because everything
 * is static, a value written through any setter is seen by every later read in the same
 * application domain. No instance needs to be created and no call order is required. The getters
 * and setters only read and write their field, so this code has no validation, change notification
 * or saving of values.
 */
#region Using

using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Imaging;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Has no fields, properties or methods of its own and only wraps the nested Checks class, so
    /// every switch is reached as StiCheckOptions.Checks.Name without creating any object. Being
    /// sealed, it cannot be subclassed to add or override switches.
    /// </summary>
    public sealed class StiCheckOptions
    {
        #region Fields

        /// <summary>
        /// Declared as an ordinary nested class rather than a static one, but every member below is
        /// static. An instance of Checks would therefore carry no state, and all reads and writes
        /// go to one shared set of fields per application domain.
        /// </summary>
        public class Checks
        {
            /// <summary>
            /// Every switch from here to the end follows the same pattern: a private static field
            /// initialized to true, and a public static property whose getter returns that field
            /// and whose setter overwrites it. The check is enabled from the first access to the
            /// type. Setting a switch to false stays in effect until some code sets it back,
            /// because nothing in this class resets the values.
            /// </summary>
            private static bool noNamePageCheck = true;
            public static bool NoNamePageCheck
            {
                // Reading a property has no side effects, so code may query the same switch many
                // times and get the same answer until a setter runs.
                get { return noNamePageCheck; }
                // The setter stores whatever value it is given without any check, and the change
                // is visible at once to every later read of this property.
                set { noNamePageCheck = value; }
            }

            /// <summary>
            /// Switches are independent of one another: changing this one or any other leaves every
            /// remaining field untouched, and no property reads a second field.
            /// </summary>
            private static bool functionsOnlyForEngineV2Check = true;
            public static bool FunctionsOnlyForEngineV2Check
            {
                get { return functionsOnlyForEngineV2Check; }
                set { functionsOnlyForEngineV2Check = value; }
            }

            /// <summary>
            /// This switch and ComponentStyleIsNotFoundAtComponentCheck further down use two
            /// separate fields, so turning one off does not turn off the other.
            /// </summary>
            private static bool componentStyleIsNotFoundAtPageCheck = true;
            public static bool ComponentStyleIsNotFoundAtPageCheck
            {
                get { return componentStyleIsNotFoundAtPageCheck; }
                set { componentStyleIsNotFoundAtPageCheck = value; }
            }

            private static bool noNameComponentCheck = true;
            public static bool NoNameComponentCheck
            {
                get { return noNameComponentCheck; }
                set { noNameComponentCheck = value; }
            }

            private static bool undefinedComponentCheck = true;
            public static bool UndefinedComponentCheck
            {
                get { return undefinedComponentCheck; }
                set { undefinedComponentCheck = value; }
            }

            private static bool undefinedConnectionCheck = true;
            public static bool UndefinedConnectionCheck
            {
                get { return undefinedConnectionCheck; }
                set { undefinedConnectionCheck = value; }
            }

            /// <summary>
            /// Each of the switches starting here has its own field. Disabling a whole family means
            /// setting each property one by one, because this class has no grouped or master
            /// switch.
            /// </summary>
            private static bool differentAmountOfKeysInDataRelationCheck = true;
            public static bool DifferentAmountOfKeysInDataRelationCheck
            {
                get { return differentAmountOfKeysInDataRelationCheck; }
                set { differentAmountOfKeysInDataRelationCheck = value; }
            }

            private static bool keysInAbsentDataRelationCheck = true;
            public static bool KeysInAbsentDataRelationCheck
            {
                get { return keysInAbsentDataRelationCheck; }
                set { keysInAbsentDataRelationCheck = value; }
            }

            private static bool keysNotFoundRelationCheck = true;
            public static bool KeysNotFoundRelationCheck
            {
                get { return keysNotFoundRelationCheck; }
                set { keysNotFoundRelationCheck = value; }
            }

            private static bool keysTypesMismatchDataRelationCheck = true;
            public static bool KeysTypesMismatchDataRelationCheck
            {
                get { return keysTypesMismatchDataRelationCheck; }
                set { keysTypesMismatchDataRelationCheck = value; }
            }

            private static bool noNameDataRelationCheck = true;
            public static bool NoNameDataRelationCheck
            {
                get { return noNameDataRelationCheck; }
                set { noNameDataRelationCheck = value; }
            }

            private static bool noNameInSourceDataRelationCheck = true;
            public static bool NoNameInSourceDataRelationCheck
            {
                get { return noNameInSourceDataRelationCheck; }
                set { noNameInSourceDataRelationCheck = value; }
            }

            private static bool noNameDataSourceCheck = true;
            public static bool NoNameDataSourceCheck
            {
                get { return noNameDataSourceCheck; }
                set { noNameDataSourceCheck = value; }
            }

            private static bool noNameInSourceDataSourceCheck = true;
            public static bool NoNameInSourceDataSourceCheck
            {
                get { return noNameInSourceDataSourceCheck; }
                set { noNameInSourceDataSourceCheck = value; }
            }

            private static bool undefinedDataSourceCheck = true;
            public static bool UndefinedDataSourceCheck
            {
                get { return undefinedDataSourceCheck; }
                set { undefinedDataSourceCheck = value; }
            }

            /// <summary>
            /// The initializer value true applies once, when the static fields of Checks are first
            /// initialized. Assigning false later is not undone by creating new StiCheckOptions or
            /// Checks objects, because neither type has instance state.
            /// </summary>
            private static bool compilationErrorCheck = true;
            public static bool CompilationErrorCheck
            {
                get { return compilationErrorCheck; }
                set { compilationErrorCheck = value; }
            }

            private static bool lostPointsOnPageCheck = true;
            public static bool LostPointsOnPageCheck
            {
                get { return lostPointsOnPageCheck; }
                set { lostPointsOnPageCheck = value; }
            }

            private static bool orientationPageCheck = true;
            public static bool OrientationPageCheck
            {
                get { return orientationPageCheck; }
                set { orientationPageCheck = value; }
            }

            private static bool columnsWidthGreaterPageWidthCheck = true;
            public static bool ColumnsWidthGreaterPageWidthCheck
            {
                get { return columnsWidthGreaterPageWidthCheck; }
                set { columnsWidthGreaterPageWidthCheck = value; }
            }

            private static bool allowHtmlTagsInTextCheck = true;
            public static bool AllowHtmlTagsInTextCheck
            {
                get { return allowHtmlTagsInTextCheck; }
                set { allowHtmlTagsInTextCheck = value; }
            }

            private static bool canBreakComponentInContainerCheck = true;
            public static bool CanBreakComponentInContainerCheck
            {
                get { return canBreakComponentInContainerCheck; }
                set { canBreakComponentInContainerCheck = value; }
            }

            private static bool canGrowComponentInContainerCheck = true;
            public static bool CanGrowComponentInContainerCheck
            {
                get { return canGrowComponentInContainerCheck; }
                set { canGrowComponentInContainerCheck = value; }
            }

            private static bool componentStyleIsNotFoundAtComponentCheck = true;
            public static bool ComponentStyleIsNotFoundAtComponentCheck
            {
                get { return componentStyleIsNotFoundAtComponentCheck; }
                set { componentStyleIsNotFoundAtComponentCheck = value; }
            }

            private static bool corruptedCrossLinePrimitiveCheck = true;
            public static bool CorruptedCrossLinePrimitiveCheck
            {
                get { return corruptedCrossLinePrimitiveCheck; }
                set { corruptedCrossLinePrimitiveCheck = value; }
            }

            /// <summary>
            /// This switch, and the later ones whose names end in DoublePassCheck or PassCheck, are
            /// stored separately like all others here, and each getter returns only its own field.
            /// </summary>
            private static bool printOnDoublePassCheck = true;
            public static bool PrintOnDoublePassCheck
            {
                get { return printOnDoublePassCheck; }
                set { printOnDoublePassCheck = value; }
            }

            private static bool locationOutsidePageCheck = true;
            public static bool LocationOutsidePageCheck
            {
                get { return locationOutsidePageCheck; }
                set { locationOutsidePageCheck = value; }
            }

            private static bool negativeSizesOfComponentsCheck = true;
            public static bool NegativeSizesOfComponentsCheck
            {
                get { return negativeSizesOfComponentsCheck; }
                set { negativeSizesOfComponentsCheck = value; }
            }

            /// <summary>
            /// PanelInEngineV1Check, FunctionsOnlyForEngineV2Check, ContainerInEngineV2Check,
            /// PropertiesOnlyEngineV1Check and PropertiesOnlyEngineV2Check are separate fields with
            /// no link between them. Switches with V1 or V2 in their names can therefore be on or
            /// off in any combination.
            /// </summary>
            private static bool panelInEngineV1Check = true;
            public static bool PanelInEngineV1Check
            {
                get { return panelInEngineV1Check; }
                set { panelInEngineV1Check = value; }
            }

            private static bool subReportPageZeroCheck = true;
            public static bool SubReportPageZeroCheck
            {
                get { return subReportPageZeroCheck; }
                set { subReportPageZeroCheck = value; }
            }

            private static bool wordWrapCanGrowTextDoesNotFitCheck = true;
            public static bool WordWrapCanGrowTextDoesNotFitCheck
            {
                get { return wordWrapCanGrowTextDoesNotFitCheck; }
                set { wordWrapCanGrowTextDoesNotFitCheck = value; }
            }

            private static bool duplicatedNameInSourceInDataRelationReportCheck = true;
            public static bool DuplicatedNameInSourceInDataRelationReportCheck
            {
                get { return duplicatedNameInSourceInDataRelationReportCheck; }
                set { duplicatedNameInSourceInDataRelationReportCheck = value; }
            }

            private static bool sourcesInAbsentDataRelationCheck = true;
            public static bool SourcesInAbsentDataRelationCheck
            {
                get { return sourcesInAbsentDataRelationCheck; }
                set { sourcesInAbsentDataRelationCheck = value; }
            }

            private static bool isFirstPageIsLastPageDoublePassCheck = true;
            public static bool IsFirstPageIsLastPageDoublePassCheck
            {
                get { return isFirstPageIsLastPageDoublePassCheck; }
                set { isFirstPageIsLastPageDoublePassCheck = value; }
            }

            private static bool totalPageCountDoublePassCheck = true;
            public static bool TotalPageCountDoublePassCheck
            {
                get { return totalPageCountDoublePassCheck; }
                set { totalPageCountDoublePassCheck = value; }
            }

            private static bool isFirstPassIsSecondPassCheck = true;
            public static bool IsFirstPassIsSecondPassCheck
            {
                get { return isFirstPassIsSecondPassCheck; }
                set { isFirstPassIsSecondPassCheck = value; }
            }

            private static bool printHeadersAndFootersFromPreviousPageCheck = true;
            public static bool PrintHeadersAndFootersFromPreviousPageCheck
            {
                get { return printHeadersAndFootersFromPreviousPageCheck; }
                set { printHeadersAndFootersFromPreviousPageCheck = value; }
            }

            private static bool largeHeightAtPageCheck = true;
            public static bool LargeHeightAtPageCheck
            {
                get { return largeHeightAtPageCheck; }
                set { largeHeightAtPageCheck = value; }
            }

            private static bool printOnPreviousPageCheck = true;
            public static bool PrintOnPreviousPageCheck
            {
                get { return printOnPreviousPageCheck; }
                set { printOnPreviousPageCheck = value; }
            }

            private static bool resetPageNumberCheck = true;
            public static bool ResetPageNumberCheck
            {
                get { return resetPageNumberCheck; }
                set { resetPageNumberCheck = value; }
            }

            /// <summary>
            /// This switch and its OnPage counterpart near the end are two distinct fields, as are
            /// the GroupHeaderNotEqualToGroupFooter OnPage and OnContainer pair. Each of these four
            /// must be set on its own.
            /// </summary>
            private static bool crossGroupHeaderNotEqualToCrossGroupFooterOnContainerCheck = true;
            public static bool CrossGroupHeaderNotEqualToCrossGroupFooterOnContainerCheck
            {
                get { return crossGroupHeaderNotEqualToCrossGroupFooterOnContainerCheck; }
                set { crossGroupHeaderNotEqualToCrossGroupFooterOnContainerCheck = value; }
            }

            private static bool bigSizeOfTheImageAtWatermarkCheck = true;
            public static bool BigSizeOfTheImageAtWatermarkCheck
            {
                get { return bigSizeOfTheImageAtWatermarkCheck; }
                set { bigSizeOfTheImageAtWatermarkCheck = value; }
            }

            private static bool verySmallSizesOfComponentsCheck = true;
            public static bool VerySmallSizesOfComponentsCheck
            {
                get { return verySmallSizesOfComponentsCheck; }
                set { verySmallSizesOfComponentsCheck = value; }
            }

            private static bool showInsteadNullValuesCheck = true;
            public static bool ShowInsteadNullValuesCheck
            {
                get { return showInsteadNullValuesCheck; }
                set { showInsteadNullValuesCheck = value; }
            }

            /// <summary>
            /// Both this switch and the next one start as true, so both are enabled together unless
            /// code turns one of them off.
            /// </summary>
            private static bool propertiesOnlyEngineV1Check = true;
            public static bool PropertiesOnlyEngineV1Check
            {
                get { return propertiesOnlyEngineV1Check; }
                set { propertiesOnlyEngineV1Check = value; }
            }

            private static bool propertiesOnlyEngineV2Check = true;
            public static bool PropertiesOnlyEngineV2Check
            {
                get { return propertiesOnlyEngineV2Check; }
                set { propertiesOnlyEngineV2Check = value; }
            }

            private static bool minRowsInColumnsCheck = true;
            public static bool MinRowsInColumnsCheck
            {
                get { return minRowsInColumnsCheck; }
                set { minRowsInColumnsCheck = value; }
            }

            private static bool dataSourcesForImageCheck = true;
            public static bool DataSourcesForImageCheck
            {
                get { return dataSourcesForImageCheck; }
                set { dataSourcesForImageCheck = value; }
            }

            private static bool canGrowGrowToHeightComponentInContainerCheck = true;
            public static bool CanGrowGrowToHeightComponentInContainerCheck
            {
                get { return canGrowGrowToHeightComponentInContainerCheck; }
                set { canGrowGrowToHeightComponentInContainerCheck = value; }
            }

            private static bool canGrowWordWrapTextAndWysiwygCheck = true;
            public static bool CanGrowWordWrapTextAndWysiwygCheck
            {
                get { return canGrowWordWrapTextAndWysiwygCheck; }
                set { canGrowWordWrapTextAndWysiwygCheck = value; }
            }

            private static bool columnsWidthGreaterContainerWidthCheck = true;
            public static bool ColumnsWidthGreaterContainerWidthCheck
            {
                get { return columnsWidthGreaterContainerWidthCheck; }
                set { columnsWidthGreaterContainerWidthCheck = value; }
            }

            private static bool groupHeaderNotEqualToGroupFooterOnPageCheck = true;
            public static bool GroupHeaderNotEqualToGroupFooterOnPageCheck
            {
                get { return groupHeaderNotEqualToGroupFooterOnPageCheck; }
                set { groupHeaderNotEqualToGroupFooterOnPageCheck = value; }
            }

            private static bool crossGroupHeaderNotEqualToCrossGroupFooterOnPageCheck = true;
            public static bool CrossGroupHeaderNotEqualToCrossGroupFooterOnPageCheck
            {
                get { return crossGroupHeaderNotEqualToCrossGroupFooterOnPageCheck; }
                set { crossGroupHeaderNotEqualToCrossGroupFooterOnPageCheck = value; }
            }

            private static bool groupHeaderNotEqualToGroupFooterOnContainerCheck = true;
            public static bool GroupHeaderNotEqualToGroupFooterOnContainerCheck
            {
                get { return groupHeaderNotEqualToGroupFooterOnContainerCheck; }
                set { groupHeaderNotEqualToGroupFooterOnContainerCheck = value; }
            }

            private static bool containerInEngineV2Check = true;
            public static bool ContainerInEngineV2Check
            {
                get { return containerInEngineV2Check; }
                set { containerInEngineV2Check = value; }
            }

            private static bool countDataDataSourceAtDataBandCheck = true;
            public static bool CountDataDataSourceAtDataBandCheck
            {
                get { return countDataDataSourceAtDataBandCheck; }
                set { countDataDataSourceAtDataBandCheck = value; }
            }

            private static bool noConditionAtGroupCheck = true;
            public static bool NoConditionAtGroupCheck
            {
                get { return noConditionAtGroupCheck; }
                set { noConditionAtGroupCheck = value; }
            }

            private static bool widthHeightZeroComponentCheck = true;
            public static bool WidthHeightZeroComponentCheck
            {
                get { return widthHeightZeroComponentCheck; }
                set { widthHeightZeroComponentCheck = value; }
            }

            /// <summary>
            /// Last switch in the class. A new switch needs the same field-and-property pair, and
            /// its field needs an explicit true initializer if the check should start enabled,
            /// because a bool field without an initializer starts as false.
            /// </summary>
            private static bool textColorEqualToBackColorCheck = true;
            public static bool TextColorEqualToBackColorCheck
            {
                get { return textColorEqualToBackColorCheck; }
                set { textColorEqualToBackColorCheck = value; }
            }
        }
        #endregion
    }
}

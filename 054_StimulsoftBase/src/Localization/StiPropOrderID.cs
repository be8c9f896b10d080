/*
 * Ninety-nine members with implicit values 0 to 98, grouped by name prefix. Each value equals the
 * member's position, so inserting, removing or moving a member renumbers every member after it,
 * and any stored number then points at a different member.
 */
namespace Stimulsoft.Base.Localization
{
    public enum StiPropOrderID
    {
        /// <summary>
        /// Action members take values 0 to 12.
        /// </summary>
        ActionCondition,
        ActionVariable,
        ActionControl,
        ActionDataSource,
        ActionScreen,
        ActionTitle,
        ActionDirection,
        ActionPropName,
        ActionMessage,
        ActionValue,
        ActionShowModal,
        ActionScript,
        ActionEnabled,
        /// <summary>
        /// Content members take values 13 to 32.
        /// </summary>
        ContentChecked,
        ContentIcon,
        ContentItems,
        ContentColumns,
        ContentSource,
        ContentValue,
        ContentMode,
        ContentStartValue,
        ContentEndValue,
        ContentText,
        ContentHeader,
        ContentPlaceholder,
        ContentMinimum,
        ContentMaximum,
        ContentStep,
        ContentDecimalPlaces,
        ContentDisplayFormat,
        ContentDateTimeFormat,
        ContentDateFormat,
        ContentTimeFormat,
        /// <summary>
        /// Behavior members take values 33 to 51.
        /// </summary>
        BehaviorEnabled,
        BehaviorVisible,
        BehaviorRole,
        BehaviorDataOnClosing,
        BehaviorCloseByEscape,
        BehaviorEditable,
        BehaviorSelectionMode,
        BehaviorSyncPosition,
        BehaviorShowRowNumbers,
        BehaviorAllowEmptyValue,
        BehaviorFocusable,
        BehaviorFocusVisible,
        BehaviorHyperlink,
        BehaviorMaxLength,
        BehaviorChangeMode,
        BehaviorFillMode,
        BehaviorSpinButtonsVisible,
        BehaviorTextTransform,
        BehaviorToolTip,
        /// <summary>
        /// Appearance members take values 52 to 83; with 32 members this is the largest group.
        /// </summary>
        AppearanceButtonType,
        AppearanceStyle,
        AppearanceFont,
        AppearanceTextAlignment,
        AppearanceTrimming,
        AppearanceWordWrap,
        AppearanceTextColor,
        AppearanceBackgroundColor,
        AppearanceBorderColor,
        AppearanceFillColor,
        AppearanceHeaderColor,
        AppearanceHeaderTextColor,
        AppearanceIconColor,
        AppearanceCheckColor,
        AppearanceThumbColor,
        AppearanceThumbBorderColor,
        AppearanceTrackColor,
        AppearanceBorderVisible,
        AppearanceCornerRadius,
        AppearanceGridLines,
        AppearanceAlternatingRows,
        AppearanceAlignment,
        AppearanceIconPosition,
        AppearanceIconSpacing,
        AppearanceCheckPosition,
        AppearanceTogglePosition,
        AppearanceItemHeight,
        AppearanceFitMode,
        AppearanceOpacity,
        AppearanceRotation,
        AppearanceShadow,
        AppearanceVisualStates,
        /// <summary>
        /// Layout members take values 84 to 89.
        /// </summary>
        LayoutLeft,
        LayoutTop,
        LayoutWidth,
        LayoutHeight,
        LayoutDeviceWidth,
        LayoutPadding,
        /// <summary>
        /// DesignName is 90, the only Design member.
        /// </summary>
        DesignName,
        /// <summary>
        /// Event members take values 91 to 98 and close the enum.
        /// </summary>
        EventClick,
        EventStartChanged,
        EventEndChanged,
        EventChanged,
        EventGotFocus,
        EventLostFocus,
        EventLoad,
        /// <summary>
        /// EventClosing is 98, the highest value; a member appended after it takes 99 and leaves
        /// every earlier value unchanged.
        /// </summary>
        EventClosing
    }
}

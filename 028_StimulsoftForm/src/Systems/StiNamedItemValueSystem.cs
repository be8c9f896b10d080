/*
 * Routes form-wide requests to read or write item values by name to a fixed set of per-type
 * subsystems. Every registered item is offered to every subsystem, and the form's
 * StiNamedItemValuesComponent is captured when the form itself registers. Update acts on that
 * component's State: it applies an input dictionary or fills a new output dictionary, then tells
 * the component the step is done.
 */
namespace Stimulsoft.Form.Systems;

using Stimulsoft.Form.Components;
using Stimulsoft.Form.Exceptions;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Systems.NamedItemValueSubsystems;
using System.Collections.Generic;

internal sealed class StiNamedItemValueSystem : IStiFormSystem
{
    private StiNamedItemValuesComponent namedItemValuesComponent;
    /// <summary>
    /// The subsystems are called in this list order for each step.
    /// </summary>
    private readonly List<IStiNamedItemValueSubsystem> specificItemSubsystems =
    [
        new StiAddressStreetNamedValueSystem(),
        new StiAddressStreet2NamedValueSystem(),
        new StiAddressCityNamedValueSystem(),
        new StiAddressStateNamedValueSystem(),
        new StiAddressZipCodeNamedValueSystem(),
        new StiAddressCountryNamedValueSystem(),

        new StiCheckBoxNamedValueSystem(),
        new StiComboBoxNamedValueSystem(),
        new StiDateTimeBoxNamedValueSystem(),
        new StiListBoxNamedValueSystem(),
        new StiNumberBoxNamedValueSystem(),
        new StiTextBoxNamedValueSystem(),
        new StiCustomOptionTextBoxNamedValueSystem(),

        new StiSingleSelectionNamedValueSystem(),
        new StiMultiSelectionOptionNamedValueSystem(),
        new StiMultiSelectionCustomOptionNamedValueSystem(),

        new StiCheckBoxCellNamedValueSystem(),
        new StiComboBoxCellNamedValueSystem(),
        new StiNumberBoxCellNamedValueSystem(),

        new StiRadioButtonColumnNamedValueSystem(),
        new StiTextBoxCellNamedValueSystem(),
    ];

    #region IStiFormSystem

    public void Register(StiFormItem item)
    {
        // Only the form carries the values component, and Update reads it, so the form must be
        // registered before Update runs.
        if (item is StiForm)
            this.namedItemValuesComponent = item.Component<StiNamedItemValuesComponent>();

        this.specificItemSubsystems.ForEach(subsystem => subsystem.Register(item));
    }

    public void Forget(StiFormItem item)
    {
        if (item is StiForm)
            this.namedItemValuesComponent = null;

        this.specificItemSubsystems.ForEach(subsystem => subsystem.Forget(item));
    }

    public void Update(StiFormChangesQueue changes)
    {
        switch (this.namedItemValuesComponent.State)
        {
            case StiNamedItemValuesComponentState.Idle:
                return;

            case StiNamedItemValuesComponentState.HasValuesToSet:
                // All subsystems read from the same input dictionary before the component is told
                // that processing is finished.
                this.specificItemSubsystems.ForEach(subsystem => subsystem.SetNamedValuesFrom(this.namedItemValuesComponent.InputNameValueDictionary));
                this.namedItemValuesComponent.FinishInputValuesProcessing();
                return;

            case StiNamedItemValuesComponentState.RequestingValues:
                // Each request gets a new dictionary, so names from an earlier request do not
                // carry over.
                this.namedItemValuesComponent.OutputNameValueDictionary = [];
                this.specificItemSubsystems.ForEach(subsystem => subsystem.PutNamedValuesInto(this.namedItemValuesComponent.OutputNameValueDictionary));
                this.namedItemValuesComponent.CommitOutputValuesSetting();
                return;

            default:
                // Any State value not handled above is treated as an error.
                throw StiException.MissedSwitchCase<StiNamedItemValuesComponentState>(this.namedItemValuesComponent.State);
        }
    }

    #endregion
}

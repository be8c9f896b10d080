namespace Stimulsoft.Form.Systems.NamedItemValueSubsystems;

using Stimulsoft.Form.Items;
using System.Collections.Generic;

/// <summary>
/// One item type's part of the named values: it keeps the form's items of its type and sets or
/// reads their values by the items' full names.
/// </summary>
internal interface IStiNamedItemValueSubsystem
{
    void Register(StiFormItem item);

    void Forget(StiFormItem item);

    void SetNamedValuesFrom(Dictionary<string, object> nameValueDictionary);

    void PutNamedValuesInto(Dictionary<string, object> nameValueDictionary);
}

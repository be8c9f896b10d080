/*
 * Maps form object types to the short string ids used as type names in serialized data, and maps
 * those ids back to types. The static constructor fills both maps once, through AddTypeId, so each
 * map mirrors the other. Lookups check the maps first and then fall back to the older form model,
 * whose types are identified by their plain class names. A type or id found in neither place
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Items.Settings;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Serialization;

internal static class StiTypeIdResolver
{
    private static readonly Dictionary<Type, string> idFromType = new();
    private static readonly Dictionary<string, Type> typeFromId = new();

    public static string GetIdFromType(Type type)
    {
        if (idFromType.TryGetValue(type, out var typeId))
        {
            return typeId;
        }
        // The older form model (Stimulsoft.Form.Elements) names its objects by their class names.
        if (IsOlderModelType(type))
        {
            return type.Name;
        }
        throw new NotImplementedException($"Id for \"{type}\" was not found.");
    }

    public static Type GetTypeFromId(string typeId)
    {
        if (typeFromId.TryGetValue(typeId, out var type))
        {
            return type;
        }
        // The fallback scans every type in the assembly on each call, and SingleOrDefault throws
        // if two older-model types share the requested name.
        var olderModelType = typeof(StiFormObject).Assembly.GetTypes().SingleOrDefault(t => t.Name == typeId && IsOlderModelType(t));
        if (olderModelType != null)
        {
            return olderModelType;
        }
        throw new SerializationException("Type \"" + typeId + "\" was not found.");
    }

    private static bool IsOlderModelType(Type type)
    {
        // Older-model types are form objects whose namespace begins with Stimulsoft.Form.Elements
        // or is exactly Stimulsoft.Form.Properties.Table.
        return typeof(StiFormObject).IsAssignableFrom(type) && type.Namespace != null &&
            (type.Namespace.StartsWith("Stimulsoft.Form.Elements") || type.Namespace == "Stimulsoft.Form.Properties.Table");
    }

    private static void TypeIdFor<T>(string typeId)
    {
        AddTypeId(typeof(T), typeId);
    }

    private static void AddTypeId(Type type, string typeId)
    {
        // Dictionary.Add throws on a duplicate key, so registering the same type or id twice makes
        // the static constructor fail, and with it every later use of this class.
        idFromType.Add(type, typeId);
        typeFromId.Add(typeId, type);
    }

    static StiTypeIdResolver()
    {
        TypeIdFor<StiCheckBoxColumnItem>("CheckBoxColumn");
        TypeIdFor<StiComboBoxColumnItem>("ComboBoxColumn");
        TypeIdFor<StiLabelColumnItem>("LabelColumn");
        TypeIdFor<StiNumberBoxColumnItem>("NumberBoxColumn");
        TypeIdFor<StiRadioButtonColumnItem>("RadioButtonColumn");
        TypeIdFor<StiTextBoxColumnItem>("TextBoxColumn");

        // Every concrete StiFormElement subtype gets an id made by deleting "Sti" from its class
        // name, so a class named StiSample becomes Sample. Replace removes each occurrence, not
        // only the prefix.
        var elementTypes = typeof(StiFormElement).Assembly.GetTypes()
            .Where(type => !type.IsAbstract && typeof(StiFormElement).IsAssignableFrom(type));

        foreach (var elementType in elementTypes)
        {
            AddTypeId(elementType, elementType.Name.Replace("Sti", string.Empty));
        }

        // Ids registered after the scan must not repeat an id or a type the scan already added, or
        // Add throws.
        TypeIdFor<StiForm>("Form");
        TypeIdFor<StiFormPage>("Page");

        TypeIdFor<StiAdditionalField>("AdditionalField");
        TypeIdFor<StiTextItem>("Text");
        TypeIdFor<StiInsertedTextItem>("InsertedText");
        TypeIdFor<StiInsertedImageItem>("InsertedImage");
        TypeIdFor<StiLabelItem>("Label");
        TypeIdFor<StiDescriptionItem>("Description");
        TypeIdFor<StiBackgroundedTextItem>("TextWithBackground");
        TypeIdFor<StiLabelElementTextItem>("LabelElementText");
        TypeIdFor<StiTotalsFieldItem>("TotalsField");
        TypeIdFor<StiGridLinesItem>("GridLines");
        TypeIdFor<StiBorderItem>("Border");
        TypeIdFor<StiPen>("Pen");
        TypeIdFor<StiRectangleGeometry>("RectangleGeometry");

        TypeIdFor<StiCheckBoxCellItem>("CheckBoxCell");
        TypeIdFor<StiComboBoxCellItem>("ComboBoxCell");
        TypeIdFor<StiNumberBoxCellItem>("NumberBoxCell");
        TypeIdFor<StiRadioButtonCellItem>("RadioButtonCell");
        TypeIdFor<StiTextBoxCellItem>("TextBoxCell");
        TypeIdFor<StiMultiSelectionOptionItem>("MultiSelectionOption");

        TypeIdFor<StiFormSettingsItem>("FormSettings");
        TypeIdFor<StiLabelSettingsItem>("LabelSettings");
        TypeIdFor<StiInnerTextSettingsItem>("InnerTextSettings");
        TypeIdFor<StiDescriptionSettingsItem>("DescriptionSettings");
    }
}

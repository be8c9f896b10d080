/*
 * A combo-box form element that keeps every property in a typed component registered by the
 * constructor, so each property accessor just reads or writes that component. Saving writes each
 * property under a fixed key. Loading reads keys in whatever order the serialized object lists
 * them, but holds back the editable flag, option texts and selected text until the base load has
 * run, then rebuilds the options from them. Font collection records the element font for typed
 * input and for each option's text.
 */
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Form.Items.Elements;

public sealed class StiComboBoxElement : StiFormElement, IStiDescriptionedElement, IStiLabeledElement
{
  public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
  {
    base.SaveToSerializedObject(objectToSaveInto);

    objectToSaveInto.WriteString("Name", Name);
    objectToSaveInto.WriteString("Tooltip", Tooltip);
    objectToSaveInto.WriteBool("Required", Required);
    objectToSaveInto.WriteBool("ReadOnly", ReadOnly);
    objectToSaveInto.WriteColor("BackgroundColor", BackgroundColor);
    objectToSaveInto.WriteFont("Font", Font);
    objectToSaveInto.WriteColor("TextColor", TextColor);
    objectToSaveInto.WriteColor("BorderColor", BorderColor);
    objectToSaveInto.WriteEnum("BorderWeight", BorderWeight);
    objectToSaveInto.WriteFormObject("Label", Label);
    objectToSaveInto.WriteFormObject("Description", Description);
    objectToSaveInto.WriteBool("Editable", Editable);
    // Only the option texts are written; which option is selected travels separately in
    // SelectedOption, which may instead hold custom typed text.
    objectToSaveInto.WriteListOfStrings("Options", Options.Select(option => option.Text));
    objectToSaveInto.WriteString("SelectedOption", SelectedOption);
  }

  public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
  {
    // These three values depend on each other, so they are buffered rather than applied as they
    // arrive: the selected text must be matched against the finished option list, and is used as
    // custom text only when the element is editable.
    bool? editable = null;
    IEnumerable<string>? optionTexts = null;
    string? selectedOptionText = null;

    foreach (string name in objectToLoadFrom.PropertyNames)
    {
      switch (name)
      {
        case "Name":
          Name = objectToLoadFrom.ReadAsString(name);
          break;
        case "Tooltip":
          Tooltip = objectToLoadFrom.ReadAsString(name);
          break;
        case "Required":
          Required = objectToLoadFrom.ReadAsBool(name);
          break;
        // The Enabled key is the inverse of ReadOnly, so Enabled=true gives ReadOnly=false. If
        // both keys are present, whichever comes later in PropertyNames wins.
        case "Enabled":
          ReadOnly = !objectToLoadFrom.ReadAsBool(name);
          break;
        case "ReadOnly":
          ReadOnly = objectToLoadFrom.ReadAsBool(name);
          break;
        case "BackgroundColor":
          BackgroundColor = objectToLoadFrom.ReadAsColor(name);
          break;
        case "Font":
          Font = objectToLoadFrom.ReadAsFont(name);
          break;
        case "TextColor":
          TextColor = objectToLoadFrom.ReadAsColor(name);
          break;
        case "BorderColor":
          BorderColor = objectToLoadFrom.ReadAsColor(name);
          break;
        case "BorderWeight":
          BorderWeight = objectToLoadFrom.ReadAsEnum<StiLineWeight>(name);
          break;
        case "Label":
          IStiSerializedObject labelSerializedObject = objectToLoadFrom.ReadAsSerializedObject(name);
          Label.LoadFromSerializedObject(labelSerializedObject);
          break;
        case "Description":
          IStiSerializedObject descriptionSerializedObject = objectToLoadFrom.ReadAsSerializedObject(name);
          Description.LoadFromSerializedObject(descriptionSerializedObject);
          break;
        case "Editable":
          editable = objectToLoadFrom.ReadAsBool(name);
          break;
        case "Options":
          optionTexts = objectToLoadFrom.ReadAsListOfStrings(name);
          break;
        case "SelectedOption":
          selectedOptionText = objectToLoadFrom.ReadAsString(name);
          break;
      }
    }

    base.LoadFromSerializedObject(objectToLoadFrom);

    // A missing key falls back to not editable, no options and no selected text.
    LoadOptions(editable ?? false, optionTexts ?? Enumerable.Empty<string>(), selectedOptionText);
  }

  private void LoadOptions(bool editable, IEnumerable<string> optionTexts, string? selectedOptionText)
  {
    Editable = editable;

    foreach (string text in optionTexts)
    {
      Options.Add(new StiSelectableTextItem { Text = text });
    }

    // Only the first matching option is marked, so with options "A", "A" and selected "A", only
    // the first is selected. A null selectedOptionText matches no option.
    StiSelectableTextItem? selectedOption = Options.FirstOrDefault(option => option.Text.Equals(selectedOptionText));

    if (selectedOption != null)
    {
      selectedOption.IsSelected = true;
    }

    // Typed text is kept only when the element is editable and matches no option. With options
    // "Red", "Blue" and selected "Teal", an editable element gets CustomOption.Text "Teal". A
    // non-editable one drops it and has nothing selected.
    if (Editable && selectedOption == null)
    {
      CustomOption.Text = selectedOptionText;
    }
  }

  public override void CollectUsedFonts(StiFontsCollector fontCollector)
  {
    base.CollectUsedFonts(fontCollector);

    // Typed input can contain any characters, so an editable element needs the full input font
    // rather than only the glyphs of the known option texts.
    if (Editable)
    {
      fontCollector.AddInputFont(Font);
    }

    foreach (StiSelectableTextItem option in Options)
    {
      fontCollector.AddStaticFont(Font, option.Text);
    }
  }

  /// <summary>
  /// Each property below reads and writes the component of its type that the constructor registers.
  /// </summary>
  public override string Name { get => this.Component<StiNameComponent>().Name; set => this.Component<StiNameComponent>().Name = value; }

  public string Tooltip { get => this.Component<StiTooltipComponent>().Value; set => this.Component<StiTooltipComponent>().Value = value; }

  public bool Required { get => this.Component<StiRequiringComponent>().Value; set => this.Component<StiRequiringComponent>().Value = value; }

  public bool ReadOnly { get => this.Component<StiReadOnlyComponent>().Value; set => this.Component<StiReadOnlyComponent>().Value = value; }

  public Color BackgroundColor { get => this.Component<StiBackgroundColorComponent>().Color; set => this.Component<StiBackgroundColorComponent>().Color = value; }

  public Font Font { get => this.Component<StiFontComponent>().Font; set => this.Component<StiFontComponent>().Font = value; }

  public Color TextColor { get => this.Component<StiForegroundColorComponent>().Color; set => this.Component<StiForegroundColorComponent>().Color = value; }

  public Color BorderColor { get => this.Component<StiBorderColorComponent>().Color; set => this.Component<StiBorderColorComponent>().Color = value; }

  public StiLineWeight BorderWeight { get => this.Component<StiLineWeightComponent>().Value; set => this.Component<StiLineWeightComponent>().Value = value; }

  public StiLabelItem Label => this.Component<StiItemComponent<StiLabelItem>>().Child;

  public StiDescriptionItem Description => this.Component<StiItemComponent<StiDescriptionItem>>().Child;

  /// <summary>
  /// Editable is the UseValue flag of the optional custom-option component. CustomOption is that
  /// component's child and exists even while Editable is false.
  /// </summary>
  public bool Editable { get => this.Component<StiOptionalItemComponent<StiComboBoxCustomOptionItem>>().UseValue; set => this.Component<StiOptionalItemComponent<StiComboBoxCustomOptionItem>>().UseValue = value; }

  public IList<StiSelectableTextItem> Options => this.Component<StiItemListComponent<StiSelectableTextItem>>();

  public StiComboBoxCustomOptionItem CustomOption => this.Component<StiOptionalItemComponent<StiComboBoxCustomOptionItem>>().Child;

  /// <summary>
  /// Resolved in order: the first option marked selected, else the custom text when editable, else
  /// null. With no option selected and Editable true, this returns CustomOption.Text, which may
  /// itself be null.
  /// </summary>
  public string? SelectedOption
  {
    get
    {
      string? selectedOptionText = Options.FirstOrDefault(o => o.IsSelected)?.Text;

      if (selectedOptionText != null)
      {
        return selectedOptionText;
      }

      if (Editable)
      {
        return CustomOption.Text;
      }

      return null;
    }
  }

  /// <summary>
  /// Registers one component per property, with these defaults: name "ComboBox", empty tooltip,
  /// label and description, not required, not read-only, white background, black text, light gray
  /// thin border, 10 pt Segoe UI, no options.
  /// </summary>
  public StiComboBoxElement()
  {
    Register(new StiNameComponent("ComboBox"));
    Register(new StiTooltipComponent(string.Empty));
    Register(new StiRequiringComponent(false));
    Register(new StiReadOnlyComponent(false));

    Font font = new Font(new FontFamily("Segoe UI"), 10f, FontStyle.Regular, GraphicsUnit.Point);

    Register(new StiBackgroundColorComponent(Color.White));
    Register(new StiFontComponent(font));
    Register(new StiForegroundColorComponent(Color.Black));
    Register(new StiBorderColorComponent(Color.LightGray));
    Register(new StiLineWeightComponent(StiLineWeight.Thin));

    Register(new StiItemComponent<StiLabelItem>(this, new StiLabelItem(string.Empty)));
    Register(new StiItemComponent<StiDescriptionItem>(this, new StiDescriptionItem(string.Empty)));

    // The false argument starts the element as not editable, so the custom option is unused until
    // Editable is set.
    Register(new StiOptionalItemComponent<StiComboBoxCustomOptionItem>(this, false, new StiComboBoxCustomOptionItem()));
    Register(new StiItemListComponent<StiSelectableTextItem>(this, "Options"));
  }
}

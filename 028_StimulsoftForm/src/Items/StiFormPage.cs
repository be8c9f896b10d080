/*
 * A form page as a form item: its name, guid, visibility, paper size, margins, background color
 * and image, and its top-level element list all live in registered components. The page enumerates
 * as that element list. Width and Height are views on the paper kind, clamped so the margins still
 * fit, and the content-area sizes subtract the margins from them. Saving writes each property
 * under its property name. Loading reads them back in whatever order the serialized object lists
 * them and replaces the element list inside one change transaction.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System;

using Newtonsoft.Json;
using Stimulsoft.Form.Components;
using Stimulsoft.Form.Fonts;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Serialization;

namespace Stimulsoft.Form.Items
{
    public sealed class StiFormPage : StiFormItem, IEnumerable<StiFormElement>, IStiUsedFonts
    {
        /// <summary>
        /// Enumeration walks only the top-level Elements; AllElements also includes panel contents.
        /// </summary>
        public IEnumerator<StiFormElement> GetEnumerator() => Elements.GetEnumerator();
        
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override void SaveToSerializedObject(IStiSerializedObject objectToSaveInto)
        {
            base.SaveToSerializedObject(objectToSaveInto);
            
            objectToSaveInto.DeleteTypeId(TypeIdPropertyName);

            objectToSaveInto.WriteString(nameof(Name), Name);
            objectToSaveInto.WriteString(nameof(Guid), Guid);
            
            objectToSaveInto.WriteBool(nameof(Visible), Visible);
                        
            objectToSaveInto.WritePaperKind(nameof(PaperKind), PaperKind);
            objectToSaveInto.WriteColor(nameof(BackgroundColor), BackgroundColor);
            objectToSaveInto.WritePadding(nameof(Margins), Margins);
            
            // The background image is written only when it differs from the default, so a load
            // without this key leaves the image the constructor set (null).
            objectToSaveInto.WriteByteArrayIfNotDefault(nameof(BackgroundImage), BackgroundImage);
            objectToSaveInto.WriteListOfStiFormObjects(nameof(Elements), Elements);
        }

        public override void LoadFromSerializedObject(IStiSerializedObject objectToLoadFrom)
        {
            // No base load runs for a page. Keys that match no case are ignored and keep their
            // constructor defaults.
            foreach (var propertyName in objectToLoadFrom.PropertyNames)
            {
                switch (propertyName)
                {
                    case nameof(Guid):
                    {
                        // Guid has a private setter, so in this code loading is the only way to
                        // change it from the value the StiGuidComponent starts with.
                        Guid = objectToLoadFrom.ReadAsString(propertyName);
                        break;
                    }

                    case nameof(Elements):
                    {
                        // Clearing and re-adding happen inside one change transaction. Because the
                        // list is cleared first, loaded elements replace the existing ones instead
                        // of being appended to them.
                        using (GetSingleChange())
                        {
                            Elements.Clear();
                            
                            var elements = objectToLoadFrom.ReadAsListOfBaseFormObjects<StiFormElement>(propertyName);
                            
                            foreach (var element in elements)
                            {
                                Elements.Add(element);
                            }
                        }

                        break;
                    }

                    case nameof(Margins):
                    {
                        Margins = objectToLoadFrom.ReadAsPadding(propertyName);

                        break;
                    }

                    case nameof(BackgroundColor):
                    {
                        BackgroundColor = objectToLoadFrom.ReadAsColor(propertyName);
                        
                        break;
                    }
                    
                    case nameof(PaperKind):
                    {
                        PaperKind = objectToLoadFrom.ReadAsPaperKind(propertyName);
                        
                        break;
                    }

                    case nameof(BackgroundImage):
                    {
                        BackgroundImage = objectToLoadFrom.ReadAsByteArray(propertyName);
                        
                        break;
                    }

                    case nameof(Visible):
                    {
                        Visible = objectToLoadFrom.ReadAsBool(propertyName);
                        
                        break;
                    }

                    case nameof(Name):
                    {
                        Name = objectToLoadFrom.ReadAsString(propertyName);
                        
                        break;
                    }
                }
            }
        }

        public string Name
        {
            get => Component<StiPageNameComponent>().Value;
            set => Component<StiPageNameComponent>().Value = value;
        }

        public string Guid
        {
            get => Component<StiGuidComponent>().GuidString;
            private set => Component<StiGuidComponent>().GuidString = value;
        }

        public byte[] BackgroundImage
        {
            get => Component<StiImageBackgroundComponent>().ImageBytes;
            set => Component<StiImageBackgroundComponent>().ImageBytes = value;
        }

        public bool Visible
        {
            get => Component<StiVisibilityComponent>().Value;
            set => Component<StiVisibilityComponent>().Value = value;
        }

        public StiPadding Margins
        {
            get => Component<StiPaddingComponent>().Value;
            set => Component<StiPaddingComponent>().Value = value;
        }

        public StiPagePaperKind PaperKind
        {
            get => Component<StiPaperKindComponent>().Value;
            set => Component<StiPaperKindComponent>().Value = value;
        }

        public Color BackgroundColor
        {
            get => Component<StiBackgroundColorComponent>().Color;
            set => Component<StiBackgroundColorComponent>().Color = value;
        }

        public decimal Width
        {
            get => PaperKind.Width;
            set
            {
                // The width never drops below left plus right margins. With Left and Right of 39,
                // setting 50 stores 78, so ContentAreaWidth becomes 0 instead of -28. The clamp
                // applies only at the moment of the set; enlarging Margins later does not resize
                // the paper.
                var desiredWidth = Math.Max(value, Margins.Left + Margins.Right);
                PaperKind = PaperKind.WithWidth(desiredWidth);
            }
        }

        public decimal Height
        {
            get => PaperKind.Height;
            set
            {
                // Height uses the same clamp against top plus bottom margins: with Top and Bottom
                // of 39, a requested 60 becomes 78.
                var desiredHeight = Math.Max(value, Margins.Top + Margins.Bottom);
                PaperKind = PaperKind.WithHeight(desiredHeight);
            }
        }

        /// <summary>
        /// Each access looks up the StiItemListComponent, which is itself the element list.
        /// </summary>
        public IList<StiFormElement> Elements => Component<StiItemListComponent<StiFormElement>>();

        public List<StiFormElement> AllElements
        {
            get
            {
                // A new list is built on every get, so callers can change it without touching
                // Elements.
                var result = new List<StiFormElement>();

                foreach (var element in Elements)
                {
                    // A panel's nested elements are added through GetAllElements before the panel
                    // itself is appended, so a container comes after its contents in the result.
                    if (element is StiPanelElement panel)
                    {
                        panel.GetAllElements(result);
                    }

                    result.Add(element);
                }

                return result;
            }
        }

        public decimal ContentAreaWidth
        {
            get
            {
                var currentMargins = Margins;
                // This can be negative if Margins grew after Width was set, because only the Width
                // setter clamps.
                return Width - currentMargins.Left - currentMargins.Right;
            }
        }

        public decimal ContentAreaHeight
        {
            get
            {
                var currentMargins = Margins;
                return Height - currentMargins.Top - currentMargins.Bottom;
            }
        }

        public void CollectUsedFonts(StiFontsCollector fontCollector)
        {
            // Only top-level elements are visited. Elements that implement IStiUsedFonts add their
            // own fonts to the collector; the rest are skipped.
            foreach (var element in Elements)
            {
                var elementWithUsedFonts = element as IStiUsedFonts;
                if (elementWithUsedFonts != null)
                {
                    elementWithUsedFonts.CollectUsedFonts(fontCollector);
                }
            }
        }

        public StiFormPage()
        {
            // Defaults: name "Page", visible, A4 paper, transparent background, no background
            // image.
            Register(new StiPageNameComponent("Page"));
            Register(new StiItemListComponent<StiFormElement>(this, nameof(Elements)));
            Register(new StiVisibilityComponent(true));
            Register(new StiPaddingComponent(new StiPadding(39)));
            Register(new StiBackgroundColorComponent(Color.Transparent));
            Register(new StiPaperKindComponent(StiPagePaperKind.FromStandardPaperKind(System.Drawing.Printing.PaperKind.A4)));
            Register(new StiImageBackgroundComponent(null));
            Register(new StiGuidComponent());
            Register(new StiParentComponent());
        }
    }
}

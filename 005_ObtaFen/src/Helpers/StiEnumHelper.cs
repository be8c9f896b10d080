/*
 * Fills WPF combo boxes with choices and selects the entry that matches a current value. Enum
 * values are shown by their localized name, which is looked up by type name plus value name and
 * falls back to the value's own text, and each item's Tag keeps the raw value. The encoding and
 * image format boxes use fixed display lists whose order must match the index chosen for each
 * recognized instance. FillValues and FillNullableValues get their items from the caller's factory
 * delegate.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Report.Maps;

namespace ObtaFen.Helpers
{
    internal static class StiEnumHelper	
    {
        public static void FillOnlyCurrentValue(ComboBox comboBox, object value, Type enumType, DelegateGetComboBoxItem method)
        {
            // The lookup key joins the type name and the value's name, so for a type named Align
            // and the value Left the key is "AlignLeft"; a null result shows the plain value text
            // instead.
            string localValue = StiLocalization.GetEnumValue(enumType.Name + value);
            if (localValue == null) localValue = value.ToString();

            var it = GetPropertyGridComboBoxItem();
            it.Tag = value;
            it.Content = localValue;

            // The box is not cleared, so index 0 is this item only when the box started empty.
            comboBox.Items.Add(it);
            comboBox.SelectedIndex = 0;            
        }

        public static void FillOnlyCurrentValue(ComboBox comboBox, object value, DelegateGetComboBoxItem method)
        {
            // The enum type comes from the value itself, so value must not be null.
            Type type = value.GetType();

            string localValue = StiLocalization.GetEnumValue(type.Name + value);
            if (localValue == null) localValue = value.ToString();

            var it = GetPropertyGridComboBoxItem();
            it.Tag = value;
            it.Content = localValue;

            comboBox.Items.Add(it);
            comboBox.SelectedIndex = 0;
        }

        public static void FillEncoding(ComboBox comboBox, object currentValue)
        {
            // The six display names are in the same order as the index checks below.
            comboBox.Items.Clear();
            comboBox.Items.Add("Unicode");
            comboBox.Items.Add("Unicode (UTF-8)");
            comboBox.Items.Add("Unicode (UTF-7)");
            comboBox.Items.Add("Unicode (UTF-32)");
            comboBox.Items.Add("US-ASCII");
            comboBox.Items.Add("Unicode (Big-Endian)");

            // Encoding does not overload ==, so these checks compare references: only the shared
            // static instances select an entry, and any other encoding or a non-Encoding value
            // leaves nothing selected after the Clear.
            var enc = currentValue as Encoding;
            if (enc != null)
            {
                if (enc == Encoding.Unicode)
                {
                    comboBox.SelectedIndex = 0;
                    return;
                }
                if (enc == Encoding.UTF8)
                {
                    comboBox.SelectedIndex = 1;
                    return;
                }
                if (enc == Encoding.UTF7)
                {
                    comboBox.SelectedIndex = 2;
                    return;
                }
                if (enc == Encoding.UTF32)
                {
                    comboBox.SelectedIndex = 3;
                    return;
                }
                if (enc == Encoding.ASCII)
                {
                    comboBox.SelectedIndex = 4;
                    return;
                }
                if (enc == Encoding.BigEndianUnicode)
                {
                    comboBox.SelectedIndex = 5;
                }
            }
        }

        public static void FillImageFormats(ComboBox comboBox, object currentValue)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add("Png");
            comboBox.Items.Add("Jpeg");
            comboBox.Items.Add("Gif");
            comboBox.Items.Add("Bmp");
            comboBox.Items.Add("Tiff");
            comboBox.Items.Add("Emf");
            comboBox.Items.Add("Wmf");
            comboBox.Items.Add("Icon");
            comboBox.Items.Add("MemoryBMP");

            // ImageFormat is matched by reference in the same way, and an unrecognized format
            // leaves the freshly cleared box with no selection.
            var imgFormat = currentValue as System.Drawing.Imaging.ImageFormat;
            if (imgFormat != null)
            {
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Png)
                {
                    comboBox.SelectedIndex = 0;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Jpeg)
                {
                    comboBox.SelectedIndex = 1;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Gif)
                {
                    comboBox.SelectedIndex = 2;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Bmp)
                {
                    comboBox.SelectedIndex = 3;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Tiff)
                {
                    comboBox.SelectedIndex = 4;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Emf)
                {
                    comboBox.SelectedIndex = 5;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Wmf)
                {
                    comboBox.SelectedIndex = 6;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.Icon)
                {
                    comboBox.SelectedIndex = 7;
                    return;
                }
                if (imgFormat == System.Drawing.Imaging.ImageFormat.MemoryBmp)
                {
                    comboBox.SelectedIndex = 8;
                }
            }
        }

        public static void FillValues(ComboBox comboBox, Type type, object selectedType, DelegateGetComboBoxItem method)
        {
            comboBox.Items.Clear();
            // The constant fields of an enum type are its members, and each value is the boxed
            // enum member.
            var fields = type.GetFields().Where(field => field.IsLiteral);
            foreach (var field in fields)
            {
                var value = field.GetValue(type);
                // Members of StiMapType named None are left out of the list.
                if (type == typeof(StiMapType) && value.ToString() == "None") continue;
                
                string localValue = StiLocalization.GetEnumValue(type.Name + value);
                if (localValue == null) localValue = value.ToString();

                var it = method();
                it.Content = localValue;
                it.Tag = value;
                comboBox.Items.Add(it);
                if (selectedType != null)
                {
                    // Both sides are unboxed to int, so the enum must be int-based and
                    // selectedType must be an int or an int-based enum value, or an
                    // InvalidCastException is thrown. When several members share a value, the last
                    // one stays selected.
                    if (((int)value).Equals((int)selectedType))
                        comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
            }
            // A member matched, so no extra item is needed.
            if (comboBox.SelectedIndex != -1)
                return;
            // An int -1 leaves the box with nothing selected.
            if ((selectedType != null) && ((selectedType is int) && ((int)selectedType == -1)))
                return;
            // A value that matches no member, such as 3 for an enum with members 0, 1 and 2, gets
            // its own appended item showing the raw value, and that item is selected.
            if (selectedType != null)
            {
                var it = method();
                it.Content = selectedType;
                it.Tag = selectedType;
                comboBox.Items.Add(it);
                comboBox.SelectedIndex = comboBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// Lists the members as FillValues does, but without the StiMapType exclusion, and then
        /// appends a separator and a localized none item whose Tag stays null.
        /// </summary>
        public static void FillNullableValues(ComboBox comboBox, Type type, object selectedType, DelegateGetComboBoxItem method)
        {
            comboBox.Items.Clear();
            var fields = type.GetFields().Where(field => field.IsLiteral);
            foreach (var field in fields)
            {
                var it = method();
                var value = field.GetValue(type);

                string localValue = StiLocalization.GetEnumValue(type.Name + value);
                if (localValue == null) localValue = value.ToString();

                it.Content = localValue;
                it.Tag = value;
                comboBox.Items.Add(it);
                if (selectedType != null)
                {
                    if (((int)value).Equals((int)selectedType))
                        comboBox.SelectedIndex = comboBox.Items.Count - 1;
                }
            }

            // If nothing matched, including when selectedType is null, the none item is selected:
            // with three members it sits at index 4, after the separator at index 3.
            var none = method();
            none.Content = StiLocalization.Get("ChartRibbon", "AxesTicksNone");
            comboBox.Items.Add(new StiComboBoxSeparatorItem { Padding = new System.Windows.Thickness(1) });
            comboBox.Items.Add(none);
            if (comboBox.SelectedIndex == -1)
                comboBox.SelectedIndex = comboBox.Items.Count - 1;
        }

        /// <summary>
        /// Creates a blank item; FillOnlyCurrentValue uses this instead of the delegate it
        /// receives.
        /// </summary>
        public static StiComboBoxItem GetPropertyGridComboBoxItem()
        {
            var item = new StiComboBoxItem();
            return item;
        }

        public static StiComboBoxItem GetPropertyGridComboBoxItem(object content)
        {
            var item = new StiComboBoxItem();
            item.Content = content;
            return item;
        }
    }
}

using System.Collections.Generic;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.TextBox;
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    /// <summary>
    /// Converts StiForm's StiAddress element to a text field for each part of the address in use,
    /// one under another, each with its caption below it. A part's field is named after the
    /// address and the part ("Address.City").
    /// </summary>
    internal class StiPdfAddressConverter
    {
        internal static StiGridLayout ExportAddress(StiPdfPage pdfPage, StiAddressElement address)
        {
            var parts = new List<string[]>();
            if (address.UseStreetAddress) parts.Add(new[] { "StreetAddress", address.StreetAddress, address.StreetAddressLabel });
            if (address.UseStreetAddress2) parts.Add(new[] { "StreetAddress2", address.StreetAddress2, address.StreetAddress2Label });
            if (address.UseCity) parts.Add(new[] { "City", address.City, address.CityLabel });
            if (address.UseState) parts.Add(new[] { "State", address.State, address.StateLabel });
            if (address.UseZipCode) parts.Add(new[] { "ZipCode", address.ZipCode, address.ZipCodeLabel });
            if (address.UseCountry) parts.Add(new[] { "Country", address.Country, address.CountryLabel });

            var layout = new StiGridLayout(parts.Count * 2, 1);
            for (var index = 0; index < parts.Count; index++)
            {
                var textBox = new StiPdfTextBox(pdfPage);
                textBox.Font = address.Font;
                textBox.Name = $"{address.GetFullName()}.{parts[index][0]}";
                textBox.Text = parts[index][1];
                textBox.Foreground = address.TextColor;
                textBox.Background = address.BackgroundColor;
                textBox.BorderColor = address.BorderColor;
                textBox.BorderWeight = address.BorderWeight;
                textBox.TextAlignment = address.ContentAlignment;
                textBox.IsReadOnly = address.ReadOnly;
                textBox.IsVisible = address.Visible;
                textBox.IsUnderLine = address.Font.Underline;
                textBox.VerticalAlignment = StiLayoutVerticalAlignment.Top;
                textBox.Margin = new StiPadding(0);
                layout.Add(textBox, index * 2, 0);

                var caption = new StiPdfText(pdfPage);
                caption.Font = address.DescriptionFont;
                caption.TextColor = address.DescriptionColor;
                caption.TextLetters = parts[index][2];
                caption.Margin = new StiPadding(0, 1, 0, 4);
                layout.Add(caption, index * 2 + 1, 0);
            }

            return layout;
        }
    }
}

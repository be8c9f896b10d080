/*
 * Layout helpers for request-from-user controls, plus a plain holder for the variable, dialog
 * info, list type and list button of one list. Both CheckDropDownWidth overloads act only when the
 * ComboBoxDropDownAutoWidth option is on. They measure each non-empty item's text with the
 * report's shared measuring Graphics and the control's font, then size the control to the widest
 * text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


using Stimulsoft.Report;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.RequestFromUser
{
    public class ButtonListInfo
    {
        public StiVariable variable;
        public StiDialogInfo info;
        public StiListType type;
        public List.StiListButtonXControl buttonXControl;
    }

    internal sealed class StiRequestFromUserHelper
    {
        public static Label CreateLabel(string text)
        {
            var label = new Label
            {
                AutoSize = true, 
                Text = text, 
            };

            return label;
        }

        /// <summary>
        /// Sets DropDownWidth to the widest item plus 4 px; with no non-empty items, or with the
        /// option off, the width is left unchanged.
        /// </summary>
        public static void CheckDropDownWidth(ComboBox comboBox, List<StiDialogInfoItem> list)
        {
            if (StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
            {
                Graphics gr = StiReport.GlobalMeasureGraphics;
                float maxWidth = 0f;
                Font font = comboBox.Font;

                foreach (var item in list)
                {
                    if (item != null && !string.IsNullOrEmpty(item.Value))
                    {
                        SizeF size = gr.MeasureString(item.Value, font);
                        if (size.Width > maxWidth) maxWidth = size.Width;
                    }
                }

                if (maxWidth > 0) comboBox.DropDownWidth = (int)maxWidth + 4;
            }
        }

        /// <summary>
        /// Widens the list box to the widest item plus 30 px and then raises it to at least 150, so
        /// a widest item of 80 px gives 110 and then 150. The width is returned whether or not it
        /// changed.
        /// </summary>
        public static int CheckDropDownWidth(ListBox listBox, ListBox.ObjectCollection list)
        {
            if (StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
            {
                Graphics gr = StiReport.GlobalMeasureGraphics;
                float maxWidth = 0f;
                Font font = listBox.Font;

                foreach (var item in list)
                {
                    if (item != null && !string.IsNullOrEmpty(item.ToString()))
                    {
                        SizeF size = gr.MeasureString(item.ToString(), font);
                        if (size.Width > maxWidth) maxWidth = size.Width;
                    }
                }

                if (maxWidth > 0) listBox.Width = (int)maxWidth + 30;

                if (listBox.Width < 150) listBox.Width = 150;
            }

            return listBox.Width;
        }
    }
}

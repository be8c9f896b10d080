/*
 * Describes one column of a data view: its value kind, width, whether it can be sorted, and the
 * data info that supplies its values. Horizontal alignment is read from the data info and mapped
 * either to a WPF TextAlignment or to a System.Drawing StringAlignment. StringSizes is allocated
 * only for String columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public sealed class StiDateViewColumnInfo
    {
        public readonly StiDataViewColumnType ColumnType;
        /// <summary>
        /// Sorting is allowed unless a caller turns it off.
        /// </summary>
        public bool AllowSort { get; set; } = true;
        public double ColumnWidth;
        public StiDateViewDataInfo DataInfo;
        /// <summary>
        /// This stays null for any column type other than String, so callers must check the type
        /// before using it.
        /// </summary>
        public List<string> StringSizes;

        public StiDateViewColumnInfo(StiDataViewColumnType columnType, double columnWidth, StiDateViewDataInfo dataInfo)
        {
            this.ColumnType = columnType;
            this.ColumnWidth = columnWidth;
            this.DataInfo = dataInfo;

            if(columnType == StiDataViewColumnType.String)
                this.StringSizes = new List<string>();
        }

        public TextAlignment GetTextAlignment()
        {
            // StiDateViewDataInfo.GetTextAlignment returns Left, so with that data info this
            // yields TextAlignment.Left.
            return ToTextAlignemnt(this.DataInfo.GetTextAlignment());
        }

        public StringAlignment GetStringAlignment()
        {
            return ToStringAlignment(this.DataInfo.GetTextAlignment());
        }

        public static TextAlignment ToTextAlignemnt(Base.Drawing.StiTextHorAlignment value)
        {
            switch (value)
            {
                case Base.Drawing.StiTextHorAlignment.Left:
                    return TextAlignment.Left;
                case Base.Drawing.StiTextHorAlignment.Center:
                    return TextAlignment.Center;
                case Base.Drawing.StiTextHorAlignment.Right:
                    return TextAlignment.Right;
                // Width alignment maps to Justify. Any value without a case falls through to Left.
                case Base.Drawing.StiTextHorAlignment.Width:
                    return TextAlignment.Justify;
            }

            return TextAlignment.Left;
        }

        /// <summary>
        /// StringAlignment has no justify option, so Width and any other unlisted value fall back
        /// to Near, just like Left.
        /// </summary>
        public static StringAlignment ToStringAlignment(Base.Drawing.StiTextHorAlignment value)
        {
            switch (value)
            {
                case Base.Drawing.StiTextHorAlignment.Left:
                    return StringAlignment.Near;
                case Base.Drawing.StiTextHorAlignment.Center:
                    return StringAlignment.Center;
                case Base.Drawing.StiTextHorAlignment.Right:
                    return StringAlignment.Far;
            }
            return StringAlignment.Near;
        }
    }
}

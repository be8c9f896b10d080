/*
 * Copies strings from the current localization into static lookup tables and captions of the brush
 * and color helpers: names for hatch styles, for named and system colors, and the captions of the
 * color picker popup. When no localization file is found, Localize changes nothing.
 */
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Base.Localization
{
	public sealed class StiLocalizeControls
	{
        /// <summary>
        /// Each key is turned into a Color with Color.FromName and mapped to its translated text; a
        /// missing section leaves the table as it was.
        /// </summary>
        private static void LocalizeColors(StiLocalizationManager manager, Hashtable colors, string section)
        {
            string[] keys = manager.GetKeys(section);

            if (keys != null)
            {
                Color color;
                foreach (string key in keys)
                {
                    color = Color.FromName(key);
                    colors[color] = manager.GetValue(section, key);
                }
            }
        }

        public static void Localize()
        {
            StiLocalizationManager manager = StiLocalizationManager.GetCurrentLocalization();

            if (manager != null)
            {
                string[] names = manager.GetKeys("PropertyHatchStyle");
                if (names != null)
                {
                    HatchStyle hatchStyle;
                    foreach (string name in names)
                    {
                        // Keys are hatch style names, and the translated text is stored against
                        // the style that StiBrushes resolves from each name.
                        hatchStyle = StiBrushes.HatchStyleFromName(name);
                        StiBrushes.LocalizedHatchStyles[hatchStyle] = manager.GetValue("PropertyHatchStyle", name);
                    }
                }

                LocalizeColors(manager, StiColors.LocalizableColors, "PropertyColor");
                LocalizeColors(manager, StiColors.LocalizableSystemColors, "PropertySystemColors");

                //ColorText
                {
                    string str, str2;

                    // Without a translated Color entry, ColorName falls back to the literal
                    // "Color".
                    str = manager.GetValue("FormColorBoxPopup", "Color");
                    if (str == null)
                    {
                        StiColors.ColorName = "Color";
                    }
                    else
                    {
                        StiColors.ColorName = manager.GetValue("FormColorBoxPopup", "Color");
                    }

                    names = manager.GetKeys("FormColorBoxPopup");
                    if (names != null)
                    {
                        foreach (string name in names)
                        {
                            str2 = manager.GetValue("FormColorBoxPopup", name);
                            // Only the keys Web, System, Custom and Other set captions; any other
                            // key in this section is ignored.
                            switch (name)
                            {
                                case "Web":
                                    StiColors.WebStr = str2;
                                    break;

                                case "System":
                                    StiColors.SystemStr = str2;
                                    break;

                                case "Custom":
                                    StiColors.CustomStr = str2;
                                    break;

                                case "Other":
                                    StiColors.OtherStr = str2;
                                    break;
                            }

                        }
                    }
                }
            }
        }
	}
}

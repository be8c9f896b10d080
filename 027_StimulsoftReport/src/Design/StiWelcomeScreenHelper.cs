/*
 * Passes global UI theme and icon-set changes to a designer control through two callbacks, and
 * runs them only when the watched values differ from the last ones seen. The StiUXTheme events are
 * subscribed only while the control has a window handle. Each new handle triggers both checks, so
 * changes made in the meantime are caught. A small static helper reports whether the periodic
 * welcome-screen mode applies.
 */
using System;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Events;

namespace Stimulsoft.Report.Design
{
    internal sealed class StiUXThemeUpdater
    {
        #region Events
        public delegate void DoScalingMethod();

        private readonly DoScalingMethod themeChangedUpdate;
        private readonly DoScalingMethod iconSetChangedUpdate;
        /// <summary>
        /// Last seen values, compared on each event so that repeated notifications without a real
        /// change do nothing.
        /// </summary>
        private Base.Theme.StiAppThemeAppearance actualAppTheme;
        private Base.Theme.StiThemeAccentColor actualAccentColor;
        private System.Drawing.Color actualColor;
        private Base.Drawing.StiUIIconSet actualIconSet;

        private StiUXThemeUpdater(StiDesignerControl designerControl, DoScalingMethod themeChangedUpdate, DoScalingMethod iconSetChangedUpdate)
        {
            this.themeChangedUpdate = themeChangedUpdate;
            this.iconSetChangedUpdate = iconSetChangedUpdate;

            this.actualAppTheme = Base.Theme.StiUXTheme.ActualAppTheme;
            this.actualAccentColor = Base.Theme.StiUXTheme.AccentColor;
            this.actualColor = Base.Theme.StiUXTheme.ActualColor;
            this.actualIconSet = Base.Theme.StiUXTheme.IconSet;

            designerControl.HandleCreated += this.This_HandleCreated;
            designerControl.HandleDestroyed += this.This_HandleDestroyed;
        }

        /// <summary>
        /// The new instance stays reachable only through the handlers it attaches to the control's
        /// events.
        /// </summary>
        public static void Init(StiDesignerControl designerControl, DoScalingMethod themeChangedUpdate, DoScalingMethod iconSetChangedUpdate)
        {
            new StiUXThemeUpdater(designerControl, themeChangedUpdate, iconSetChangedUpdate);
        }

        private void This_HandleCreated(object sender, EventArgs e)
        {
            Base.Theme.StiUXTheme.ThemeChanged += this.StiUXTheme_ThemeChanged;
            Base.Theme.StiUXTheme.IconSetChanged += this.StiUXTheme_IconSetChanged;

            // Checks at once, since the theme or icons may have changed while no handle existed.
            StiUXTheme_ThemeChanged(null, null);
            StiUXTheme_IconSetChanged(null, null);
        }

        private void This_HandleDestroyed(object sender, EventArgs e)
        {
            // Removing the handlers stops the static theme events from holding this object and its
            // callbacks once the handle is gone.
            Base.Theme.StiUXTheme.ThemeChanged -= this.StiUXTheme_ThemeChanged;
            Base.Theme.StiUXTheme.IconSetChanged -= this.StiUXTheme_IconSetChanged;
        }

        private void StiUXTheme_ThemeChanged(object sender, EventArgs e)
        {
            if (this.actualAppTheme != Base.Theme.StiUXTheme.ActualAppTheme ||
                this.actualAccentColor != Base.Theme.StiUXTheme.AccentColor ||
                this.actualColor != Base.Theme.StiUXTheme.ActualColor)
            {
                this.actualAppTheme = Base.Theme.StiUXTheme.ActualAppTheme;
                this.actualAccentColor = Base.Theme.StiUXTheme.AccentColor;
                this.actualColor = Base.Theme.StiUXTheme.ActualColor;

                // A theme change runs the icon callback first and then the theme callback, even if
                // the icon set itself is unchanged.
                this.iconSetChangedUpdate?.Invoke();
                this.themeChangedUpdate?.Invoke();
            }
        }

        private void StiUXTheme_IconSetChanged(object sender, EventArgs e)
        {
            if (this.actualIconSet != Base.Theme.StiUXTheme.IconSet)
            {
                this.actualIconSet = Base.Theme.StiUXTheme.IconSet;
                this.iconSetChangedUpdate?.Invoke();
            }
        }

        #endregion
    }

    internal class StiWelcomeScreenHelper
    {
        #region Properties
        /// <summary>
        /// True only when the designer application is running, anti-flickering is allowed and the
        /// welcome screen type is Periodic.
        /// </summary>
        public static bool IsUsed => StiDesignerAppStatus.IsRunning && AllowAntiFlickeringMode && StiOptions.Designer.Ribbon.WelcomeScreen == StiWelcomeScreenType.Periodic;

        /// <summary>
        /// Reads and writes the global designer option directly, so a change here affects every
        /// designer.
        /// </summary>
        internal static bool AllowAntiFlickeringMode
        {
            get => StiOptions.Designer.AllowAntiFlickeringMode;
            set => StiOptions.Designer.AllowAntiFlickeringMode = value;
        }
        #endregion
    }
}

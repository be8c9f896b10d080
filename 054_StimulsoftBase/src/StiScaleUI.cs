namespace Stimulsoft.Base
{
    /// <summary>
    /// Scales the sizes of the user interface; it follows StiScale, so the interface and the
    /// rest of the program share one scale.
    /// </summary>
    public static class StiScaleUI
    {
        #region Properties
        public static bool IsNoScaling
        {
            get
            {
                return StiScale.IsNoScaling;
            }
            set
            {
                StiScale.IsNoScaling = value;
            }
        }

        public static double System => StiScale.System;

        public static double Factor => StiScale.Factor;

        public static double X => StiScale.X;

        public static double Y => StiScale.Y;

        public static double ScaleThickness => StiScale.ScaleThickness;

        public static SystemScaleID Id => StiScale.Id;

        public static SystemScaleIconID IconId => StiScale.IconId;

        public static double Step => StiScale.Step;

        public static string StepName => StiScale.StepName;

        public static int I1 => StiScale.I1;

        public static int I2 => StiScale.I2;

        public static int I3 => StiScale.I3;

        public static int I4 => StiScale.I4;

        public static int I5 => StiScale.I5;

        public static int I6 => StiScale.I6;

        public static int I7 => StiScale.I7;

        public static int I8 => StiScale.I8;

        public static int I9 => StiScale.I9;

        public static int I10 => StiScale.I10;

        public static int I11 => StiScale.I11;

        public static int I12 => StiScale.I12;

        public static int I13 => StiScale.I13;

        public static int I14 => StiScale.I14;

        public static int I15 => StiScale.I15;

        public static int I16 => StiScale.I16;

        public static int I17 => StiScale.I17;

        public static int I18 => StiScale.I18;

        public static int I19 => StiScale.I19;

        public static int I20 => StiScale.I20;

        public static int I23 => StiScale.I23;

        public static int I56 => StiScale.I56;
        #endregion

        #region Methods
        public static string ToIconName(SystemScaleIconID id) => StiScale.ToIconName(id);

        public static int I(int value) => StiScale.I(value);

        public static int I(double value) => StiScale.I(value);

        // Read by reflection: Mono's controls have no DeviceDpi, and a method that names it does not compile there.
        private static readonly global::System.Reflection.PropertyInfo DeviceDpi = typeof(global::System.Windows.Forms.Control).GetProperty("DeviceDpi");

        /// <summary>
        /// Scales the value for the control's screen; with no control, or no DeviceDpi (Mono), for the program's scale.
        /// </summary>
        public static int I(int value, global::System.Windows.Forms.Control control) =>
            control == null || DeviceDpi == null ? I(value) : (int)global::System.Math.Round(value * (int)DeviceDpi.GetValue(control) / 96d);

        public static System.Drawing.Size I(System.Drawing.Size size) => new System.Drawing.Size(I(size.Width), I(size.Height));

        public static int XXI(int value) => StiScale.XXI(value);

        public static int XXI(double value) => StiScale.XXI(value);

        public static int YYI(int value) => StiScale.YYI(value);

        public static int YYI(double value) => StiScale.YYI(value);

        public static double XX(double value) => StiScale.XX(value);

        public static double YY(double value) => StiScale.YY(value);
        #endregion
    }
}

/*
 * Named cursor properties, each an expression-bodied getter that returns null. Reading any of them
 * yields no Cursor object, and comparing two, such as Cursors.Hand == Cursors.Arrow, is true.
 * Assigning one to FrameworkElement.Cursor therefore stores null.
 */
using Stimulsoft.System.Windows.Input;

namespace Stimulsoft.System.Windows.Input
{
    public static class Cursors
    {
        /// <summary>
        /// None reads the same as every other member here, so a null check cannot tell None apart
        /// from Arrow or Wait.
        /// </summary>
        public static Cursor None => null;
        public static Cursor ScrollSW => null;
        public static Cursor ScrollNE => null;
        public static Cursor ScrollNW => null;
        public static Cursor ScrollE => null;
        public static Cursor ScrollW => null;
        public static Cursor ScrollS => null;
        public static Cursor ScrollN => null;
        public static Cursor ScrollAll => null;
        public static Cursor ScrollWE => null;
        public static Cursor ScrollNS => null;
        public static Cursor Pen => null;
        public static Cursor Hand => null;
        public static Cursor Wait => null;
        public static Cursor UpArrow => null;
        public static Cursor SizeWE => null;
        public static Cursor SizeNWSE => null;
        public static Cursor SizeNS => null;
        public static Cursor SizeNESW => null;
        public static Cursor SizeAll => null;
        public static Cursor IBeam => null;
        public static Cursor Help => null;
        public static Cursor Cross => null;
        public static Cursor AppStarting => null;
        public static Cursor Arrow => null;
        public static Cursor No => null;
        public static Cursor ScrollSE => null;
        public static Cursor ArrowCD => null;
    }
}

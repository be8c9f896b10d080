/*
 * An enum with one member, None, which is 0 and so also the default value.
 */
namespace Stimulsoft.Controls.Wpf.Designer;

public enum StiGaugeRangeItemImage
{
    None
}

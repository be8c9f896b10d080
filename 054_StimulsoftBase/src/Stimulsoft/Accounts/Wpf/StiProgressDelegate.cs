/*
 * A callback that receives a float progress value and returns a bool.
 */
namespace Stimulsoft.Accounts.Wpf;

public delegate bool StiProgressDelegate(float progress);

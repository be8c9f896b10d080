namespace Stimulsoft.Controls
{
    /// <summary>
    /// Property grid categories of the controls of this assembly.
    /// </summary>
    internal static class StiPropertyCategories
    {
        public const string Stimulsoft = "Stimulsoft";
    }
}

namespace Stimulsoft.Form.Systems
{
    using Stimulsoft.Form.Items;

    /// <summary>
    /// A rule kept over the items of a form: it learns of each item added to (Register) and taken
    /// from (Forget) the form, and brings the items in line after each change (Update).
    /// </summary>
    internal interface IStiFormSystem
    {
        void Register(StiFormItem item);

        void Forget(StiFormItem item);

        void Update(StiFormChangesQueue changes);
    }
}

/*
 * Contracts between the query builder and its WinForms controls. Every internal interface here
 * except IStateSaver extends IControl, so each of those controls can be told to
 * UpdateControlVisualParams from a ControlOwner. IStateSaver instead copies a control's state to
 * and from that owner. Several interfaces pair accessor methods with a property of the same name,
 * such as GetCaption, SetCaption and Caption, so an implementation must keep both routes
 * consistent. ISyntaxProviderPropsChanged is the only public one.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    internal interface IControl
    {
        void UpdateControlVisualParams(ControlOwner AOwner);
    }

    internal interface IDatasourceControl : IControl
    {
        void ReloadFieldsList(BaseSyntaxProvider ASyntaxProvider, MetadataFieldList AFieldsList);

        void UpdateChecksOnFields(ArrayList ACheckedFields);

        string GetCaption();

        void SetCaption(string AValue);

        string Caption { get; set; }

        Rectangle CalcFieldRect(SQLQualifiedName Field);

        void SetOptimalHeight();
    }

    internal interface ILinkControl : IControl
    {
        void Realign();
    }

    internal interface ISelectListControl : IControl
    {
        int GetCurrentRow();

        void SetCurrentRow(int Value);

        int CurrentRow { get; set; }

        int GetCurrentCol();

        void SetCurrentCol(int AValue);

        int CurrentCol { get; set; }

        void FillList();
    }

    internal interface IStateSaver
    {
        void SaveControlStateToOwner(ControlOwner AOwner);

        void RestoreControlStateFromOwner(ControlOwner AOwner);
    }

    internal interface ISubQueryControl : IControl
    {
        Control GetUnionNavBar();

        void Activate();

        /// <summary>
        /// In this interface Caption is write-only, unlike in IDatasourceControl, so callers can
        /// set it by either route but cannot read it back.
        /// </summary>
        void SetCaption(string AValue);

        string Caption { set; }
    }

    public interface ISyntaxProviderPropsChanged
    {
        void SyntaxProviderPropsChanged(BaseSyntaxProvider Sender);
    }

    internal interface IUnionOperatorControl : IControl
    {
        void SetUnionOperator(string AValue);

        int UnionOperator { set; }

        void SetAll(bool AValue);

        bool All { set; }
    }

    internal interface IUnionSubQueryControl : IControl
    {
        Rectangle GetUnionNavigatorAlignmentRect();

        Control GetSelectListParent();

        Control GetDatasourcesParent();
    }

    internal interface IUnionSubQueryNavButtonControl : IControl
    {
        void SetActive(bool AValue);

        bool Active { set; }
    }
}

/*
 * Defines the extender hook and the node class that the other syntax-tree nodes derive from. Each
 * node looks up an extender class for its runtime type from the syntax provider. When one exists,
 * building SQL and editing properties go through it, and its default behaviour simply calls back
 * into the node. The extender is reported as an AST field, so it is cloned, assigned and traversed
 * along with the node's other children.
 */
using System;

namespace Stimulsoft.Database
{
    #region Classes AstExtender, AstNode


    /// <summary>
    /// Represents a base class for all column extenders.
    /// </summary>
    public class AstExtender : AstNodeBase
    {
        public AstExtender(BaseSyntaxProvider sp)
            : base(sp)
        {
        }

        /// <summary>
        /// Default editing defers to the node's own EditPropsInternal, which returns false unless
        /// overridden.
        /// </summary>
        public virtual bool EditPropsForNode(AstNode n, object Param)
        {
            return n.EditPropsInternal(n, Param);
        }

        /// <summary>
        /// Forces column extender to build its representation in SQl string.
        /// </summary>
        public virtual void BuildSQLForNode(AstNode n, SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            n.BuildSQLDirect(Builder, Format);
        }
    }

    /// <summary>
    /// Represents a base class for all nodes which composed AST tree.
    /// </summary>
    public class AstNode : AstExtender
    {
        /// <summary>
        /// Column extender.
        /// </summary>
        public AstExtender fExtender;

        /// <summary>
        /// Provides an access to column extender associated with this node.
        /// </summary>
        public AstExtender Extender
        {
            get
            {
                return fExtender;
            }
            set
            {
                fExtender = value;
            }
        }

        /// <summary>
        /// UpdateExtender looks up the extender with GetType(), so it finds the one for the most
        /// derived class even though the derived constructors have not run yet.
        /// </summary>
        public AstNode(BaseSyntaxProvider sp)
            : base(sp)
        {
            UpdateExtender();
        }

        public override object Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// After the base method passes the provider to the children, the extender is looked up
        /// again, because the new provider may map this node type to a different class.
        /// </summary>
        protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
        {
            base.SetSyntaxProvider(Value);
            UpdateExtender();
        }

        /// <summary>
        /// Registering fExtender here makes Clone, Assign and GetMyChildren treat the extender like
        /// any other child field.
        /// </summary>
        public override void GetASTFields(AstFieldList l)
        {
            base.GetASTFields(l);
            l.Add(typeof(AstNode).GetField("fExtender", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic));
        }

        /// <summary>
        /// Builds into the shared Helpers.InternalSQLBuilder and resets its quoting, prefix
        /// skipping and default names on every call. Null defaults clear the builder's current
        /// ones, so values from an earlier call don't carry over.
        /// </summary>
        public string SimpleSQL(IdentQuotation QuoteIdentifiers, ObjectPrefixSkippingEnum ObjectPrefixSkipping, SQLQualifiedName DefaultDatabaseName = null, SQLIdentifiersCollection DefaultSchemaNames = null)
        {
            Helpers.InternalSQLBuilder.BeginBuild();
            Helpers.InternalSQLBuilder.QuoteIdentifiers = QuoteIdentifiers;
            Helpers.InternalSQLBuilder.ObjectPrefixSkipping = ObjectPrefixSkipping;
            if (DefaultDatabaseName != null)
                Helpers.InternalSQLBuilder.DefaultDatabaseName = DefaultDatabaseName;
            else
                Helpers.InternalSQLBuilder.DefaultDatabaseName.Clear();

            if (DefaultSchemaNames != null)
                Helpers.InternalSQLBuilder.DefaultSchemaNames = DefaultSchemaNames;
            else
                Helpers.InternalSQLBuilder.DefaultSchemaNames.Clear();

            BuildSQL(Helpers.InternalSQLBuilder, Helpers.InternalSQLBuilder.MainQueryFormat);
            Helpers.InternalSQLBuilder.EndBuild();

            return Helpers.InternalSQLBuilder.Result;
        }

        /// <summary>
        /// Edits a clone and copies it back only when the edit returns true, so a declined edit
        /// leaves this node unchanged.
        /// </summary>
        public void EditProps(object Param)
        {
            AstNode n = (AstNode)Clone();
            if ((Extender != null && (Extender.EditPropsForNode(n, Param)))
                || (Extender == null && (EditPropsInternal(n, Param))))
                Assign(n);
        }
        #region Methods

        /// <summary>
        /// An existing extender of the right class is kept. One of a different class is replaced by
        /// a new instance that takes over its state through Assign. With no provider or no extender
        /// class, the extender is removed.
        /// </summary>
        protected void UpdateExtender()
        {
            Type extClass;
            if (SyntaxProvider != null)
                extClass = SyntaxProvider.FindExtenderClass(GetType(), true);
            else
                extClass = null;

            if (extClass != null)
            {
                if (Extender != null)
                {
                    if (Extender.GetType() != extClass)
                    {
                        AstExtender newe = fExtender;
                        fExtender = (AstExtender)AstNodeBase.MyCtor(extClass, SyntaxProvider);
                        fExtender.Assign(newe);
                        newe = null;
                    }
                }
                else
                    fExtender = (AstExtender)AstNodeBase.MyCtor(extClass, SyntaxProvider);
            }
            else
                fExtender = null;
        }

        public virtual bool EditPropsInternal(AstNode n, object Param)
        {
            return false;
        }

        /// <summary>
        /// Routes SQL generation through the extender when one is attached; otherwise the node
        /// writes itself directly.
        /// </summary>
        public virtual void BuildSQL(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
            if (fExtender != null)
                fExtender.BuildSQLForNode(this, Builder, Format);
            else
                BuildSQLDirect(Builder, Format);
        }

        public virtual void BuildSQLDirect(SQLBuilder Builder, SQLBuilderSelectFormat Format)
        {
        }

        #endregion
    }

    #endregion
}

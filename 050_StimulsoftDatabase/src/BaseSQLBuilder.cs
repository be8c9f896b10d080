/*
 * Turns the result query tree of an attached QueryBuilder into formatted SQL text, using an inner
 * SQL builder that this component creates itself and exposes in the designer. Most formatting
 * properties pass straight through to that inner builder. Identifier quoting is kept locally: it
 * is either fixed or copied from the attached QueryBuilder whenever the builder is attached, the
 * property is read, or an update is signalled. Attaching adds this component to the QueryBuilder's
 * SQL listener list and raises SQLUpdated. The inner builder's Update event also raises
 * SQLUpdated, and BeginUpdate/EndUpdate batch those notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Database;


[ToolboxItem(false)]
public class BaseSQLBuilder : Component
{
    /// <summary>
    /// Created once in the constructor and never replaced; all formatting, quoting and build state
    /// lives here, so every property getter and setter reads or writes it.
    /// </summary>
    private SQLBuilder fBuilder;
    private QueryBuilder fQueryBuilder;
    /// <summary>
    /// Local quoting choice. For AsInQueryBuilder, the inner builder's quoting is re-copied from
    /// the attached QueryBuilder on attach, on reads and on updates. Yes maps to
    /// IdentQuotation.All, and any other value maps to IfNeed.
    /// </summary>
    private QuoteAllIdentifiersChoices fQuoteAllIdentifiers;

    #region Events
    public event EventHandler SQLUpdated;

    #endregion

    #region Properties
    
    /// <summary>
    /// Rebuilds the whole text on every read; nothing is cached between reads.
    /// </summary>
    [Browsable(false)]
    public string SQL { get { return this.GetSQL(); } }
    
    [Browsable(false)]
    public bool IsUpdating { get { return this.GetIsUpdating(); } }

    
    [DefaultValue(null)]
    public QueryBuilder QueryBuilder
    {
        get { return fQueryBuilder; }
        set { this.SetQueryBuilder(value); }
    }
    
    [DefaultValue(80)]
    public int RightMargin
    {
        get { return this.GetRightMargin(); }
        set { this.SetRightMargin(value); }
    }
    
    [DefaultValue(KeywordFormat.FirstUpper)]
    public KeywordFormat KeywordFormat
    {
        get { return this.GetKeywordFormat(); }
        set { this.SetKeywordFormat(value); }
    }
    
    [DefaultValue(QuoteAllIdentifiersChoices.AsInQueryBuilder)]
    public QuoteAllIdentifiersChoices QuoteAllIdentifiers
    {
        get { return this.GetQuoteAllIdentifiers(); }
        set { this.SetQuoteAllIdentifiers(value); }
    }

    
    [DefaultValue(ObjectPrefixSkippingEnum.SkipAll)]
    public ObjectPrefixSkippingEnum ObjectPrefixSkipping
    {
        get { return this.GetObjectPrefixSkipping(); }
        set { this.SetObjectPrefixSkipping(value); }
    }


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public SQLBuilderSelectFormat MainQueryFormat
    {
        get { return this.GetMainFmt(); }
        set { this.SetMainFmt(value); }
    }
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public SQLBuilderSelectFormat ExpressionSubqueryFormat
    {
        get { return this.GetSubFmt(); }
        set { this.SetSubFmt(value); }
    }
    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public SQLBuilderSelectFormat DerievedQueryFormat
    {
        get { return this.GetDerFmt(); }
        set { this.SetDerFmt(value); }
    }

    #endregion

    #region Methods


    public BaseSQLBuilder()
    {
        // Calls the virtual SQLBuilderClass before any derived constructor body has run, so an
        // override must not rely on derived fields. The chosen type needs a constructor with one
        // parameter that accepts null.
        fBuilder = (SQLBuilder)Activator.CreateInstance(this.SQLBuilderClass(), new object[] { null });
        // Routes the inner builder's Update event to SQLUpdated, so format or margin changes
        // notify subscribers.
        fBuilder.Update += QueryBuilder_FormatUpdated;
    }

    /// <summary>
    /// Designer reset paired with ShouldSerializeQuoteAllIdentifiers. With no QueryBuilder
    /// attached, the inner builder keeps whatever quoting it had before.
    /// </summary>
    public void ResetQuoteAllIdentifiers()
    {
        fQuoteAllIdentifiers = QuoteAllIdentifiersChoices.AsInQueryBuilder;

        if (this.QueryBuilder != null)
        {
            fBuilder.QuoteIdentifiers = this.QueryBuilder.GetQuoteAllIdentifiersInternal();
        }
    }

    /// <summary>
    /// Keeps the property out of designer code while it equals the declared default.
    /// </summary>
    private bool ShouldSerializeQuoteAllIdentifiers()
    {
        return fQuoteAllIdentifiers != QuoteAllIdentifiersChoices.AsInQueryBuilder;
    }

    /// <summary>
    /// The read has a side effect: in AsInQueryBuilder mode it re-syncs the inner builder's
    /// quoting, so a change made on the QueryBuilder is picked up.
    /// </summary>
    private QuoteAllIdentifiersChoices GetQuoteAllIdentifiers()
    {
        if (this.QueryBuilder != null && fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.AsInQueryBuilder)
        {
            fBuilder.QuoteIdentifiers = this.QueryBuilder.GetQuoteAllIdentifiersInternal();
        }

        return fQuoteAllIdentifiers;
    }

    private ObjectPrefixSkippingEnum GetObjectPrefixSkipping()
    {
        return fBuilder.ObjectPrefixSkipping;
    }
    private void SetObjectPrefixSkipping(ObjectPrefixSkippingEnum Value)
    {
        fBuilder.ObjectPrefixSkipping = Value;
    }

    /// <summary>
    /// Example: Yes sets All, and any other non-AsInQueryBuilder value sets IfNeed.
    /// AsInQueryBuilder with nothing attached leaves quoting unchanged until SetQueryBuilder runs.
    /// </summary>
    private void SetQuoteAllIdentifiers(QuoteAllIdentifiersChoices Value)
    {
        fQuoteAllIdentifiers = Value;

        if (fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.AsInQueryBuilder)
        {
            if (this.QueryBuilder != null)
            {
                fBuilder.QuoteIdentifiers = this.QueryBuilder.GetQuoteAllIdentifiersInternal();
            }
        }
        else if (fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.Yes)
        {
            fBuilder.QuoteIdentifiers = IdentQuotation.All;
        }
        else
        {
            fBuilder.QuoteIdentifiers = IdentQuotation.IfNeed;
        }
    }

    private string GetSQL()
    {
        // Returns an empty string when no QueryBuilder is attached or it has no result tree yet.
        if (this.QueryBuilder != null && this.QueryBuilder.ResultQueryAST != null)
        {
            // Default database and schema names are copied inside the build bracket on every call,
            // so metadata changes apply to the next read. Result is read only after EndBuild.
            fBuilder.BeginBuild();
            fBuilder.DefaultDatabaseName = this.QueryBuilder.MetadataContainer.DefaultDatabaseName;
            fBuilder.DefaultSchemaNames = this.QueryBuilder.MetadataContainer.DefaultSchemaNames;
            this.QueryBuilder.ResultQueryAST.BuildSQL(fBuilder, fBuilder.MainQueryFormat);
            fBuilder.EndBuild();

            return fBuilder.Result;
        }

        return "";
    }


    private void SetQueryBuilder(QueryBuilder Value)
    {
        // Assigning the same instance again is a no-op, which avoids a duplicate listener entry
        // and an extra event.
        if (fQueryBuilder != Value)
        {
            if (fQueryBuilder != null)
            {
                // Removes this component from the old builder's listener list before switching.
                fQueryBuilder.fSQLListeners.Remove(this);
            }

            fQueryBuilder = Value;

            if (fQueryBuilder != null)
            {
                // Same mapping as SetQuoteAllIdentifiers, applied now that a source for
                // AsInQueryBuilder exists.
                if (fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.AsInQueryBuilder)
                {
                    fBuilder.QuoteIdentifiers = this.QueryBuilder.GetQuoteAllIdentifiersInternal();
                }
                else if (fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.Yes)
                {
                    fBuilder.QuoteIdentifiers = IdentQuotation.All;
                }
                else
                {
                    fBuilder.QuoteIdentifiers = IdentQuotation.IfNeed;
                }

                fQueryBuilder.fSQLListeners.Add(this);
                // Raised once so subscribers re-read SQL from the new source. Setting the property
                // to null raises nothing.
                this.OnSQLUpdated();
            }
        }
    }

    private SQLBuilderSelectFormat GetDerFmt()
    {
        return fBuilder.FromSubQueryFormat;
    }
    
    private SQLBuilderSelectFormat GetMainFmt()
    {
        return fBuilder.MainQueryFormat;
    }
    
    private int GetRightMargin()
    {
        return fBuilder.RightMargin;
    }
    
    private SQLBuilderSelectFormat GetSubFmt()
    {
        return fBuilder.ExpressionsSubQueryFormat;
    }
    
    private void SetDerFmt(SQLBuilderSelectFormat Value)
    {
        fBuilder.FromSubQueryFormat = Value;
    }
    
    private void SetMainFmt(SQLBuilderSelectFormat Value)
    {
        fBuilder.MainQueryFormat = Value;
    }
    
    private void SetRightMargin(int Value)
    {
        fBuilder.RightMargin = Value;
    }
    
    private void SetSubFmt(SQLBuilderSelectFormat Value)
    {
        fBuilder.ExpressionsSubQueryFormat = Value;
    }

    private bool GetIsUpdating()
    {
        return fBuilder.IsUpdating;
    }

    private KeywordFormat GetKeywordFormat()
    {
        return fBuilder.KeywordFormat;
    }

    private void SetKeywordFormat(KeywordFormat Value)
    {
        fBuilder.KeywordFormat = Value;
    }


    /// <summary>
    /// Override to supply another builder type. The constructor casts the created instance to
    /// SQLBuilder, so a type not derived from it throws InvalidCastException.
    /// </summary>
    protected virtual Type SQLBuilderClass()
    {
        return typeof(SQLBuilderPiped);
    }

    /// <summary>
    /// Re-applies the quoting choice before raising the event, so a handler reading SQL gets the
    /// current setting.
    /// </summary>
    public void OnSQLUpdated()
    {
        if (fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.AsInQueryBuilder)
        {
            fBuilder.QuoteIdentifiers = this.QueryBuilder.GetQuoteAllIdentifiersInternal();
        }
        else if (fQuoteAllIdentifiers == QuoteAllIdentifiersChoices.Yes)
        {
            fBuilder.QuoteIdentifiers = IdentQuotation.All;
        }
        else
        {
            fBuilder.QuoteIdentifiers = IdentQuotation.IfNeed;
        }

        if (SQLUpdated != null)
        {
            SQLUpdated(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Only forwards the notification; unlike OnSQLUpdated it does not re-sync quoting.
    /// </summary>
    protected void QueryBuilder_FormatUpdated(object Sender, EventArgs e)
    {
        if (SQLUpdated != null)
        {
            SQLUpdated(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// Call this method if 
    /// you setting of multiple properties to avoid multiple calls SQLBuilderPipe.Update method
    /// starts SQLBuilder update process
    /// "Update" event handlers will call only after EndUpdate method call
    /// </summary>
    public void BeginUpdate()
    {
        fBuilder.BeginUpdate();
    }

    /// <summary>
    /// Ends SQLBuilder update process started with a call to "BeginUpdate"
    /// Calls "Update" event handlers, if changes was made during "updating" process
    /// </summary>
    public void EndUpdate()
    {
        fBuilder.EndUpdate();
    }

    #endregion
}

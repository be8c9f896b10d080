/*
 * Base for form components that hold values and report each real change through a change
 * transaction built for a form manager. Each setter helper first compares the stored field with
 * the new value and returns without opening a transaction when they are equal. Otherwise it opens
 * a transaction, writes the field inside it and reports this component before the transaction is
 * disposed. Manager and ItemToReportAsChanged are assigned from outside, and Clone clears both, so
 * a copy is not tied to the original's manager or item until they are assigned again.
 */
using Stimulsoft.Form.Items;
using Stimulsoft.Form.Systems;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Components.Base
{
    internal abstract class StiChangeReportingComponent : IStiComponent, ICloneable
    {
        #region Methods
        public virtual object Clone()
        {
            // MemberwiseClone copies fields shallowly, so reference-typed values in derived
            // classes stay shared with the original unless a subclass copies them.
            var clone = (StiChangeReportingComponent)this.MemberwiseClone();
            clone.Manager = null;
            clone.ItemToReportAsChanged = null;
            return clone;
        }
        #endregion

        #region Properties
        internal StiFormManager Manager { get; set; }

        internal StiFormItem ItemToReportAsChanged { get; set; }
        #endregion 

        #region Constructors
        protected StiChangeReportingComponent() { }
        #endregion

        #region Methods
        /// <summary>
        /// Each call builds a new transaction for the current Manager, and the setters dispose it
        /// through using.
        /// </summary>
        private protected StiFormChangeTransaction GetChangeTransaction() => new StiFormChangeTransaction(Manager);
        #endregion

        #region Methods => Setters
        private protected void SetEquatableValue<T>(ref T destinationField, T newValue) where T : IEquatable<T>
        {
            if (destinationField.Equals(newValue))
                return;

            using (var transaction = GetChangeTransaction())
            {
                destinationField = newValue;
                // The report is made after the write and before the transaction is disposed at the
                // end of the block.
                transaction.Report(this, nameof(SetEquatableValue));
            }
        }

        private protected void SetStringValue(ref string destinationField, string newValue)
        {
            // The string == operator compares content and accepts null on either side.
            if (destinationField == newValue)
                return;

            using (var transaction = GetChangeTransaction())
            {
                destinationField = newValue;
                transaction.Report(this, nameof(SetStringValue));
            }
        }

        private protected void SetEnumValue<TEnum>(ref TEnum destinationField, TEnum newValue) where TEnum : Enum
        {
            // EqualityComparer is used because the Enum constraint alone gives no
            // IEquatable<TEnum> to call directly.
            if (EqualityComparer<TEnum>.Default.Equals(destinationField, newValue))
                return;

            using (var transaction = GetChangeTransaction())
            {
                destinationField = newValue;
                transaction.Report(this, nameof(SetEnumValue));
            }
        }

        private protected void SetNullableEquatableValue<T>(ref T? destinationField, T? newValue) where T : struct, IEquatable<T>
        {
            if (EqualityComparer<T?>.Default.Equals(destinationField, newValue))
                return;

            using (var transaction = GetChangeTransaction())
            {
                destinationField = newValue;
                transaction.Report(this, nameof(SetNullableEquatableValue));
            }
        }

        private protected void SetFontValue(ref Font destinationField, Font newValue)
        {
            // Reference equality, including both being null, short-circuits before the value
            // comparison.
            if (destinationField == newValue) return;
            // When the stored font is null the null-conditional yields null, and null == true is
            // false, so the new font is written.
            if (destinationField?.Equals(newValue) == true) return;

            using (var transaction = GetChangeTransaction())
            {
                destinationField = newValue;
                transaction.Report(this, nameof(SetFontValue));
            }
        }

        private protected void SetColorValue(ref Color destinationField, Color newValue)
        {
            if (destinationField.Equals(newValue))
                return;

            using (var transaction = GetChangeTransaction())
            {
                destinationField = newValue;
                transaction.Report(this, nameof(SetColorValue));
            }
        }
        #endregion
    }
}

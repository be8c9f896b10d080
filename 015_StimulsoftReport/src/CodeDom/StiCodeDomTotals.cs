/*
 * Emits CodeDom for a report's totals. Serialize first adds one statement per total that
 * constructs it and adds it to this.Dictionary.Totals. It then calls SerializeTotalsToCode, which
 * adds a public decimal property for each named total. Each property reads and writes that total's
 * Value through the Totals name indexer. Nothing is emitted when the collection is empty.
 */
#region Using

using System;
using System.CodeDom;
using System.CodeDom.Compiler;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report;

#endregion

namespace Stimulsoft.Report.CodeDom
{
	/// <summary>
	/// Provides the CodeDom serializator for totals collection.
	/// </summary>
	internal class StiCodeDomTotals
	{
        internal static void Serialize(StiCodeDomSerializator serializator, StiReport report)
        {
			#region Totals
			// With no totals, neither the comment, the Add statements nor the properties are
			// generated.
			if (report.Dictionary.Totals.Count > 0)
			{
                serializator.Statements.Add(new CodeCommentStatement("Totals init"));

				foreach (StiTotal total in report.Dictionary.Totals)
				{
					// Uses the total's actual runtime type rather than StiTotal, so subclasses are
					// recreated as themselves; the constructor arguments come from the
					// serializator for that type and instance.
					CodeExpression currentExpr = new CodeObjectCreateExpression(
                        total.GetType(), 
                        serializator.GetArguments(total.GetType(), total));

					serializator.memberMethod.Statements.Add(
                        new CodeMethodInvokeExpression(
                        new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Dictionary"), "Totals"), "Add", new CodeExpression[]{currentExpr}));
				}

                // The properties are built after every Add statement, from the same totals
                // collection.
                SerializeTotalsToCode(serializator, report);
            }
			#endregion
        }

        #region DictionaryToCodeDom
        private static void SerializeTotalsToCode(StiCodeDomSerializator serializator, StiReport report)
		{
			if (report.Dictionary.Totals.Count > 0)
			{
                serializator.Statements.Add(new CodeCommentStatement("Variables init"));

                foreach (StiTotal total in report.Dictionary.Totals)
				{
					// Unnamed totals get no property; they still get an Add statement above but
					// have no name to look them up by.
					if (!string.IsNullOrEmpty(total.Name))
					{
                        #region Each total serialize
                        // The indexer keys on the raw Name, while the property is named with the
                        // corrected name, so a name that CorrectName alters still reaches its
                        // total.
                        CodeIndexerExpression currentIndexer = new CodeIndexerExpression(
						    new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "Dictionary"), "Totals"), new CodeExpression[]{new CodePrimitiveExpression(total.Name)});
                        CodeMethodReturnStatement codeGetStatement = new CodeMethodReturnStatement(new CodePropertyReferenceExpression(currentIndexer, "Value"));
						CodeAssignStatement codeSetStatement = new CodeAssignStatement(new CodePropertyReferenceExpression(currentIndexer, "Value"), new CodePropertySetValueReferenceExpression());
						CodeMemberProperty codeProperty = new CodeMemberProperty();
						
						codeProperty.Attributes = MemberAttributes.Public;
						codeProperty.Name = StiNameValidator.CorrectName(total.Name);
						codeProperty.HasGet = true;
						codeProperty.HasSet = true;
						// decimal matches the type of StiTotal.Value, so the getter and setter
						// pass the value through unchanged.
						codeProperty.Type = new CodeTypeReference(typeof(decimal));
						codeProperty.GetStatements.Add(codeGetStatement);
						codeProperty.SetStatements.Add(codeSetStatement);

						serializator.Members.Add(codeProperty);
						#endregion
					}
				}
			}
		}
		#endregion
	}
}

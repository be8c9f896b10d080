/*
 * Three ways to retrieve column information: KeyInfo, SchemaOnly and FillSchema.
 */
namespace Stimulsoft.Base;

public enum StiRetrieveColumnsMode
{
	KeyInfo,
	SchemaOnly,
	FillSchema
}

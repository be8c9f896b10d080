/*
 * Concrete DbDataAdapter with no added members, since DbDataAdapter is abstract.
 */
using System.Data.Common;

namespace Stimulsoft.Base;

public sealed class StiGenericDataAdapter : DbDataAdapter
{
}

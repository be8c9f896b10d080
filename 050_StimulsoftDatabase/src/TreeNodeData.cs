/*
 * Per-node flags plus an optional owner; being a struct, each assignment copies the flags.
 */
namespace Stimulsoft.Database;

internal struct TreeNodeData
	{
    public bool Expanded;
    public bool Focused;
    public bool Unions;
    public ControlOwner? Obj;
	}

/*
 * Which way to follow a relation: from parent to child or from child to parent.
 */
namespace Stimulsoft.Base;

public enum StiRelationDirection
{
    ParentToChild,
    ChildToParent
}

/*
 * Keeps form item names valid and unique within their name scope. Register tracks items that have
 * a StiNameComponent, replaces an invalid name with DefaultName and makes the name unique among
 * siblings. A non-null PreviousName marks a pending rename, which Update either keeps or rolls
 * back. A scope is the nearest named ancestor, and its siblings are the named items below it,
 * without looking inside nested named items.
 */
namespace Stimulsoft.Form.Systems;

using Stimulsoft.Form.Components;
using Stimulsoft.Form.Components.Base;
using Stimulsoft.Form.Items;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal class StiNameValidationSystem : IStiFormSystem
{
    private readonly List<StiFormItem> itemsWithNames = [];

    #region IStiFormSystem

    public void Register(StiFormItem item)
    {
        var nameComponent = item.ComponentOrDefault<StiNameComponent>();
        if (nameComponent == null)
            return;

        this.itemsWithNames.Add(item);

        // An empty or ill-formed stored name falls back to DefaultName before uniqueness is
        // applied.
        var baseName = IsNameValid(nameComponent.Name) ?
            nameComponent.Name :
            nameComponent.DefaultName;

        var siblingNames = GetSiblingNameComponents(item, nameComponent).Select(nc => nc.Name);
        // The sibling query excludes this component itself, so its own name never counts as taken.
        nameComponent.Name = baseName.MakeUniqueString(siblingNames);
        // Clearing PreviousName marks the name as settled, so the next Update does not recheck it.
        nameComponent.PreviousName = null;
    }

    public void Forget(StiFormItem item)
    {
        // Only tracked items are touched, and an item without a name component is ignored here.
        if (this.itemsWithNames.Remove(item))
            item.Component<StiNameComponent>().PreviousName = null;
    }

    public void Update(StiFormChangesQueue changes)
    {
        for (var i = 0; i < this.itemsWithNames.Count; i++)
        {
            var nameComponent = this.itemsWithNames[i];
            var nameScopeItem = nameComponent;

            var nameMetaComponent = nameComponent.Component<StiNameComponent>();
            if (!ShouldCheckNameValidity(nameMetaComponent))
                continue;

            if (!IsNameValid(nameMetaComponent.Name))
            {
                RollbackName(nameMetaComponent);
                continue;
            }

            // The comparison is ordinal and case-sensitive, so Box and box do not clash.
            var hasClashingName = GetSiblingNameComponents(nameScopeItem, nameMetaComponent).Any(nc => nc.Name.Equals(nameMetaComponent.Name));
            if (hasClashingName)
            {
                RollbackName(nameMetaComponent);
                continue;
            }

            CommitName(nameMetaComponent);
        }
    }

    #endregion

    /// <summary>
    /// Appends a growing number after the base name until the name is free, starting at 2. With
    /// base Box and the names Box and Box2 taken, it tries Box, then Box2, and returns Box3.
    /// </summary>
    private static string MakeUniqueName(string baseName, IEnumerable<string> otherNames)
    {
        var newName = new StringBuilder(baseName);
        var indexStartPosition = newName.Length;
        var indexNumber = 1;
        while (otherNames.Any(name => name.Equals(newName.ToString())))
        {
            newName.Remove(indexStartPosition, newName.Length - indexStartPosition);
            newName.Append(++indexNumber);
        }

        return newName.ToString();
    }

    private static bool IsNameValid(string name)
    {
        // A name must be non-empty and made only of letters, digits, hyphens and underscores.
        // char.IsLetterOrDigit also accepts non-Latin letters and digits.
        return !string.IsNullOrEmpty(name) && name.All(ch => char.IsLetterOrDigit(ch) || ch == '-' || ch == '_');
    }

    private static bool ShouldCheckNameValidity(StiNameComponent nameComponent)
    {
        return nameComponent.PreviousName != null;
    }

    private static IEnumerable<StiNameComponent> GetSiblingNameComponents(StiFormItem item, StiNameComponent nameComponent)
    {
        var parentComponent = item.ComponentOrDefault<StiParentComponent>();
        // An item with no parent has no siblings, so any name is free.
        if (parentComponent == null)
            return [];

        var nameScopeItem = FindNameScope(item);
        var nameScopeChildren = nameScopeItem.All<IStiComponentWithChildren>().SelectMany(c => c.Children);

        var nameComponents = Enumerable.Empty<StiNameComponent>();
        foreach (var child in nameScopeChildren)
            nameComponents = nameComponents.Concat(GetChildNameComponents(child));

        return nameComponents.Where(nc => nc != nameComponent);
    }

    private static StiFormItem FindNameScope(StiFormItem item)
    {
        var parentComponent = item.ComponentOrDefault<StiParentComponent>();
        if (parentComponent == null)
            return item;

        var parent = parentComponent.Parent;
        // Climbs past unnamed ancestors, and a top item with no parent becomes its own scope.
        return parent.ComponentOrDefault<StiNameComponent>() == null ?
            FindNameScope(parent) :
            parent;
    }

    private static IEnumerable<StiNameComponent> GetChildNameComponents(StiFormItem root)
    {
        var nameComponent = root.ComponentOrDefault<StiNameComponent>();
        // A named item stops the descent, so names nested under it belong to its own scope.
        if (nameComponent != null)
            return [nameComponent];

        var components = Enumerable.Empty<StiNameComponent>();
        foreach (var child in root.All<IStiComponentWithChildren>().SelectMany(c => c.Children))
            components = components.Concat(GetChildNameComponents(child));

        return components;
    }

    private static void CommitName(StiNameComponent nameComponent)
    {
        nameComponent.PreviousName = null;
    }

    private static void RollbackName(StiNameComponent nameComponent)
    {
        nameComponent.Name = nameComponent.PreviousName;
        nameComponent.PreviousName = null;
    }
}

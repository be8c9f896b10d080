/*
 * Builds, on first use, a tree of whitelisted namespaces plus the public top-level types each one
 * exposes, and answers namespace and type queries from it. Each public entry point calls
 * EnsureBuilt, which fills local dictionaries under a lock and publishes them before setting
 * built. The spine comes from the whitelist strings and the types from the assemblies behind a few
 * anchor types. Types are also indexed by namespace plus arity-free name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Stimulsoft.Report.Design.Intellisense;

/// <summary>
/// An explicit whitelist of .NET namespaces that a designer-code expression can reference.
/// The registry is a namespace tree containing namespaces only, plus the public types
/// each supported namespace exposes, resolved from a set of anchor assemblies.
///
/// It backs namespace member access: typing "System." suggests System.IO, System.Linq, and
/// the types of System; "System.IO." suggests the members of System.IO only; "System.IO.File"
/// resolves to the System.IO.File type.
/// </summary>
internal static class StiNamespaceRegistry
{
    /// <summary>
    /// Only types whose namespace equals one of these strings exactly are collected; a
    /// sub-namespace not listed here gets no types.
    /// </summary>
    static readonly string[] supportedNamespaces = new[]
    {
        "System",
        "System.Collections",
        "System.Collections.Generic",
        "System.Globalization",
        "System.IO",
        "System.Text",
        "System.Text.RegularExpressions",
        "System.Linq",
        "System.Drawing",
        "System.Drawing.Drawing2D",
    };

    static readonly object sync = new();
    /// <summary>
    /// Set only after all three collections are assigned, so a true value means they are complete.
    /// </summary>
    static bool built;
    static Dictionary<string, NamespaceNode> nodes;
    static Dictionary<string, Type> typesByFullName; // namespace-qualified, plain identifier
    static List<string> rootNamespaces;

    /// <summary>
    /// With the current whitelist this is just "System", since every entry starts with it.
    /// </summary>
    public static IReadOnlyList<string> RootNamespaces { get { EnsureBuilt(); return rootNamespaces; } }

    public static bool IsNamespace(string name)
    {
        if (string.IsNullOrEmpty(name))
            return false;

        EnsureBuilt();
        return nodes.ContainsKey(name);
    }

    public static NamespaceContent GetContent(string ns)
    {
        if (string.IsNullOrEmpty(ns))
            return null;

        EnsureBuilt();
        if (!nodes.TryGetValue(ns, out var node))
            return null;

        // Children are stored as relative segments and rebuilt as full names here; for example,
        // the segment "IO" under "System" becomes "System.IO", in ordinal order.
        var children = node.ChildSegments.Select(seg => ns + "." + seg).ToList();
        return new NamespaceContent(children, node.Types);
    }

    public static Type ResolveType(string fullName)
    {
        if (string.IsNullOrEmpty(fullName))
            return null;

        EnsureBuilt();
        // Expects the arity-free form, so "System.Collections.Generic.List" resolves while
        // "List`1" or a bare "List" does not.
        return typesByFullName.TryGetValue(fullName, out var result) ? result : null;
    }

    static void EnsureBuilt()
    {
        if (built)
            return;

        lock (sync)
        {
            // The second check inside the lock lets a thread that waited behind the builder return
            // without rebuilding.
            if (built)
                return;

            var localNodes = new Dictionary<string, NamespaceNode>(StringComparer.Ordinal);
            var localTypes = new Dictionary<string, Type>(StringComparer.Ordinal);
            var whitelist = new HashSet<string>(supportedNamespaces, StringComparer.Ordinal);

            // Build the namespace spine from the whitelist itself, so the tree is complete
            // regardless of which types the anchor assemblies expose.
            foreach (var ns in supportedNamespaces)
                EnsureNamespaceChain(localNodes, ns);

            // Walk every distinct anchor assembly and collect its public types.
            foreach (var assembly in GetAnchorAssemblies())
                CollectTypes(assembly, whitelist, localNodes, localTypes);

            var rootSet = new SortedSet<string>(StringComparer.Ordinal);
            foreach (var key in localNodes.Keys)
            {
                // The root is the text before the first dot; for example,
                // "System.Text.RegularExpressions" gives "System".
                var dot = key.IndexOf('.');
                rootSet.Add(dot < 0 ? key : key.Substring(0, dot));
            }

            nodes = localNodes;
            typesByFullName = localTypes;
            rootNamespaces = rootSet.ToList();
            built = true;
        }
    }

    static IEnumerable<Assembly> GetAnchorAssemblies()
    {
        var seen = new HashSet<Assembly>();
        Type[] anchors =
        {
            typeof(object),                                   // System
            typeof(Uri),                                    // System
            typeof(CultureInfo),                            // System.Globalization
            typeof(Regex),                                  // System.Text.RegularExpressions
            typeof(System.Linq.Enumerable),                 // System.Linq
            typeof(List<>),                                 // System.Collections.Generic
            typeof(Color),                                  // System.Drawing

            typeof(Matrix),                                 // System.Drawing.Drawing2D
        };

        foreach (var anchor in anchors)
        {
            var assembly = anchor.Assembly;
            // Several anchors can live in one assembly; the set makes sure each assembly is walked
            // once.
            if (seen.Add(assembly))
                yield return assembly;
        }
    }

    static void CollectTypes(Assembly assembly, HashSet<string> whitelist, Dictionary<string, NamespaceNode> localNodes, Dictionary<string, Type> localTypes)
    {
        Type[] exportedTypes;
        try
        {
            exportedTypes = assembly.GetExportedTypes();
        }
        catch (ReflectionTypeLoadException reflectionEx)
        {
            // These are the types of a partly loadable assembly, where failed entries are null,
            // hence the null check below.
            exportedTypes = reflectionEx.Types;
        }
        catch
        {
            // Any other failure skips this assembly and leaves the tree without its types.
            return;
        }

        foreach (var type in exportedTypes)
        {
            // Nested and non-public types are skipped, so only top-level public types are listed.
            if (type == null || type.IsNested || !type.IsPublic)
                continue;

            var ns = type.Namespace;
            if (ns == null || !whitelist.Contains(ns))
                continue;

            if (type.Name.IndexOf('<') >= 0) // compiler-generated
                continue;

            var simpleName = StripArity(type.Name);
            var fullName = ns + "." + simpleName;
            // Arity stripping can collide; for example, Action and Action`1 both become
            // "System.Action", and whichever the assembly lists first is kept.
            if (localTypes.ContainsKey(fullName))
                continue; // first registration wins for the rare duplicate name

            localTypes[fullName] = type;
            // The node exists because every whitelisted namespace got its chain built before
            // collection started.
            localNodes[ns].Types.Add(type);
        }
    }

    static void EnsureNamespaceChain(Dictionary<string, NamespaceNode> map, string ns)
    {
        var index = 0;
        string prev = null;
        while (true)
        {
            // Example "System.Text.RegularExpressions": the loop visits "System", "System.Text",
            // then the full name, adding "Text" under "System" and "RegularExpressions" under
            // "System.Text".
            var next = ns.IndexOf('.', index);
            var segment = next < 0 ? ns : ns.Substring(0, next);

            if (!map.ContainsKey(segment))
                map[segment] = new NamespaceNode();

            if (prev != null)
                map[prev].ChildSegments.Add(segment.Substring(prev.Length + 1));

            prev = segment;
            if (next < 0)
                break;

            index = next + 1;
        }
    }

    static string StripArity(string name)
    {
        var backtick = name.IndexOf('`');
        // Example: "Dictionary`2" becomes "Dictionary"; names without a backtick are returned as
        // is.
        return backtick < 0 ? name : name.Substring(0, backtick);
    }

    sealed class NamespaceNode
    {
        /// <summary>
        /// Relative segment names kept in ordinal order, which gives child namespaces a stable sort
        /// and absorbs repeated adds.
        /// </summary>
        public readonly SortedSet<string> ChildSegments = new(StringComparer.Ordinal);
        public readonly List<Type> Types = new();
    }

    public sealed class NamespaceContent
    {
        public IReadOnlyList<string> ChildNamespaces { get; }
        public IReadOnlyList<Type> Types { get; }

        public NamespaceContent(IReadOnlyList<string> childNamespaces, IReadOnlyList<Type> types)
        {
            this.ChildNamespaces = childNamespaces;
            this.Types = types;
        }
    }
}

/*
 * Orders Castle Windsor installer types so that any type carrying an attribute whose type name
 * equals "EntryInstallerAttribute", ignoring case, runs first. It can then filter them with a
 * predicate from the caller. The shared Instance has no predicate, so it only reorders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Windsor.Installer;

namespace PRIRONOR.CertificatePrintouts.Common.CastleWindsor
{
  public class OrderedInstallersFactory: InstallerFactory
  {
    public static readonly OrderedInstallersFactory Instance = new OrderedInstallersFactory(null);

    public const string EntryInstallerAttributeName = "EntryInstallerAttribute";

    public OrderedInstallersFactory(Func<Type, bool> installersSelector)
    {
      _installersSelector = installersSelector;
    }

    public override IEnumerable<Type> Select(IEnumerable<Type> installerTypes)
    {
      // Matching is by attribute type name, not by type, so any attribute class with that name
      // counts. OrderBy is stable, so both groups keep their incoming order.
      var selected = installerTypes.Select(it => new { Type = it, Entry = it.GetCustomAttributes(false).Cast<Attribute>().FirstOrDefault(a => String.Equals(a.GetType().Name, EntryInstallerAttributeName, StringComparison.InvariantCultureIgnoreCase)) })
        .OrderBy(t => (t.Entry != null) ? int.MinValue : int.MaxValue).Select(t => t.Type);
      if (_installersSelector != null)
      {
        // The filter is applied after ordering and runs lazily, when the caller enumerates the
        // result.
        return selected.Where(t => _installersSelector(t));
      }
      return selected;
    }

    private readonly Func<Type, bool> _installersSelector;
  }
}

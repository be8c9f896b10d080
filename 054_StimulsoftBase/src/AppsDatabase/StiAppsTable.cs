/*
 * Describes a stored app table: its database, name, owner and workspace keys, description,
 * timestamps, column order and columns. The constructor gives Created and Modified the same UTC
 * time and starts with an empty column list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Base.AppsDatabase;

public class StiAppsTable : StiKeyObject
{
   [DefaultValue(null)]
   public string DatabaseKey { get; set; }
   
   [StiTableIndex]
   [StiTableFieldLength(255)]
   public string Name { get; set; }

   [DefaultValue(null)]
   public string Description { get; set; }
   
   [DefaultValue(null)]
   public string UserKey { get; set; }
   
   [StiTableIndex]
   [DefaultValue(null)]
   public string WorkspaceKey { get; set; }
   
   public DateTime Created { get; set; }

   public DateTime Modified { get; set; }

   [DefaultValue(null)]
   public string ColumnOrder { get; set; }
   
   public List<StiAppsColumn> Columns { get; set; }
   
   public StiAppsTable()
   {
      this.Created = this.Modified = DateTime.UtcNow;

      this.Columns = [];
   }
}

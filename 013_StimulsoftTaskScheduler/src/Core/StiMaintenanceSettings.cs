using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Stimulsoft.TaskScheduler.Core.V2Interop;

namespace Stimulsoft.TaskScheduler.Core
{
	/// <summary>
	/// Wraps the COM maintenance settings of a task. With a null ITaskSettings3, getters return
	/// defaults and setters throw StiNotSupportedPriorToException for V2_2.
	/// </summary>
	[XmlType(IncludeInSchema = false)]
	public sealed class StiMaintenanceSettings : IDisposable
	{
		private readonly ITaskSettings3 iSettings;
		private IMaintenanceSettings iMaintSettings;

		#region Constructor

		internal StiMaintenanceSettings(ITaskSettings3 iSettings3)
		{
			iSettings = iSettings3;
			// The maintenance object is only read here, never created, so it can stay null until a
			// setter needs it.
			if (iSettings3 != null)
				iMaintSettings = iSettings.MaintenanceSettings;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the amount of time that the Task Scheduler will wait to perform maintenance.
		/// </summary>
		[DefaultValue(typeof (TimeSpan), "00:00:00")]
		public TimeSpan Deadline
		{
			get
			{
				return (iMaintSettings == null)
					       ? TimeSpan.Zero
					       : StiTaskSheduler.StringToTimeSpan(iMaintSettings.Deadline);
			}
			set
			{
				if (iSettings != null)
				{
					// Writing zero to a task without maintenance settings creates nothing, so
					// assigning the default does not add an empty maintenance block.
					if ((iMaintSettings == null) && (value != TimeSpan.Zero))
						iMaintSettings = iSettings.CreateMaintenanceSettings();

					if (iMaintSettings != null)
					{
						iMaintSettings.Deadline = StiTaskSheduler.TimeSpanToString(value);
					}
				}
				else
					throw new StiNotSupportedPriorToException(StiTaskCompatibility.V2_2);
			}
		}

		/// <summary>
		/// Gets or sets a Boolean value that indicates if the maintenance task will stop when the system returns to active use.
		/// </summary>
		[DefaultValue(false)]
		public bool Exclusive
		{
			get { return iMaintSettings != null && iMaintSettings.Exclusive; }
			set
			{
				if (iSettings != null)
				{
					// Both operands are bool, so & gives the same result as &&. Setting false
					// never creates the object.
					if ((iMaintSettings == null) & value)
						iMaintSettings = iSettings.CreateMaintenanceSettings();

					if (iMaintSettings != null)
						iMaintSettings.Exclusive = value;
				}
				else
					throw new StiNotSupportedPriorToException(StiTaskCompatibility.V2_2);
			}
		}

		/// <summary>
		/// Gets or sets the amount of time between maintenance periods.
		/// </summary>
		[DefaultValue(typeof (TimeSpan), "00:00:00")]
		public TimeSpan Period
		{
			get
			{
				return iMaintSettings == null
					       ? TimeSpan.Zero
					       : StiTaskSheduler.StringToTimeSpan(iMaintSettings.Period);
			}
			set
			{
				if (iSettings != null)
				{
					if ((iMaintSettings == null) && (value != TimeSpan.Zero))
						iMaintSettings = iSettings.CreateMaintenanceSettings();

					if (iMaintSettings != null)
					{
						iMaintSettings.Period = StiTaskSheduler.TimeSpanToString(value);
					}
				}
				else
					throw new StiNotSupportedPriorToException(StiTaskCompatibility.V2_2);
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases only the maintenance COM object. iSettings is not released here.
		/// </summary>
		public void Dispose()
		{
			if (iMaintSettings != null)
			{
				Marshal.ReleaseComObject(iMaintSettings);
			}
		}

		#endregion

		#region Internal Functions

		internal bool IsSet()
		{
			// True when a maintenance object exists and holds a non-null Period or Deadline, or
			// Exclusive is on.
			return (iMaintSettings != null && 
				(iMaintSettings.Period != null || iMaintSettings.Deadline != null || iMaintSettings.Exclusive) );
		}

		#endregion

		/// <summary>
		/// Returns a <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
		/// </returns>
		public override string ToString()
		{
			return iMaintSettings == null ? base.ToString() : GetType().ToString();
		}
	}

	/// <summary>
	/// Wraps the COM network settings. A null interface means version 1.0: getters return defaults
	/// and setters throw StiNotV1SupportedException.
	/// </summary>
	[XmlType(IncludeInSchema = false)]
	public sealed class StiNetworkSettings : IDisposable
	{
		private readonly INetworkSettings v2Settings;
		
		#region Constructor

		internal StiNetworkSettings(INetworkSettings iSettings)
		{
			v2Settings = iSettings;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets an GUID value that identifies a network profile.
		/// </summary>
		[DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
		public Guid Id
		{
			get
			{
				string s = null;
				if (v2Settings != null)
					s = v2Settings.Id;

				// A null or empty Id reads as Guid.Empty. Malformed text makes new Guid throw
				// FormatException.
				return !string.IsNullOrEmpty(s) ? new Guid(s) : Guid.Empty;
			}
			set
			{
				if (v2Settings != null)
				{
					// Guid.Empty is written as null, so it reads back as Guid.Empty and IsSet
					// ignores it.
					v2Settings.Id = (value == Guid.Empty) ? null : value.ToString();
				}
				else
					throw new StiNotV1SupportedException();
			}
		}

		/// <summary>
		/// Gets or sets the name of a network profile.
		/// </summary>
		[DefaultValue(null)]
		public string Name
		{
			get { return v2Settings == null ? null : v2Settings.Name; }
			set
			{
				if (v2Settings != null)
				{
					v2Settings.Name = value;
				}
				else
					throw new StiNotV1SupportedException();
			}
		}
		#endregion

		public override string ToString()
		{
			return v2Settings == null ? base.ToString() : GetType().ToString();
		}

		public void Dispose()
		{
			if (v2Settings != null)
			{
				Marshal.ReleaseComObject(v2Settings);
			}
		}

		internal bool IsSet()
		{
			// A network profile counts as set when either Id or Name is non-empty.
			return v2Settings != null && (!string.IsNullOrEmpty(v2Settings.Id) || !string.IsNullOrEmpty(v2Settings.Name));
		}

	}

	/// <summary>
	/// Records a property that needs a given compatibility level, together with the reason.
	/// </summary>
	public class StiTaskCompatibilityEntry
	{
		internal StiTaskCompatibilityEntry(StiTaskCompatibility comp, string prop, string reason)
		{
			CompatibilityLevel = comp;
			Property = prop;
			Reason = reason;
		}

		public StiTaskCompatibility CompatibilityLevel { get; }
		public string Property { get; }
		public string Reason { get; }
	}
}

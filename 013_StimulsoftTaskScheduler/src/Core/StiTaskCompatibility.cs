using System;
using System.Runtime.Serialization;

namespace Stimulsoft.TaskScheduler.Core
{
	/// <summary>
	/// Thrown when a feature cannot be used with Task Scheduler 1.0. The base constructor receives
	/// V2 as the level the feature needs.
	/// </summary>
	[Serializable, System.Diagnostics.DebuggerStepThrough]
	public class StiNotV1SupportedException : StiTSNotSupportedException
	{
		#region Constructor (Serialization helper)
		/// <summary>
		/// Initializes a new instance of the StiNotV1SupportedException class.
		/// </summary>
		protected StiNotV1SupportedException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
			: base(serializationInfo, streamingContext)
		{
		}
		#endregion

		#region Constructor (no message)
		/// <summary>
		/// StiNotV1SupportedException constructor
		/// </summary>
		internal StiNotV1SupportedException()
			: base(StiTaskCompatibility.V2) { }
		#endregion

		/// <summary>
		/// Return the lib that not support a feature
		/// </summary>
		internal override string LibName
		{
			get { return "Task Scheduler 1.0"; }
		}

		public StiNotV1SupportedException(string message) : base(message, StiTaskCompatibility.V2)
		{
		}
	}

	/// <summary>
	/// Thrown when a feature cannot be used with the 2.0 library. The base constructor receives V1
	/// as the level the feature needs.
	/// </summary>
	[Serializable, System.Diagnostics.DebuggerStepThrough]
	public class StiNotV2SupportedException : StiTSNotSupportedException
	{
		#region Constructor (Serialization helper)
		protected StiNotV2SupportedException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
			: base(serializationInfo, streamingContext)
		{
		}
		#endregion

		#region Constructors (no message)
		internal StiNotV2SupportedException() 
			: base(StiTaskCompatibility.V1) { }

		internal StiNotV2SupportedException(string message)
			: base(message, StiTaskCompatibility.V1) { }
		#endregion

		/// <summary>
		/// Return the lib that not support a feature
		/// </summary>
		internal override string LibName
		{
			get { return "Task Scheduler 2.0 (1.2)"; }
		}
	}


	/// <summary>
	/// Thrown when a feature needs a newer level than the one available. The level passed in is the
	/// minimum that supports it.
	/// </summary>
	[Serializable, System.Diagnostics.DebuggerStepThrough]
	public class StiNotSupportedPriorToException : StiTSNotSupportedException
	{
		#region Constructor (Serialization helper)
		/// <summary>
		/// Initializes a new instance of the StiNotSupportedPriorToException class.
		/// </summary>
		protected StiNotSupportedPriorToException(SerializationInfo serializationInfo, StreamingContext streamingContext) 
			: base(serializationInfo, streamingContext)
		{
		}
		#endregion

		#region Constructor (no message)
		/// <summary>
		/// StiNotSupportedPriorToException constructor
		/// </summary>
		internal StiNotSupportedPriorToException(StiTaskCompatibility supportedVersion)
			: base(supportedVersion) { }
		#endregion

		/// <summary>
		/// Return the lib that not support a feature
		/// </summary>
		internal override string LibName
		{
			get
			{ 
				// For a min of 4, this reads "Task Scheduler versions prior to 2.2 (1.4)".
				return string.Format("Task Scheduler versions prior to 2.{0} (1.{1})", (int)(min - 2), (int)min);
			}
		}
	}
}

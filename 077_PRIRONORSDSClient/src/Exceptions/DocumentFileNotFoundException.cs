using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
	{
	/// <summary>
	/// Execption that is thrown when querying the database for a specific role file that does not exist.
	/// </summary>
	[Serializable]
	public class DocumentFileNotFoundException : SdsException
		{
		/// <summary>
		/// The document ID, which caused the exception.
		/// </summary>
		/// <remarks>
		/// <para>This may not be a MongoDB ID or GUID value.</para>
		/// </remarks>
		public string DocumentId { get; set; }

		/// <summary>
		/// The role, which caused the exception.
		/// </summary>
		public string Role { get; set; }


		/// <summary>
		/// Creates a new instance of this exception with default settings.
		/// </summary>
		public DocumentFileNotFoundException()
			{ }

		/// <summary>
		/// Creates a new instance of this exception with the specified error message.
		/// </summary>
		/// <param name="message">See <see cref="Exception.Message"/>.</param>		
		public DocumentFileNotFoundException(string message)
			: base(message)
			{ }
		/// <summary>
		/// Creates a new instance of this exception with the specified error message and inner exception.
		/// </summary>
		/// <param name="message">See <see cref="Exception.Message"/>.</param>
		/// <param name="inner">See <see cref="Exception.InnerException"/>.</param>
		public DocumentFileNotFoundException(string message, Exception inner)
			: base(message, inner)
			{ }

		/// <summary>
		/// <para>Creates a new instance of this exception from serialized data.</para>
		/// <para>This method is required when implementing serializable exceptions.</para>
		/// </summary>
		/// <param name="info">See <see cref="Exception(SerializationInfo, StreamingContext)"/>.</param>
		/// <param name="context">See <see cref="Exception(SerializationInfo, StreamingContext)"/>.</param>
		protected DocumentFileNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{ }
		}
	}

using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
	{
	/// <summary>
	/// Execption that is thrown when trying to add a new document to the database but the given name or ID where already taken.
	/// </summary>
	[Serializable]
	public class DocumentAlreadyExistsException : SdsException
		{
		/// <summary>
		/// The document ID, which caused the exception.
		/// </summary>
		/// <remarks>
		/// <para>This must not be a MongoDB ID or GUID value.</para>
		/// </remarks>
		public string DocumentId { get; set; }

		/// <summary>
		/// The revision number, which caused the exception.
		/// </summary>
		/// <remarks>
		/// <para>If this is non-null, the revision number of the document was valid and should not be prone to collisions.</para>
		/// <para>This is required to be null if <see cref="DocumentId"/> is null.</para>
		/// </remarks>
		public uint? Revision { get; set; }


		/// <summary>
		/// Creates a new instance of this exception with default settings.
		/// </summary>
		public DocumentAlreadyExistsException()
			{ }

		/// <summary>
		/// Creates a new instance of this exception with the specified error message.
		/// </summary>
		/// <param name="message">See <see cref="Exception.Message"/>.</param>		
		public DocumentAlreadyExistsException(string message)
			: base(message)
			{ }
		/// <summary>
		/// Creates a new instance of this exception with the specified error message and inner exception.
		/// </summary>
		/// <param name="message">See <see cref="Exception.Message"/>.</param>
		/// <param name="inner">See <see cref="Exception.InnerException"/>.</param>
		public DocumentAlreadyExistsException(string message, Exception inner)
			: base(message, inner)
			{ }

		/// <summary>
		/// <para>Creates a new instance of this exception from serialized data.</para>
		/// <para>This method is required when implementing serializable exceptions.</para>
		/// </summary>
		/// <param name="info">See <see cref="Exception(SerializationInfo, StreamingContext)"/>.</param>
		/// <param name="context">See <see cref="Exception(SerializationInfo, StreamingContext)"/>.</param>
		protected DocumentAlreadyExistsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
			{ }
		}
	}

using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The document already has a file of that role.
    /// </summary>
    [Serializable]
    public class FileRoleAlreadyExistsException : SdsException
    {
        public string DocumentId { get; set; }

        public string FileRole { get; set; }

        public FileRoleAlreadyExistsException()
        {
        }

        public FileRoleAlreadyExistsException(string message) : base(message)
        {
        }

        public FileRoleAlreadyExistsException(string message, Exception inner) : base(message, inner)
        {
        }

        protected FileRoleAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

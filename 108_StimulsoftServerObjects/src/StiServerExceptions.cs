/*
 * Server exception types, each built on StiServerException and mostly carrying a StiNotice. Three
 * parser exceptions (command, signal and task) share the abstract StiCommandException base, so one
 * catch of that type covers all three. The other types derive from StiServerException directly.
 */
#region Usings

using System;
using Stimulsoft.Base;

#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiAssemblyNotFoundException

    public class StiAssemblyNotFoundException : StiServerException
    {
        /// <summary>
        /// Example: "Foo.dll" gives the message "'Foo.dll' assembly is not found!".
        /// </summary>
        public StiAssemblyNotFoundException(string assembly)
			: base(StiNotice.Create("'" + assembly + "' assembly is not found!"))
		{ 
		}
    }

    #endregion

    #region StiCommandException

    public abstract class StiCommandException : StiServerException
    {
        /// <summary>
        /// The constructor is protected, so instances exist only through the parser subclasses.
        /// </summary>
        protected StiCommandException(StiNotice notice, Exception innerException = null)
			: base(notice, innerException)
		{
		}
    }

    #endregion

    #region StiCommandNotSpecifiedException

    /// <summary>
    /// Derives from StiServerException, not StiCommandException, so a catch for StiCommandException
    /// does not catch it.
    /// </summary>
    public class StiCommandNotSpecifiedException : StiServerException
    {
        public StiCommandNotSpecifiedException()
            : base(StiNotice.IsNotSpecified("Command"))
		{
		}
    }

    #endregion

    #region StiCommandParserException

    public class StiCommandParserException : StiCommandException
    {
        /// <summary>
        /// The raw command text itself becomes the notice.
        /// </summary>
        public StiCommandParserException(string commandStr, Exception innerException = null)
			: base(StiNotice.Create(commandStr), innerException)
		{
		}

        /// <summary>
        /// Example: message "bad token" and command "run x" give "Message: bad token, Command: run
        /// x". A call with two strings binds here, because the second parameter of the first
        /// overload has to be an Exception.
        /// </summary>
        public StiCommandParserException(string message, string commandStr, Exception innerException = null)
            : base(StiNotice.Create("Message: " + message + ", Command: " + commandStr), innerException)
        {
        }

        public StiCommandParserException(StiNotice notice, Exception innerException = null)
			: base(notice, innerException)
		{
		}
    }

    #endregion

    #region StiItemCantBeDeletedBecauseAttachedToOtherItemsException

    public class StiItemCantBeDeletedBecauseAttachedToOtherItemsException : StiServerException
    {
        /// <summary>
        /// Builds its notice from the given item names through a dedicated StiNotice factory.
        /// </summary>
        public StiItemCantBeDeletedBecauseAttachedToOtherItemsException(string itemNames)
            : base(StiNotice.ItemCantBeDeletedBecauseAttachedToOtherItems(itemNames))
		{
		}
    }

    #endregion

    #region StiMethodNotFoundException

    public class StiMethodNotFoundException : StiServerException
    {
        /// <summary>
        /// Example: "Run" gives "'Run' method is not found!".
        /// </summary>
        public StiMethodNotFoundException(string methodName)
			: base(StiNotice.Create("'" + methodName + "' method is not found!"))
        {
        }
    }

    #endregion

    #region StiNotRecognizedException

    public class StiNotRecognizedException : StiServerException
    {
        /// <summary>
        /// The constructor is private, so Get is the only way to create this exception; null
        /// becomes an empty string, and an enum value becomes its name.
        /// </summary>
        public static StiNotRecognizedException Get(object value)
        {
            return new StiNotRecognizedException(StiNotice.IsNotRecognized(value != null ? value.ToString() : string.Empty));
        }

        private StiNotRecognizedException(StiNotice notice)
            : base(notice)
        {
        }
    }

    #endregion

    #region StiNotSpecifiedException

    public class StiNotSpecifiedException : StiServerException
    {
        /// <summary>
        /// Three forms: a ready notice, a message wrapped with StiNotice.Create, or no notice at
        /// all.
        /// </summary>
        public StiNotSpecifiedException(StiNotice notice)
            : base(notice)
        {
        }

        public StiNotSpecifiedException(string message)
            : base(StiNotice.Create(message))
        {
        }

        public StiNotSpecifiedException()
            : base()
        {
        }
    }

    #endregion

    #region StiNotSupportedException

    public class StiNotSupportedException : StiServerException
    {
        /// <summary>
        /// Same three constructor forms as StiNotSpecifiedException.
        /// </summary>
        public StiNotSupportedException(StiNotice notice)
            : base(notice)
        {
        }

        public StiNotSupportedException(string message)
            : base(StiNotice.Create(message))
        {
        }

        public StiNotSupportedException()
            : base()
        {
        }
    }

    #endregion

    #region StiPropertyNotFoundException

    public class StiPropertyNotFoundException : StiServerException
    {
        /// <summary>
        /// Example: "Width" gives "'Width' property is not found!".
        /// </summary>
        public StiPropertyNotFoundException(string typeName)
			: base(StiNotice.Create("'" + typeName + "' property is not found!"))
        {
        }
    }

    #endregion

    #region StiQuotaException

    public class StiQuotaException : StiServerException
    {
        public StiQuotaException(StiNotice notice)
            : base(notice)
		{
        }

        /// <summary>
        /// Builds the notice from an ident only, with no free text.
        /// </summary>
        public StiQuotaException(StiNoticeIdent noticeIdent)
            : base(StiNotice.Create(noticeIdent))
        {
        }
    }

    #endregion

    #region StiResourceException

    public class StiResourceException : StiServerException
    {
        /// <summary>
        /// Passes a plain message to the base instead of building a StiNotice, unlike most types
        /// here.
        /// </summary>
        public StiResourceException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Reuses the inner exception's message as its own.
        /// </summary>
        public StiResourceException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }

    #endregion

    #region StiSignalParserException

    public class StiSignalParserException : StiCommandException
    {
        /// <summary>
        /// Mirrors StiCommandParserException: the raw signal text becomes the notice.
        /// </summary>
        public StiSignalParserException(string signalStr, Exception innerException = null)
			: base(StiNotice.Create(signalStr), innerException)
		{
		}

        public StiSignalParserException(StiNotice notice, Exception innerException = null)
			: base(notice, innerException)
		{
		}
    }

    #endregion

    #region StiTaskNotSpecifiedException

    public class StiTaskNotSpecifiedException : StiServerException
    {
        /// <summary>
        /// Like StiCommandNotSpecifiedException, it sits outside the StiCommandException branch.
        /// </summary>
        public StiTaskNotSpecifiedException()
            : base(StiNotice.IsNotSpecified("Task"))
        {
        }
    }

    #endregion

    #region StiTaskParserException

    public class StiTaskParserException : StiCommandException
    {
        /// <summary>
        /// Unlike the other parser exceptions, this one offers no inner-exception parameter.
        /// </summary>
        public StiTaskParserException(string callStr)
			: base(StiNotice.Create(callStr))
		{
		}
    }

    #endregion

    #region StiTypeNotFoundException

    public class StiTypeNotFoundException : StiServerException
    {
        /// <summary>
        /// Example: "Foo" gives "'Foo' type is not found!".
        /// </summary>
        public StiTypeNotFoundException(string typeName)
			: base(StiNotice.Create("'" + typeName + "' type is not found!"))
        {
        }
    }

    #endregion

    #region StiWrongTaskProcessingException

    public class StiWrongTaskProcessingException : StiServerException
    {
        /// <summary>
        /// Accepts only a ready-made notice.
        /// </summary>
        public StiWrongTaskProcessingException(StiNotice notice)
			: base(notice)
		{
		}
    }

    #endregion
}

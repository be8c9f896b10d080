/*
 * Converts any exception from the Azure storage adapters into a StiServerException with a readable
 * message; callers throw the returned object themselves.
 */
using Microsoft.WindowsAzure.Storage;
using System;

namespace Stimulsoft.Server
{
    public static class StiAzureStorageExceptionHelper
    {
		public static global::Stimulsoft.Base.StiServerException DecodeStorageException(Exception exception)
		{
			var storageException = exception as StorageException;
			if (storageException != null)
			{
				var requestResult = storageException.RequestInformation;
				var extendedErrorInfo = requestResult.ExtendedErrorInformation;
				var errorMessage = extendedErrorInfo == null ? string.Empty : extendedErrorInfo.ErrorMessage;

				// Without extended error details the HTTP status message becomes the text, and the
				// original exception is not kept as inner.
				if (extendedErrorInfo == null)
				{
					return new global::Stimulsoft.Base.StiServerException(requestResult.HttpStatusMessage, null);
				}

				if (errorMessage == null)
				{
					errorMessage = requestResult.HttpStatusMessage;
				}

				// Prefixes the storage error code in parentheses, falling back to the HTTP status
				// message when the service sent no error text.
				return new global::Stimulsoft.Base.StiServerException($"({extendedErrorInfo.ErrorCode}) {errorMessage}", exception);
			}

			return new global::Stimulsoft.Base.StiServerException(exception.Message, exception);
		}
	}
}

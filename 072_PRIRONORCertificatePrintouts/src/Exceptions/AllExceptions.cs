/*
 * Defines the exceptions raised while finding and generating certificate printouts, plus a lookup
 * for localized error texts held in embedded resources. Five of the exception types derive from
 * the abstract PrintoutGenerationDataException, so one catch of that base covers them.
 * MissingContractException and PrintoutLanguageNotSupportedException derive straight from
 * Exception and need their own catch. Every type with extra properties writes them into
 * SerializationInfo in GetObjectData before calling the base, and its protected serialization
 * constructor reads them back under the same nameof keys, so renaming such a property changes its
 * stored key.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Exceptions
{
	/// <summary>
	/// Covered by a catch of PrintoutGenerationDataException.
	/// </summary>
	[Serializable]
	public class InvalidDataXmlException : PrintoutGenerationDataException
	{
		/// <summary>
		/// Only this parameterless constructor picks a default text, the ModelVersionMissing
		/// resource string; the other constructors pass the caller's message through unchanged.
		/// </summary>
		public InvalidDataXmlException() : base(ErrorMessages.ModelVersionMissing)
		{
		}

		public InvalidDataXmlException(string message) : base(message)
		{
		}

		public InvalidDataXmlException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected InvalidDataXmlException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Looks up message strings by key in the
	/// PRIRONOR.CertificatePrintouts.Exceptions.ErrorMessages resources embedded in this assembly,
	/// one property per key.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal  class ErrorMessages {
        
		/// <summary>
		/// Stays null until the ResourceManager getter first runs; from then on that same instance
		/// is reused.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
        
		/// <summary>
		/// Null until Culture is set, and a null culture makes ResourceManager.GetString use the
		/// current thread's UI culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal ErrorMessages() {
		}
        
		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PRIRONOR.CertificatePrintouts.Exceptions.ErrorMessages", typeof(ErrorMessages).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
        
		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			// Each string property below passes this value to GetString, and the field is static,
			// so setting it changes the lookup culture process-wide.
			set {
				resourceCulture = value;
			}
		}
        
		/// <summary>
		/// Each property of this kind returns the text for its own key, or null when the resources
		/// hold no entry for that key.
		/// </summary>
		internal static string CertificateTypeNull {
			get {
				return ResourceManager.GetString("CertificateTypeNull", resourceCulture);
			}
		}
        
		internal static string CreatePrintoutCertificateTypeNull {
			get {
				return ResourceManager.GetString("CreatePrintoutCertificateTypeNull", resourceCulture);
			}
		}

		internal static string CreatePrintoutDataPathNull {
			get {
				return ResourceManager.GetString("CreatePrintoutDataPathNull", resourceCulture);
			}
		}
        
		internal static string CreatePrintoutOutputNotWritable {
			get {
				return ResourceManager.GetString("CreatePrintoutOutputNotWritable", resourceCulture);
			}
		}
        
		internal static string CreatePrintoutOutputNull {
			get {
				return ResourceManager.GetString("CreatePrintoutOutputNull", resourceCulture);
			}
		}
        
		internal static string LanguagesNull {
			get {
				return ResourceManager.GetString("LanguagesNull", resourceCulture);
			}
		}

		internal static string MissingEmbeddedResource {
			get {
				return ResourceManager.GetString("MissingEmbeddedResource", resourceCulture);
			}
		}
        
		internal static string ModelVersionMissing {
			get {
				return ResourceManager.GetString("ModelVersionMissing", resourceCulture);
			}
		}
		
		internal static string PrintoutDefinitionBridgeKeeperTypeNameProblem {
			get {
				return ResourceManager.GetString("PrintoutDefinitionBridgeKeeperTypeNameProblem", resourceCulture);
			}
		}

		internal static string XmlMissingCertificateTypes {
			get {
				return ResourceManager.GetString("XmlMissingCertificateTypes", resourceCulture);
			}
		}
	}

	/// <summary>
	/// Reports that a package has no contract of the given version; it keeps the package name and
	/// the version as properties.
	/// </summary>
	[Serializable]
	public class MissingContractException : Exception
	{
		public string PackageName { get; }
		public SignificantVersion ContractVersion { get; }

		/// <summary>
		/// This overload turns the version text into a SignificantVersion with an explicit cast,
		/// while the message uses the raw text.
		/// </summary>
		public MissingContractException(string packageName, string contractVersion) : base($"Contract {contractVersion} for package '{packageName}' not found")
		{
			PackageName = packageName;
			ContractVersion = (SignificantVersion)contractVersion;
		}

		public MissingContractException(string packageName, SignificantVersion contractVersion) : base($"Contract {contractVersion} for package '{packageName}' not found")
		{
			PackageName = packageName;
			ContractVersion = contractVersion;
		}

		protected MissingContractException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			PackageName = info.GetString(nameof(PackageName));
			// The version is stored as text; it is cast back only when a value was stored, so a
			// null entry leaves ContractVersion at its default.
			var contractVersion = info.GetString(nameof(ContractVersion));
			if (contractVersion != null)
			{
				ContractVersion = (SignificantVersion)contractVersion;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			// The version is written as its ToString text, or as null when there is none, which is
			// the form the serialization constructor casts back.
			object contractVersion = ContractVersion;
			info.AddValue(nameof(PackageName), PackageName);
			info.AddValue(nameof(ContractVersion), contractVersion == null ? null : contractVersion.ToString());
			base.GetObjectData(info, context);
		}

		public MissingContractException()
		{
		}

		/// <summary>
		/// A single string argument is taken as the message, not as a package name.
		/// </summary>
		public MissingContractException(string message) : base(message)
		{
		}

		public MissingContractException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Reports that no printout matched a certificate type and model version pair; both values are
	/// kept as properties.
	/// </summary>
	[Serializable]
	public class MissingPrintoutForModelException : PrintoutGenerationDataException
	{
		public string CertificateType { get; }
		public string ModelVersion { get; }

		/// <summary>
		/// Example: certificateType "A" and modelVersion "1.2" give the message: Printout version
		/// for certificate 'A' and model version 1.2 not found.
		/// </summary>
		public MissingPrintoutForModelException(string certificateType, string modelVersion) : base(
			"Printout version for certificate '" + certificateType + "' and model version " + modelVersion + " not found")
		{
			CertificateType = certificateType;
			ModelVersion = modelVersion;
		}

		protected MissingPrintoutForModelException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			CertificateType = info.GetString(nameof(CertificateType));
			ModelVersion = info.GetString(nameof(ModelVersion));
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue(nameof(CertificateType), CertificateType);
			info.AddValue(nameof(ModelVersion), ModelVersion);
			base.GetObjectData(info, context);
		}

		public MissingPrintoutForModelException()
		{
		}

		public MissingPrintoutForModelException(string message) : base(message)
		{
		}

		public MissingPrintoutForModelException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Keeps the package name and printout version it was created with; its message has the same
	/// form as MissingPrintoutVersionException's, so only the type tells the two apart.
	/// </summary>
	[Serializable]
	public class PrintoutVersionMismatchException : PrintoutGenerationDataException
	{
		public string PackageName { get; }
		public string PrintoutVersion { get; }

		public PrintoutVersionMismatchException(string packageName, string printoutVersion) : base($"Printout '{packageName}' and version {printoutVersion} not found")
		{
			PackageName = packageName;
			PrintoutVersion = printoutVersion;
		}

		protected PrintoutVersionMismatchException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			PackageName = info.GetString(nameof(PackageName));
			PrintoutVersion = info.GetString(nameof(PrintoutVersion));
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue(nameof(PackageName), PackageName);
			info.AddValue(nameof(PrintoutVersion), PrintoutVersion);
			base.GetObjectData(info, context);
		}

		public PrintoutVersionMismatchException()
		{
		}

		public PrintoutVersionMismatchException(string message) : base(message)
		{
		}

		public PrintoutVersionMismatchException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	[Serializable]
	public class MissingPrintoutVersionException : PrintoutGenerationDataException
	{
		public string PackageName { get; }
		public string PrintoutVersion { get; }

		/// <summary>
		/// Example: packageName "P" and printoutVersion "3" give the message: Printout 'P' and
		/// version 3 not found.
		/// </summary>
		public MissingPrintoutVersionException(string packageName, string printoutVersion) : base($"Printout '{packageName}' and version {printoutVersion} not found")
		{
			PackageName = packageName;
			PrintoutVersion = printoutVersion;
		}

		protected MissingPrintoutVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			PackageName = info.GetString(nameof(PackageName));
			PrintoutVersion = info.GetString(nameof(PrintoutVersion));
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue(nameof(PackageName), PackageName);
			info.AddValue(nameof(PrintoutVersion), PrintoutVersion);
			base.GetObjectData(info, context);
		}

		public MissingPrintoutVersionException()
		{
		}

		public MissingPrintoutVersionException(string message) : base(message)
		{
		}

		public MissingPrintoutVersionException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Derives from Exception directly, so a catch of PrintoutGenerationDataException does not see
	/// it; it keeps the printout name, certificate code, printout version and language code.
	/// </summary>
	[Serializable]
	public class PrintoutLanguageNotSupportedException : Exception
	{
		public string PrintoutName { get; }
		public string CertificateCode { get; }
		public string PrintoutVersion { get; }
		public string LanguageCode { get; }

		public PrintoutLanguageNotSupportedException(string printoutName, string certificateCode, string printoutVersion, string languageCode) : base(
			"Language " + languageCode + " is not supported by this printout (" + certificateCode + ", " + printoutName + " v." +
			printoutVersion)
		{
			PrintoutName = printoutName;
			CertificateCode = certificateCode;
			PrintoutVersion = printoutVersion;
			LanguageCode = languageCode;
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		protected PrintoutLanguageNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			PrintoutName = info.GetString(nameof(PrintoutName));
			CertificateCode = info.GetString(nameof(CertificateCode));
			PrintoutVersion = info.GetString(nameof(PrintoutVersion));
			LanguageCode = info.GetString(nameof(LanguageCode));
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue(nameof(PrintoutName), PrintoutName);
			info.AddValue(nameof(CertificateCode), CertificateCode);
			info.AddValue(nameof(PrintoutVersion), PrintoutVersion);
			info.AddValue(nameof(LanguageCode), LanguageCode);
			base.GetObjectData(info, context);
		}

		public PrintoutLanguageNotSupportedException()
		{
		}

		public PrintoutLanguageNotSupportedException(string message) : base(message)
		{
		}

		public PrintoutLanguageNotSupportedException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Reports that no printout is known for a certificate type.
	/// </summary>
	[Serializable]
	public class UnknownPrintoutException : PrintoutGenerationDataException
	{
		public string CertificateType { get; }

		/// <summary>
		/// The single-string constructor takes a certificate type and builds the message from it;
		/// there is no message-only overload, so free-form text needs the two-argument constructor.
		/// </summary>
		public UnknownPrintoutException(string certificateType) : base("Printout for certificate '" + certificateType + "' not found")
		{
			CertificateType = certificateType;
		}

		protected UnknownPrintoutException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			if (info == null) throw new ArgumentNullException("info");
			CertificateType = info.GetString(nameof(CertificateType));
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) throw new ArgumentNullException("info");
			info.AddValue(nameof(CertificateType), CertificateType);
			base.GetObjectData(info, context);
		}

		public UnknownPrintoutException()
		{
		}

		public UnknownPrintoutException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Common base for the data and lookup errors above; because the class is abstract, its public
	/// constructors can be reached only through a derived type's constructor chain.
	/// </summary>
	[Serializable]
	public abstract class PrintoutGenerationDataException : Exception
	{
		protected PrintoutGenerationDataException(string message) : base(message)
		{
		}

		protected PrintoutGenerationDataException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public PrintoutGenerationDataException()
		{
		}

		public PrintoutGenerationDataException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

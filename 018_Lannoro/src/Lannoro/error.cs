using System;
using System.Text;
using System.IO;
using System.Xml;

namespace Simbox
{
	/// <summary>
	/// Error type.
	/// </summary>
    public enum ErrorType : short
    {
        /// <summary>
        /// The error type is not known. Default.
        /// </summary>
        InternalError,

        /// <summary>
        /// Code is not recognized as valid (password).
        /// </summary>
        UnknownDevice,

        /// <summary>
        /// Code is from incompatible products.
        /// </summary>
        UnsupportedVersion
    }

	/// <summary>
	/// Error information list.
	/// </summary>
	public class Error
	{	
		/// <summary>
		/// Constructor.
		/// </summary>
		public Error()
		{
			// New instances are InternalError until setErrorType is called.
			this._errorType = ErrorType.InternalError;
		}
		
		/// <summary>
		/// Check if Error instance holds any information.
		/// </summary>
		/// <returns>true if error object is not null for convenience</returns>
		public static bool ok(Error error)
		{
			// This is true only for null. An Error exists only once a message has been appended.
			return(error == null);
		}
		
		/// <summary>
		/// Returns the error messages, separated by newline.
		/// </summary>
		/// <returns></returns>
		public static string message(Error error)
		{
			if (error == null) {
				return string.Empty;
			}
			
			return error.aggregate.ToString();
		}
		
		/// <summary>
		/// Append the specified message to the error information
		/// or create a new error instance, if error is null.
		/// </summary>
		/// <param name="error"></param>
		/// <param name="message"></param>
		public static void append(ref Error error, string message)
		{
			// A null or empty message leaves error untouched, so it can stay null. Messages are
			// joined with '\n'.
			if (false == string.IsNullOrEmpty(message)) {
				if (error == null) {
					error = new Error();
					error.aggregate = new StringBuilder(message);
				} else {
					error.aggregate.Append('\n');
					error.aggregate.Append(message);
				}
			}
		}
		
		/// <summary>
		/// Append an exception error message.
		/// </summary>
		/// <param name="ex">Exception type is prepended to exception message.</param>
		public static void append(ref Error error, Exception ex)
		{
			if (ex != null) {
				appendSub(ref error, ex.GetType().Name + ": " + ex.Message);
			}
		}
		
		/// <summary>
		/// Append another instance of an Error type as sub-message.
		/// </summary>
		/// <param name="error"></param>
		/// <param name="subError"></param>
		public static void append(ref Error error, Error subError)
		{
			if (subError != null) {
				appendSub(ref error, subError.aggregate.ToString());
			}
		}
		
		/// <summary>
		/// Append sub error message.
		/// </summary>
		public static void appendSub(ref Error error, string subMessage)
		{
			// Sub-messages are flattened onto one line. For example, "A" plus "B\nC" gives "A - B
			// - C". A message that starts a new Error keeps its newlines.
			if (false == string.IsNullOrEmpty(subMessage)) {
				if (error == null) {
					error = new Error();
					error.aggregate = new StringBuilder(subMessage);
				} else {
					error.aggregate.Append(" - ");
					error.aggregate.Append(subMessage.Replace("\n", " - "));
				}
			}
		}
		
		public static void asXmlStream(ref Error error, Stream stream, string sectionName)
		{
            // A null error writes an empty message. The writer does not close stream.
            using (XmlWriter writer = XmlWriter.Create(stream, Util.DefaultXmlWriterSettings))
            {
                writer.WriteStartElement(sectionName);
                writer.WriteElementString("message", message(error));
                writer.WriteEndElement();
            }
		}
		
		public static void setErrorType(ref Error error, ErrorType et)
		{
			// error must not be null; there is no null check.
			error._errorType = et;
		}
		
		/// <summary>
		/// Unknown instead of InternalError.
		/// </summary>
		public static ErrorType errorTypeFromString(string errorTypeString)
		{
			// null and any unknown string, including "InternalError", map to InternalError.
			switch (errorTypeString) {
				case "UnknownDevice": return ErrorType.UnknownDevice;
				case "UnsupportedVersion": return ErrorType.UnsupportedVersion;
				default: return ErrorType.InternalError;
			}
		}
		
		public static string errorTypeToString(ErrorType errorType)
		{
			switch (errorType) {
				case ErrorType.UnknownDevice: return "UnknownDevice";
				case ErrorType.UnsupportedVersion: return "UnsupportedVersion";
				default: return "InternalError";
			}
		}
		
		public static string errorTypeToString(Error error)
		{
			// error must not be null.
			return errorTypeToString(error._errorType);
		}
		
		private StringBuilder aggregate;
        private ErrorType _errorType;
	}
}

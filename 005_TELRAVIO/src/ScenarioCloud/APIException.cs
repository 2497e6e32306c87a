using System;
using App.Text;
using TELRAVIO.Configuration;

namespace TELRAVIO.ScenarioCloud
{
    /// <summary>
    /// An exception specifically for API calls.
    /// </summary>
    [VersionAttribute((byte)1)]
    [Group((byte)0)]
    public class APIException : System.Exception
    {
        #region Getter/Setter
        /// <summary>
        /// Starts as Undefined (-1) until a caller sets it, so an exception that never received a
        /// status can be told apart from Unauthorized (0).
        /// </summary>
        public APIStatusCodes StatusCode { get; set; } = APIStatusCodes.Undefined;

        #endregion Getter/Setter
        #region Public Methods
        /// <summary>
        /// One shared instance for the whole process. Since StatusCode is settable, a status set by
        /// one caller stays visible to every later caller of Get().
        /// </summary>
        private static APIException factory_instance;

        /// <summary>Get the singleton instance of the APIException class.</summary>
        public static APIException Get()
        {
            // The null check is not locked, so two threads calling Get() at once can each create
            // an instance.
            if (factory_instance == null)
            {
                factory_instance = new APIException();
            }
            return factory_instance;
        }
        #endregion Public Methods

        /// <summary>
        /// Generic constructor for the APIException class.
        /// </summary>
        public APIException() : base()
        {
        }

        /// <summary>
        /// Constructor for the APIException class, with a message.
        /// </summary>
        /// <param name="message">The message to include with the exception.</param>
        public APIException(string message) : base(message)
        {
        }

        /// <summary>
        /// Unauthorized is 0, not -1, so code that checks for a missing status must compare against
        /// Undefined.
        /// </summary>
        public enum APIStatusCodes
        {
            Undefined = -1,
            Unauthorized = 0,
            Forbidden = 1,
            NotFound = 2,
            OK = 3,
            ConnectionFailure = 4
        }
    }

}

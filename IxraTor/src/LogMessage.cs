using IxraTor.Enums;

namespace IxraTor
{
    /// <summary>
    /// Pairs a result text with a status; Message holds a path on success and an error text on
    /// error.
    /// </summary>
    public class LogMessage
    {
        /// <summary>
        /// messag
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// status code
        /// </summary>
        public StatusCode MsgStatusCode { get; set; }
    }
}

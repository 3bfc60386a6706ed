/*
 * Status codes compared with deserialized server results; SUCCESS is an alias of Success (200).
 */
namespace IxraTor.Enums
{
    public enum StatusCode
    {
        Success = 200,
        SUCCESS = Success,
        InValidSessionToken = 1001,
        UnableToSaveFile = 1002,
        FileAlreadyExists = 1003,
        UnableToOpen = 1004,
        UnableToDownloadFile = 1005,
        Unknown = 1050,
        Error = 10000
    }
}

using System;

namespace BraveRex.Data
{
    /// <summary>
    /// The error status of a token.
    /// </summary>
    public enum ErrorStatus
    {
        eOk
    }
}

namespace BraveRex.Common
{
    /// <summary>
    /// Thrown when the value of a null token is read.
    /// </summary>
    [Serializable]
    public class ENullValueException : Exception
    {
    }
}

/*
 * Data classes that Newtonsoft.Json fills from the service's JSON replies. Most derive from
 * BaseResponse, which carries the "success" flag and an optional "error" object. Each subclass
 * adds one "result" property typed for its call: a flag, a count, a timing pair, a sign-in result
 * or a list of licenses. Response stands apart, with plain public fields and no base class.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace DalvoVex.NamedUser
{
    /// <summary>
    /// Starts out as a failure: errorCode is -1, errorMessage is empty and success is false until a
    /// caller sets them.
    /// </summary>
    public class Response
    {
        public int errorCode = -1;
        public string errorMessage = string.Empty;

        public bool success;
        public object data;
    }

    /// <summary>
    /// Result is nullable, so a reply whose "result" is null or missing reads as null rather than
    /// false, and callers can tell no answer from a negative one.
    /// </summary>
    public class CheckSessionResponse : BaseResponse
    {
        [JsonProperty("result")] public bool? Result { get; set; }
    }

    
    public class IsLicenseActivatedResponse : BaseResponse
    {
        [JsonProperty("result")] public bool? Result { get; set; }
    }

    public class MaxNumberOfDevicesResponse : BaseResponse
    {
        [JsonProperty("result")] public int? Result { get; set; }
    }

    public class CanFlushDevicesResponse : BaseResponse
    {
        [JsonProperty("result")]
        public bool? Result { get; set; }
    }

    public class DevicesFlushIntervalResponse : BaseResponse
    {
        [JsonProperty("result")]
        public int? Result { get; set; }
    }

    public class SessionTimingResponse : BaseResponse
    {
        [JsonProperty("result")]
        public SessionTimingResult Result { get; set; }
    }

    public class LicenseResult
    {
        [JsonProperty("activationKey")]
        public string ActivationKey { get; set; }

        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("licenseIsActive")]
        public bool LicenseIsActive { get; set; }

        [JsonProperty("userLicenseIsActive")]
        public bool UserLicenseIsActive { get; set; }


    }

    /// <summary>
    /// Unlike the other responses this one is internal, and Result stays null when the reply has no
    /// "result" list.
    /// </summary>
    internal class LicensesResponse : BaseResponse
    {
        [JsonProperty("result")]
        public List<LicenseResult> Result { get; set; }
    }

    public class SessionSignInResponse : BaseResponse
    {
        [JsonProperty("result")]
        public SessionSignInResult Result { get; set; }
    }
    public class SessionTimingResult
    {
        [JsonProperty("sessionTimeoutInSeconds")]
        public int SessionTimeoutInSeconds { get; set; }

        [JsonProperty("heartbeatIntervalInSeconds")]
        public int HeartbeatIntervalInSeconds { get; set; }
    }

    /// <summary>
    /// Error stays null when the reply has no "error" object.
    /// </summary>
    public class BaseResponse
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("error")]
        public ResponseError Error { get; set; }


    }

    

    public class SessionSignInResult
    {
        [JsonProperty("removeOldProcessesIsRequired")]
        public bool RemoveOldProcessesIsRequired { get; set; }

    }

    /// <summary>
    /// Data is typed as object, so Newtonsoft leaves any nested JSON here as a JObject or JArray
    /// for the caller to read.
    /// </summary>
    public class ResponseError
    {
        [JsonProperty("errorType")]
        public string ErrorType { get; set; }

        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public object Data { get; set; }
    }

}

/*
 * Builds an MSAL public-client app for an Azure AD B2C sign-in policy, defines the Newtonsoft.Json
 * shapes of service replies, and stores the MSAL token cache in a file. Most reply types extend
 * BaseResponse, which holds a success flag and an optional error, and add a "result" field.
 * TokenCacheHelper has to be bound to a token cache first. After that, MSAL calls its hooks around
 * each cache access, and those hooks load and save the cache encrypted for the current Windows
 * user.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
namespace DalvoVex.NamedUser
{
	public class NamedUserB2CAuthenticator : B2CAuthenticator
	{
		public NamedUserB2CAuthenticator(string clientId, string policy, string resetPasswordPolicy, string scope)
		{
			// The authority path is tfp/<tenant>/<policy>, so a different policy argument gives a
			// different authority. The built app and the one-element scopes array go into members
			// inherited from B2CAuthenticator.
			clientApp = PublicClientApplicationBuilder.Create(clientId).WithB2CAuthority($"https://login.microsoftonline.com/tfp/{"welvidexb2c"}/{policy}").WithRedirectUri("http://localhost")
				.Build();
			PublicClientApplicationBuilderExtensions.WithB2CAuthority(clientApp, $"https://login.microsoftonline.com/tfp/{"welvidexb2c"}/{resetPasswordPolicy}");
			scopes = new string[1] { scope };
		}
	}
	public class Response
	{
		public bool success;

		public object data;

		/// <summary>
		/// A new Response starts with success false, errorCode -1 and an empty errorMessage, not
		/// null.
		/// </summary>
		public int errorCode = -1;

		public string errorMessage = string.Empty;
	}
	public class BaseResponse
	{
		[JsonProperty("success")]
		public bool Success { get; set; }

		[JsonProperty("error")]
		public ResponseError Error { get; set; }
	}
	public class CanFlushDevicesResponse : BaseResponse
	{
		/// <summary>
		/// The result is nullable so that a reply with no "result" field deserializes to null
		/// instead of false. Callers can then tell a missing value apart from a real false.
		/// </summary>
		[JsonProperty("result")]
		public bool? Result { get; set; }
	}
	public class CheckSessionResponse : BaseResponse
	{
		[JsonProperty("result")]
		public bool? Result { get; set; }
	}
	public class DevicesFlushIntervalResponse : BaseResponse
	{
		[JsonProperty("result")]
		public int? Result { get; set; }
	}
	public class IsLicenseActivatedResponse : BaseResponse
	{
		[JsonProperty("result")]
		public bool? Result { get; set; }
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
	internal class LicensesResponse : BaseResponse
	{
		[JsonProperty("result")]
		public List<LicenseResult> Result { get; set; }
	}
	public class MaxNumberOfDevicesResponse : BaseResponse
	{
		[JsonProperty("result")]
		public int? Result { get; set; }
	}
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
	public class SessionSignInResponse : BaseResponse
	{
		[JsonProperty("result")]
		public SessionSignInResult Result { get; set; }
	}
	public class SessionSignInResult
	{
		[JsonProperty("removeOldProcessesIsRequired")]
		public bool RemoveOldProcessesIsRequired { get; set; }
	}
	public class SessionTimingResponse : BaseResponse
	{
		[JsonProperty("result")]
		public SessionTimingResult Result { get; set; }
	}
	public class SessionTimingResult
	{
		[JsonProperty("sessionTimeoutInSeconds")]
		public int SessionTimeoutInSeconds { get; set; }

		[JsonProperty("heartbeatIntervalInSeconds")]
		public int HeartbeatIntervalInSeconds { get; set; }
	}
	internal class TokenCacheHelper
	{
		/// <summary>
		/// The lock belongs to one helper instance and serializes its file reads and writes. Two
		/// helpers that use the same path do not share it.
		/// </summary>
		private readonly object FileLock = new object();

		private string cacheFilePath = string.Empty;

		private string clientId = string.Empty;

		internal TokenCacheHelper(string clientId, string cacheFilePath)
		{
			this.clientId = clientId;
			this.cacheFilePath = cacheFilePath;
		}

		private void BeforeAccessNotification(TokenCacheNotificationArgs args)
		{
			lock (FileLock)
			{
				// If the file is missing, null is passed instead of file contents. Otherwise the
				// bytes are decrypted with DPAPI under the current user, and data that fails to
				// decrypt throws.
				args.TokenCache.DeserializeMsalV3((!File.Exists(cacheFilePath)) ? null : ProtectedData.Unprotect(File.ReadAllBytes(cacheFilePath), null, DataProtectionScope.CurrentUser));
			}
		}

		private void AfterAccessNotification(TokenCacheNotificationArgs args)
		{
			// Unchanged caches are not written back, so a read-only token lookup does not rewrite
			// the file.
			if (!args.HasStateChanged)
			{
				return;
			}
			lock (FileLock)
			{
				File.WriteAllBytes(cacheFilePath, ProtectedData.Protect(args.TokenCache.SerializeMsalV3(), null, DataProtectionScope.CurrentUser));
			}
		}

		/// <summary>
		/// Both hooks have to be set before the cache is first used; until then, MSAL keeps tokens
		/// only in memory.
		/// </summary>
		internal void Bind(ITokenCache tokenCache)
		{
			tokenCache.SetBeforeAccess(BeforeAccessNotification);
			tokenCache.SetAfterAccess(AfterAccessNotification);
		}
	}
}

/*
 * Keeps an MSAL token cache in a file encrypted with Windows DPAPI for the current user. Bind
 * hooks the two handlers into a cache. Before each access the file is read, decrypted and loaded.
 * After an access that changed the cache, the content is encrypted and written back. Both steps
 * hold the same lock.
 */
using Microsoft.Identity.Client;
using System.IO;               
using System.Security.Cryptography;

namespace DalvoVex.NamedUser
{
    internal class TokenCacheHelper
    {
        private string clientId = string.Empty;

        private string cacheFilePath = string.Empty;

        private readonly object FileLock = new object();

        internal TokenCacheHelper(string clientId, string cacheFilePath)
        {
            this.clientId = clientId;
            this.cacheFilePath = cacheFilePath;
        }

        /// <summary>
        /// When no file exists yet, null is passed in place of the stored bytes.
        /// </summary>
        private void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
            lock (FileLock)
            {
                args.TokenCache.DeserializeMsalV3(File.Exists(cacheFilePath)
                        ? ProtectedData.Unprotect(File.ReadAllBytes(cacheFilePath),
                                                  null,
                                                  DataProtectionScope.CurrentUser)
                        : null);
            }
        }

        /// <summary>
        /// Skips the write when the access changed nothing, so reads alone never rewrite the file.
        /// </summary>
        private void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
            if (args.HasStateChanged)
            {
                lock (FileLock)
                {
                    File.WriteAllBytes(cacheFilePath, ProtectedData.Protect(args.TokenCache.SerializeMsalV3(),
                                                                           null,
                                                                           DataProtectionScope.CurrentUser)
                    );
                }
            }
        }

        internal void Bind(ITokenCache tokenCache)
        {
            tokenCache.SetBeforeAccess(BeforeAccessNotification);
            tokenCache.SetAfterAccess(AfterAccessNotification);
        }

    }
}

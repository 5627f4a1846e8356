/*
 * Exposes MD5 hashing for object arrays, single objects or a stream by passing
 * MD5CryptoServiceProvider as the algorithm type to the generic HashCalculators methods.
 */
using BraveRex.Serialize;
using System.IO;
using System.Security;
using System.Security.Cryptography;

namespace BraveRex.Serialize
{
    public static class MD5Calculator
    {
        /// <summary>
        /// The exludeNamespace and action arguments are passed through unchanged, so
        /// HashCalculators alone decides how they affect the hash.
        /// </summary>
        public static string CalculateMD5Hash(object[] objs, string exludeNamespace, string action)
        {
            return HashCalculators.CalculateHash<MD5CryptoServiceProvider>(objs, exludeNamespace, action);
        }

        public static string CalculateMD5Hash(object obj, string exludeNamespace, string action)
        {
            return HashCalculators.CalculateHash<MD5CryptoServiceProvider>(obj, exludeNamespace, action);
        }

        public static string CalculateMD5Hash(Stream stream)
        {
            return HashCalculators.CalculateHash<MD5CryptoServiceProvider>(stream);
        }
    }
}

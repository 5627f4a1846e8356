using Microsoft.Identity.Client;

namespace DalvoVex.NamedUser
{
    /// <summary>
    /// Class to handle the authentication of the user using B2C  
    /// </summary>
    public class NamedUserB2CAuthenticator : B2CAuthenticator
    {
        /// <summary>
        /// constructor, initializes the MSAL pca object 
        /// </summary>
        /// <param name="clientId">The Client ID assigned to the app during registration with B2C</param>
        /// <param name="policy">The policy name to use for sign in</param>
        /// <param name="resetPasswordPolicy">The policy name for Reset Password process</param>
        /// <param name="scope">The read scope for the API</param>
        public NamedUserB2CAuthenticator(string clientId, string policy, string resetPasswordPolicy, string scope)
        {
            // The sign-in authority is the one this client keeps in clientApp, so token requests
            // made through it go through the sign-up/sign-in policy.
            this.clientApp = PublicClientApplicationBuilder
                        .Create(clientId)
                        .WithB2CAuthority(App.AuthoritySignUpSignIn) // this option is for users sign in flow
                        .Build();

            PublicClientApplicationBuilder
               .Create(clientId)
               .WithB2CAuthority(App.AuthorityPasswordReset) // this option is only if you want to support a password reset flow
               .Build();

            // The permission scope required for the application.
            // It can be a single permission or a combination of several permissions.
            this.scopes = new[] { scope };
        }
       
    }
}

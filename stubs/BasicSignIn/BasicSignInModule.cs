// Stand-in for Windows sign-in (IIS): takes the user name of an HTTP Basic Authorization header
// (no password check) as the signed-in user, so SelfService sees DOMAIN\user as under IIS.
using System;
using System.Security.Principal;
using System.Text;
using System.Web;

namespace Stubs.BasicSignIn
{
    /// <summary>
    /// Sets HttpContext.User from "Authorization: Basic base64(name:password)"; without that
    /// header the user is left alone.
    /// </summary>
    public class BasicSignInModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.AuthenticateRequest += OnAuthenticateRequest;
        }

        public void Dispose()
        {
        }

        private void OnAuthenticateRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            string header = context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            string decoded;
            try
            {
                decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return;
            }

            int colon = decoded.IndexOf(':');
            string name = colon < 0 ? decoded : decoded.Substring(0, colon);
            if (name.Length == 0)
            {
                return;
            }
            context.User = new GenericPrincipal(new GenericIdentity(name, "Basic"), new string[0]);
        }
    }
}

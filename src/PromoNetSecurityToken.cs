/*
 * Builds a credential token from the SHA-1 hash of the UTF-8 string "userName:password"; Header
 * holds a fixed header name.
 */
using System;
using System.Text;

namespace PromoNet
{
	public sealed class PromoNetSecurityToken
	{
		public static readonly string Header = "pnauthentication";

		public Byte[] Token { get; private set; }

		public PromoNetSecurityToken(string userName, string password)
		{
			System.Security.Cryptography.SHA1CryptoServiceProvider sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			UTF8Encoding enc = new UTF8Encoding();
			byte[] tokenValue = enc.GetBytes(string.Format("{0}:{1}", userName, password));
			// Token is always 20 bytes, the SHA-1 digest length, and the same credentials always
			// give the same token.
			this.Token = sha.ComputeHash(tokenValue);
		}
	}
}

/*
 * Signs a request URL by appending an HMAC-SHA1 signature of the key and the current Unix time in
 * seconds, followed by that time.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using Android.Graphics;

namespace SydeRo
{
	class Signature
	{

		private static string Sign (string stringToSign, string secret)
		{

			UTF8Encoding encoder = new UTF8Encoding ();		

			byte [] keyBytes = encoder.GetBytes (secret);
			byte [] bytes = encoder.GetBytes (stringToSign);

			HMACSHA1 hmacsha1 = new HMACSHA1 (keyBytes);
			hmacsha1.ComputeHash (bytes);

			string sig64 = Convert.ToBase64String (hmacsha1.Hash);
			// Maps the Base64 characters '/' and '+' to '_' and '-' for use in a URL; '=' padding
			// stays.
			sig64 = sig64.Replace ('/', '_').Replace ('+', '-');

			return sig64;
		}

		public static string SignRequest (string url, string key, string secret)
		{
			long ts = (long)(DateTime.UtcNow - new DateTime (1970, 1, 1)).TotalSeconds;

			string stringToSign = String.Format ("{0}:{1}", key, ts);

			string sig = Signature.Sign (stringToSign, secret);

			// Only key:timestamp is signed, not the URL; the separator is '&' when the URL already
			// holds a '?'.
			string delimiter = url.IndexOf ("?") == -1 ? "?" : "&";

			return string.Format ("{0}{1}sig={2}&ts={3}", url, delimiter, sig, ts);
		}
	}
}

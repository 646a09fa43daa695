/*
 * Keeps the login SignObject between requests behind one abstract type, stored either as a browser
 * cookie or as a session entry. Callers set SignName and thePage first. setSign stores the object
 * for a number of minutes, getSign returns the stored object or a new empty one when nothing
 * usable is found, and ClearSign removes it. The cookie form turns the object into text, wraps it
 * with MachineKey.Protect and Base64-encodes the result.
 */
namespace draribex.UserActor {
using System;
using System.Text;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using draribex.Public.Function;

	public abstract class Sign {
		/// <summary>
		/// Name of the cookie or session entry. It is also a MachineKey purpose, so renaming it
		/// makes existing cookies unreadable, and they then read as empty signs.
		/// </summary>
		public string SignName="";
		public System.Web.UI.Page thePage;
		public abstract void setSign(int nTimeMinute, SignObject nSignObject);

		public abstract SignObject getSign();


		public abstract void ClearSign();

	}
	public class CookiesSign : Sign {
		public CookiesSign(System.Web.UI.Page nPage) {
			thePage = nPage;
		}

		public override void setSign(int nTimeMinute, SignObject nSignObject) {


			System.Web.HttpCookie tmpAspCookies = new System.Web.HttpCookie(SignName, ProtectValue(nSignObject.SignObjecTtoString()));
			// A timeout of zero is taken as no limit.
			if (nTimeMinute == 0) {
				tmpAspCookies.Expires = DateTime.Now.AddYears(100);   // 保存100年
			} else {
				tmpAspCookies.Expires = DateTime.Now.AddMinutes(nTimeMinute);
			}
			thePage.Response.Cookies.Add(tmpAspCookies);

		}

		public override SignObject getSign() {
			SignObject tSignObject = new SignObject();

			if (thePage.Request.Cookies[SignName] != null) {
				// A tampered, foreign or undecodable cookie comes back as null and leaves the new
				// SignObject empty, so the caller sees a logged-out user.
				string tValue = UnprotectValue(thePage.Request.Cookies[SignName].Value);
				if (tValue != null) {
					tSignObject.StringToSignObject(tValue);
				}
			}
			return tSignObject;
		}

		private string ProtectValue(string nValue) {
			// The class name and SignName are passed as purposes, and Unprotect succeeds only with
			// the same pair.
			byte[] data = MachineKey.Protect(Encoding.UTF8.GetBytes(nValue), typeof(CookiesSign).FullName, SignName);
			return Convert.ToBase64String(data);
		}

		private string UnprotectValue(string nValue) {
			if (String.IsNullOrEmpty(nValue)) {
				return null;
			}
			try {
				byte[] data = MachineKey.Unprotect(Convert.FromBase64String(nValue), typeof(CookiesSign).FullName, SignName);
				return data == null ? null : Encoding.UTF8.GetString(data);
			} catch {
				return null;
			}
		}

		public override void ClearSign() {
			if (thePage.Request.Cookies[SignName] != null) {
				// Sending an empty cookie that expired yesterday under the same name makes the
				// browser drop it.
				System.Web.HttpCookie tmpAspCookies = new System.Web.HttpCookie(SignName);
				tmpAspCookies.Expires = DateTime.Now.AddDays(-1);
				thePage.Response.Cookies.Add(tmpAspCookies);
			}
		}
	}




     public class SessionSign : Sign {
		public SessionSign(System.Web.UI.Page nPage) {
			thePage = nPage;
		}

		public override void setSign(int nTimeMinute, SignObject nSignObject) {
			// With zero the session keeps its current timeout. Any other value changes the timeout
			// of the whole session, not only of this entry.
			if (nTimeMinute != 0) {
				thePage.Session.Timeout = nTimeMinute;
			}
			thePage.Session[SignName] = nSignObject;
		}

		public override SignObject getSign() {
			if (thePage.Session[SignName] != null) {
			   return (SignObject)thePage.Session[SignName];
			} else {
			   // When nothing is stored, an empty object is returned instead of null.
			   return new SignObject();
		     }
           }

		public override void ClearSign() {
			if (thePage.Session[SignName] != null) {
				thePage.Session[SignName] = null;
			}
		}
	} 
}

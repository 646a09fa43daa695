/*
 * Holds the string name/value pairs of a login sign and converts them to and from one text token.
 * The token is built by URI-escaping each pair, joining the pairs as name=value with '&', then
 * UTF-8 encoding and Base64-encoding the result. StringToSignObject reverses these steps and
 * replaces the contents only when the whole decode succeeds.
 */
namespace draribex.UserActor {
    using System;
    using System.Collections;
    using System.Text;

	public class SignObject {
		private Hashtable theHashtable = new Hashtable();
		public SignObject() {
		}
		public Hashtable Hashtable {
			get { return theHashtable; }
		}

		public bool  IsEmpty() {
			return theHashtable.Count ==0;
		}

		public int  Count() {
			return theHashtable.Count;
		}

		public void Clear() {
			theHashtable.Clear();
		}

		public string getValue(string nName) {
			// A missing key and a key holding null both give an empty string.
			if (IsEmpty() || theHashtable[nName] == null) {
				return "";
			} else {
				return theHashtable[nName].ToString();
			}
		}

		public void setValue(string nName, string nValue) {
			if (theHashtable[nName] == null) {
				theHashtable.Add(nName, nValue);
			} else {
				theHashtable[nName] = nValue;
			}
		}

		public void clearValue(string nName) {
			if (theHashtable[nName] != null) {
				theHashtable[nName] = null;
				theHashtable.Remove(nName);
			}
		}


		public string SignObjecTtoString() {
			string retStr = "";
			StringBuilder sb = new StringBuilder();
			foreach (DictionaryEntry de in theHashtable) {
				if (sb.Length > 0) {
					sb.Append('&');
				}
				// Escaping keeps '&' and '=' inside a name or value from breaking the format. For
				// example, name a&b with value x=1 is written as a%26b=x%3D1.
				sb.Append(Uri.EscapeDataString(de.Key.ToString()));
				sb.Append('=');
				// A null value is written as empty text, so after a round trip it reads back as
				// "".
				sb.Append(Uri.EscapeDataString(de.Value == null ? "" : de.Value.ToString()));
			}
			retStr = Convert.ToBase64String(Encoding.UTF8.GetBytes(sb.ToString()));
			return retStr;
		}

		public void StringToSignObject(String nvalue) {
			if (nvalue != "") {
				try {
					Hashtable tHashtable = new Hashtable();
					Byte[] bt = Convert.FromBase64String(nvalue);
					string text = Encoding.UTF8.GetString(bt);
					// Decoded empty text splits into one empty piece, which has no '=' and is
					// skipped.
					foreach (string pair in text.Split('&')) {
						int pos = pair.IndexOf('=');
						if (pos < 0) {
							continue;
						}
						// Only the first '=' separates name from value. A repeated name keeps its
						// last value.
						tHashtable[Uri.UnescapeDataString(pair.Substring(0, pos))] = Uri.UnescapeDataString(pair.Substring(pos + 1));
					}
					// The new table is swapped in only after every pair parsed. If decoding
					// throws, the catch leaves the old contents in place.
					theHashtable = tHashtable;
				} catch {
				}
			}
		}
	}
}

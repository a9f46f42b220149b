using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Security.Tests
{
	/// <summary>
	/// Drives a WebForms page as a browser does: GET, then post the form back with its fields
	/// (view state, event validation, inputs, selections) and the button that was clicked.
	/// </summary>
	class WebSession
	{
		public static readonly string Site = Environment.GetEnvironmentVariable("PSID_TEST_WEB") ?? "http://127.0.0.1:18080/";

		private readonly CookieContainer cookies = new CookieContainer();
		private readonly string signIn;
		private string page;
		private Dictionary<string, string> fields;
		public string Html;

		public WebSession(string signIn = null)
		{
			this.signIn = signIn;
		}

		public string Get(string page)
		{
			this.page = page;
			return Send(null);
		}

		/// <summary>
		/// Sets the field whose name is the control id or ends with "$" + id; null unticks a box.
		/// </summary>
		public WebSession Set(string id, string value)
		{
			string name = Name(id);
			if (value == null)
			{
				fields.Remove(name);
			}
			else
			{
				fields[name] = value;
			}
			return this;
		}

		public string Click(string button)
		{
			string name = Name(button);
			fields[name] = Attr(Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value, "value");
			return Send(fields);
		}

		/// <summary>
		/// An AutoPostBack control (check box, drop-down) posting the form.
		/// </summary>
		public string PostBack(string control)
		{
			fields["__EVENTTARGET"] = Name(control);
			return Send(fields);
		}

		private string Name(string id)
		{
			return Regex.Matches(Html, "name=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)
				.First(n => n == id || n.EndsWith("$" + id));
		}

		private static string Attr(string tag, string name)
		{
			Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
			return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		private string Send(Dictionary<string, string> form)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + page);
			request.CookieContainer = cookies;
			request.Timeout = 120000;
			if (signIn != null)
			{
				request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(signIn + ":x"));
			}
			if (form != null)
			{
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				byte[] body = Encoding.UTF8.GetBytes(string.Join("&", form.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
				using (Stream s = request.GetRequestStream())
				{
					s.Write(body, 0, body.Length);
				}
			}
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				Html = reader.ReadToEnd();
			}
			Parse();
			return Html;
		}

		/// <summary>
		/// The fields a browser would post: enabled inputs (ticked boxes only, no buttons),
		/// text areas and the selected option of each list.
		/// </summary>
		private void Parse()
		{
			fields = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
			{
				string type = Attr(m.Value, "type"), name = Attr(m.Value, "name");
				if (name == null || Attr(m.Value, "disabled") != null || type == "submit" || type == "image"
					|| (type == "checkbox" && Attr(m.Value, "checked") == null))
				{
					continue;
				}
				fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
			{
				fields[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n', '\t');
			}
			foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
			{
				Match selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*>");
				Match first = Regex.Match(m.Groups[2].Value, "<option[^>]*>");
				if (first.Success)
				{
					fields[Attr(m.Groups[1].Value, "name")] = Attr(selected.Success ? selected.Value : first.Value, "value");
				}
			}
			fields["__EVENTTARGET"] = "";
			fields["__EVENTARGUMENT"] = "";
		}

		public bool Checked(string id)
		{
			return fields.ContainsKey(Name(id));
		}

		public string Field(string id)
		{
			return fields[Name(id)];
		}

		/// <summary>
		/// The decoded text of the text area or element with the control id.
		/// </summary>
		public string Text(string id)
		{
			Match m = Regex.Match(Html, "<(textarea|span|select)[^>]*id=\"[^\"]*" + id + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
			return WebUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n', '\t');
		}
	}
}

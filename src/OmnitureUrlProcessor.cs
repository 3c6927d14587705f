using System;
using System.Linq;
using System.Web.UI;
using System.Web;
using System.Text;

namespace PromoNet
{
	public class OmnitureUrlProcessor
	{
		private static string[] DefaultPageNames = new string[] { "default", "index" };

		public string RequestPath
		{
			get;
			private set;
		}
		public string Channel
		{
			get;
			private set;
		}
		public string Prop1
		{
			get;
			private set;
		}
		public string Prop2
		{
			get;
			private set;
		}
		public string Prop3
		{
			get;
			private set;
		}
		public string Prop22
		{
			get;
			private set;
		}
		public string Prop23
		{
			get;
			private set;
		}
		public string Prop24
		{
			get;
			private set;
		}
		public string PageName
		{
			get;
			private set;
		}

		public OmnitureUrlProcessor(HttpRequest request)
			: this(request.Path)
		{
		}

		public OmnitureUrlProcessor(string virtualPath)
		{
			if (string.IsNullOrEmpty(virtualPath))
				throw new ArgumentNullException("virtualPath");

			// The leading slash is trimmed so the first segment is the channel rather than an
			// empty string. Everything from the first '?' is dropped:
			// "/promos/summer/default.aspx?x=1" becomes "promos/summer/default.aspx".
			this.RequestPath = virtualPath.TrimStart('/');
			if (this.RequestPath.Contains("?"))
			{
				this.RequestPath = this.RequestPath.Substring(0, this.RequestPath.IndexOf("?"));
			}

			this.ProcessUrlAndSetProperties();
		}

		private void ProcessUrlAndSetProperties()
		{
			string[] pathSegments = this.RequestPath.Split('/');
			// Cut the extension, might not always be 'aspx'.
			if (pathSegments.Last().Contains("."))
			{
				// Only the text after the last dot is removed, so "page.v2.aspx" becomes
				// "page.v2".
				pathSegments[pathSegments.Length - 1] = pathSegments.Last().Substring(0, pathSegments.Last().LastIndexOf("."));
			}

			// Override the 'default' value, so that default pages are reported under their folder.
			if (DefaultPageNames.Contains(pathSegments.Last().ToLower()))
			{
				// An emptied slot is filled from the slot before it. "promos/summer/index" gives
				// channel "promos", and prop1 through pageName are all "promos:summer".
				pathSegments[pathSegments.Length - 1] = string.Empty;
			}

			#region Proces the path into the Omniture Value.
			string[] omniturePagePath = new string[] {
				"", // Channel -- Value 0 -- The first item in the path!
				"", // Prop 1 -- Value 1
				"", // Prop 2 -- Value 2
				"", // Prop 3 -- Value 3
				"", // Prop 22 -- Value 4
				"", // Prop 23 -- Value 5
				"", // Prop 24 -- Value 6
				"" // Page Name ( File Name ) -- Value 7
			};

			// At most 8 segments fit. A trailing slash adds an empty segment that also counts.
			if (pathSegments.Length > omniturePagePath.Length)
				throw new InvalidOperationException("There are not enough hierarchies available to report this URL to omniture");

			// Put the terms onto the page cache.
			for (int i = 0; i < pathSegments.Length; i++)
			{
				omniturePagePath[i] = pathSegments[i];
			}

			// Repeat through the terms that are not the channel...
			for (int i = 1; i < omniturePagePath.Length; i++)
			{
				// Each slot is built from the already chained slot before it, so this must run
				// left to right. A segment that already contains ':' is kept without a prefix.
				omniturePagePath[i] = this.EnsureProperty(omniturePagePath[i], omniturePagePath[i - 1]);
			}

			// Lowercasing happens only after chaining, so the prefixes are lowercased too.
			this.Channel = omniturePagePath[0].ToLower();
			this.Prop1 = omniturePagePath[1].ToLower();
			this.Prop2 = omniturePagePath[2].ToLower();
			this.Prop3 = omniturePagePath[3].ToLower();
			this.Prop22 = omniturePagePath[4].ToLower();
			this.Prop23 = omniturePagePath[5].ToLower();
			this.Prop24 = omniturePagePath[6].ToLower();
			this.PageName = omniturePagePath[7].ToLower();

			#endregion
		}

		/// <summary>
		/// Alters a path item for omniture hierarchy reporting if it makes sense to do so.
		/// </summary>
		/// <param name="prop">The path item.</param>
		/// <param name="prefixValue">The value of the preceding path item.</param>
		private string EnsureProperty(string prop, string prefixValue)
		{
			string append = prop;

			if (string.IsNullOrEmpty(prop))
				append = prefixValue; // Nothing in this entry -- place the prefix value instead.
			else if (!prop.Contains(':'))
			{
				append = prefixValue + ":" + prop;
			}
			return append;
		}


		public void Render(HttpResponse response, bool makeCall)
		{
			using (HtmlTextWriter output = new HtmlTextWriter(response.Output))
			{
				output.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
				output.RenderBeginTag(HtmlTextWriterTag.Script);
				output.Write(this.ToString());
				if (makeCall)
				{
					// The property assignments are always written. makeCall only adds the s.t()
					// call and writes its result if it is non-empty.
					output.Write("var s_code = s.t();{0}if (s_code) document.write(s_code);", Environment.NewLine);
				}
				output.RenderEndTag();
			}
		}

		public override string ToString()
		{
			StringBuilder returnValue = new StringBuilder();

			// The values come from the URL path and sit inside single-quoted JavaScript literals,
			// hence the encoding.
			returnValue.AppendFormat("s.channel = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Channel), Environment.NewLine);
			returnValue.AppendFormat("s.prop1 = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Prop1), Environment.NewLine);
			returnValue.AppendFormat("s.prop2 = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Prop2), Environment.NewLine);
			returnValue.AppendFormat("s.prop3 = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Prop3), Environment.NewLine);
			returnValue.AppendFormat("s.prop22 = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Prop22), Environment.NewLine);
			returnValue.AppendFormat("s.prop23 = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Prop23), Environment.NewLine);
			returnValue.AppendFormat("s.prop24 = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.Prop24), Environment.NewLine);
			returnValue.AppendFormat("s.pageName = '{0}';{1}", HttpUtility.JavaScriptStringEncode(this.PageName), Environment.NewLine);
			// The hook runs only when the page defines _preProcessOmniture.
			returnValue.Append("if (typeof (_preProcessOmniture) != \"undefined\") { _preProcessOmniture(s.prop1); }");

			return returnValue.ToString();
		}
	}
}

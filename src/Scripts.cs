using System;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using System.Reflection;
using System.Web.Configuration;
using System.Configuration;

namespace PromoNet
{
	public class ScriptsHandler : IHttpHandler
	{
		/// <summary>
		/// This is required for ASP.Net to use an instance of this class for multiple requests.
		/// If this property returns false (the default), then each request for this page will result in
		/// a new instance of this class being created -- therefore we can safely return true.
		/// </summary>
		/// <value><c>true</c></value>
		public bool IsReusable { get { return true; } }

		public void ProcessRequest(HttpContext context)
		{
			StringBuilder sb = new StringBuilder();
			// Everything after the first '=' is split on '&' into file names.
			// "scripts.ext?f=res:a.js&/js/b.js" gives "res:a.js" and "/js/b.js". With no '=',
			// IndexOf returns -1 and the whole raw URL is used.
			string url = context.Request.RawUrl.Substring(context.Request.RawUrl.IndexOf("=") + 1);

			foreach (string filename in url.Split('&'))
			{
				// Entries not ending in ".js" are skipped silently.
				if (filename.ToLower().EndsWith(".js"))
				{
					if (filename.ToLower().StartsWith("res:"))
					{
						// The name is lowercased, so embedded resources must be named in lower
						// case. "res:Menu.js" becomes "PromoNet.Resources.Scripts.menu.js".
						string resourceName = "PromoNet.Resources.Scripts." + filename.ToLower().Replace("res:", "");
						sb.AppendLine(ReadResource(resourceName));
					}
					else
					{
						// MapPath resolves a relative name against the requested path.
						sb.AppendLine(ReadFile(context.Server.MapPath(filename)));
					}
				}
			}

			// The body is encoded with the request's encoding, and the response declares that same
			// encoding so the byte count matches Content-Length.
			byte[] data = context.Request.ContentEncoding.GetBytes(sb.ToString().Replace("ï»¿", ""));
			context.Response.ContentType = "text/javascript";
			context.Response.ContentEncoding = context.Request.ContentEncoding;
			context.Response.AppendHeader("Content-Length", data.Length.ToString());
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Flush();
		}

		/// <summary>
		/// Reads the entire contents of a file and converts it to a string.
		/// </summary>
		private string ReadFile(string fileName)
		{
			string text = string.Empty;
			using (StreamReader reader = new StreamReader(fileName))
			{
				text = reader.ReadToEnd().Replace("ï»¿", "");
			}
			return text;
		}

		/// <summary>
		/// Reads the entire contents of a resource and converts it to a string.
		/// </summary>
		private string ReadResource(string resourceName)
		{
			string text = string.Empty;
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			// An unknown resource name gives a null stream, and the StreamReader constructor then
			// throws, failing the whole request.
			using (StreamReader reader = new StreamReader(currentAssembly.GetManifestResourceStream(resourceName)))
			{
				text = reader.ReadToEnd().Replace("ï»¿", "");
			}
			return text;
		}
	}

	public class HandlerFactory : IHttpHandlerFactory
	{
		public static string Extension { get; private set; }
		public static HttpHandlerAction ActionDefinition { get; set; }

		#region IHttpHandlerFactory Members

		/// <summary>
		/// Returns null unless both the extension and the file name match.
		/// </summary>
		public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
		{
			// Determine if this is a Type of request this factory needs to handle.

			// Get the configuration information for this type of request: IHttpHandlerFactory + {extension}
			LoadHandlerFactory();

			// Setup a reference to the handler we're going to return to ASP.Net
			IHttpHandler handlerToReturn = null;

			// The path the browser is requesting
			string fileNameWithExtension = context.Request.Path.Substring(context.Request.Path.LastIndexOf("/") + 1);

			// If the request is the type the factory was registered to handle, do some more work.
			if (String.Compare(Extension, System.IO.Path.GetExtension(fileNameWithExtension), StringComparison.OrdinalIgnoreCase) == 0)
			{
				fileNameWithExtension = System.IO.Path.GetFileNameWithoutExtension(fileNameWithExtension);
				// Only a file named "scripts" is handled, in any letter case.
				switch (fileNameWithExtension.ToLower())
				{
					// Instantiate and assign if this is the request we are looking for.
					case "scripts": handlerToReturn = new ScriptsHandler(); break;
				}
			}
			return handlerToReturn;
		}

		public void ReleaseHandler(IHttpHandler handler)
		{
		}

		/// <summary>
		/// The result is cached in static properties shared by every instance. If no matching entry
		/// exists, Extension stays null and the lookup runs again on each request.
		/// </summary>
		private void LoadHandlerFactory()
		{
			// Bail Early because we've already loaded everything!
			if (ActionDefinition != null)
				return;

			HttpHandlersSection handlerSection = ConfigurationManager.GetSection("system.web/httpHandlers") as HttpHandlersSection;
			if (handlerSection == null)
				return;

			for (int i = 0; i < handlerSection.Handlers.Count; i++)
			{
				// It's possible that there are other handlers registered in this section -- make sure
				// only to load the one that we are registered as.
				if (handlerSection.Handlers[i].Type.Contains("PromoNet.HandlerFactory"))
				{
					Extension = System.IO.Path.GetExtension(handlerSection.Handlers[i].Path);
					ActionDefinition = handlerSection.Handlers[i];
					break;
				}
			}
		}
		#endregion
	}
}

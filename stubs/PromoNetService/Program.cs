// Stand-in for the PromoNet service, which can't be had here: a small HTTP/XML server that answers
// the paths that the service helpers in src/ build, with the same XML types, and keeps everything
// in memory. Run: mono PromoNetService.exe [prefix], prefix default http://127.0.0.1:8791/
namespace PromoNet.Stubs {
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Xml.Serialization;

    public static class Program {
        private static readonly ContestService Contest = new ContestService();
        private static readonly FileService Files = new FileService();
        private static readonly PollService Polls = new PollService();
        private static readonly TestService Test = new TestService();

        public static void Main(string[] args) {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8791/";
            string basePath = new Uri(prefix).AbsolutePath;

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("PromoNet stand-in service listening on " + prefix);

            // One request at a time, so the stores need no locks.
            while (true) {
                HttpListenerContext context = listener.GetContext();
                try {
                    Serve(context, basePath);
                } catch (Exception ex) {
                    // The client went away, or the listener has answered by itself (a POST
                    // without a length); the next request goes on.
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        private static void Serve(HttpListenerContext context, string basePath) {
            HttpListenerResponse response = context.Response;
            byte[] body = new byte[0];
            if (context.Request.Headers[PromoNetSecurityToken.Header] == null) {
                response.StatusCode = 401;
            } else {
                try {
                    body = Serialize(Answer(context.Request, basePath));
                    response.ContentType = "text/xml; charset=utf-8";
                } catch (Exception ex) {
                    Console.Error.WriteLine(ex);
                    response.StatusCode = 500;
                }
            }

            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private static object Answer(HttpListenerRequest request, string basePath) {
            // Segments are URL-decoded; a poll name is decoded once more below, since the client's
            // Uri escapes the '%' of UrlEncodeUnicode's %uXXXX escapes.
            string[] p = request.RawUrl.Split('?')[0].Substring(basePath.Length).TrimStart('/').Split('/').Select(HttpUtility.UrlDecode).ToArray();
            switch (request.HttpMethod + " " + p[0] + "/" + p[1]) {
                case "GET contestservice.svc/promos": return Contest.GetPromotion(p[2]);
                case "GET contestservice.svc/provinces": return Contest.GetProvinces();
                case "POST contestservice.svc/entries": return p[2] == "create" ? Contest.CreateEntry(Read<ContestEntry>(request)) : Contest.CreateBonusEntry(p[3]);
                case "POST contestservice.svc/email": return Contest.SendMail(Read<EmailItem>(request));
                case "GET contestservice.svc/winners": return Contest.GetWinnerLists();
                case "POST fileservice.svc/upload": return Files.Upload(Read<FileDefinition>(request));
                case "GET fileservice.svc/files": return Files.GetFile(p[2], p[3], p[4], p[5], p[6]);
                case "POST fileservice.svc/files": return Files.Delete(p[2], p[3], p[4], p[5], p[6]);
                case "GET pollservice.svc/poll": return Polls.GetById(p[2]);
                case "POST pollservice.svc/poll": return Polls.Vote(p[2], Read<PollVote>(request));
                case "GET pollservice.svc/polls": return Polls.GetPolls();
                case "POST testservice.svc/promos": return Test.CreatePromotion(Read<Promotion>(request));
                case "GET testservice.svc/promos": return Test.CreateCustomField(p[3], p[4], p[5], p[6]);
                case "GET testservice.svc/setdate": Test.SetDateTime(p[2]); return null;
                case "GET testservice.svc/clear": Store.Clear(); return null;
                case "GET testservice.svc/entries": return Test.GetEntry(p[2]);
                case "POST testservice.svc/polls": return p[2] == "createdemo" ? (object)Test.CreateDemoPolls() : Test.CreatePoll(DecodeUnicode(p[2]));
            }
            throw new InvalidOperationException("No such service path: " + request.RawUrl);
        }

        /// <summary>
        /// Reads UrlEncodeUnicode's %uXXXX escapes, which Mono's HttpUtility.UrlDecode turns into
        /// U+FFFD above U+007F.
        /// </summary>
        private static string DecodeUnicode(string text) {
            return Regex.Replace(text, "%u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }

        private static byte[] Serialize(object answer) {
            using (MemoryStream stream = new MemoryStream()) {
                if (answer != null) {
                    new XmlSerializer(answer.GetType()).Serialize(stream, answer);
                }
                return stream.ToArray();
            }
        }

        private static TType Read<TType>(HttpListenerRequest request) {
            return (TType)new XmlSerializer(typeof(TType)).Deserialize(request.InputStream);
        }
    }
}

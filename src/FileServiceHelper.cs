/*
 * Client for the file service. Upload posts a FileDefinition with base64 content, while Delete and
 * GetFile put site, application, directory, name and extension into URL segments. All three split
 * the subdirectory on either slash, drop empty parts and join the rest with semicolons. Their
 * endpoint comes from the overridden GetServicePath, which prefers a file-service domain setting.
 */
namespace PromoNet {
    using System;
    using System.Configuration;
    using System.IO;
    using System.Net;

    public class FileServiceHelper : BaseServiceHelper {
        /// <summary>
        /// This cache is separate from the base ServiceDomain; an empty value is read from
        /// configuration again on each call.
        /// </summary>
        private static String FileServiceDomain { get; set; }

        public FileRef Upload(String site, String application, String subdir, String filename, byte[] data, Boolean overvwrite) {
            string uri = this.GetServicePath() + "/upload";

            FileDefinition objectToSerialize = new FileDefinition {
                Site = site,
                Application = application,
                Subdir = string.Join(";", subdir.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)),
                Filename = filename,
                Overwrite = overvwrite,
                FileData = Convert.ToBase64String(data)
            };
            WebRequest request = this.CreatePostRequest(uri, objectToSerialize);

            return Deserialize<FileRef>(request.GetResponse());
        }

        public FileRef Delete(String site, String application, String subdir, String filename) {
            // "logo.png" gives "png"; a filename without an extension gives "".
            string extension = Path.GetExtension(filename).TrimStart('.');
            string format = "{0}/files/{1}/{2}/{3}/{4}/{5}";

            // Example: site "s", application "app", subdir "img/logos" and filename "logo.png"
            // give ".../files/s/app/img;logos/logo/png".
            string path = string.Format(format,
                this.GetServicePath(),
                site,
                application,
                string.Join(";", subdir.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)),
                Path.GetFileNameWithoutExtension(filename),
                extension);

            WebRequest request = this.CreateRequest(path);

            // Deletion is a bodiless POST to the same URL that GetFile reads with a GET.
            request.Method = "POST";
            request.ContentType = "text/plain; charset=utf-8";
            request.ContentLength = 0;

            return Deserialize<FileRef>(request.GetResponse());
        }

        public FileRef GetFile(String site, String application, String subdir, String filename) {
            string extension = Path.GetExtension(filename).TrimStart('.');
            string format = "{0}/files/{1}/{2}/{3}/{4}/{5}";

            string path = string.Format(format,
                this.GetServicePath(),
                site,
                application,
                string.Join(";", subdir.Split(new char[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)),
                Path.GetFileNameWithoutExtension(filename),
                extension);

            WebRequest request = this.CreateRequest(path);
            return this.Deserialize<FileRef>(request.GetResponse());
        }

        protected override string GetServicePath() {
            if (String.IsNullOrEmpty(FileServiceDomain)) {
                FileServiceDomain = ConfigurationManager.AppSettings["CPNFileServiceDomain"] ?? string.Empty;
                FileServiceDomain = FileServiceDomain.TrimEnd('/');
                if (string.IsNullOrEmpty(FileServiceDomain)) {
                    FileServiceDomain = ConfigurationManager.AppSettings["CPNServiceDomain"];
                }
            }

            return FileServiceDomain + "/" + this.GetType().Name.ToLower().Replace("helper", "") + ".svc";
        }
    }
}

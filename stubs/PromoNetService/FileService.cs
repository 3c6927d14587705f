// Part of the stand-in for the PromoNet service (see Program.cs).
namespace PromoNet.Stubs {
    using System.Web;

    /// <summary>
    /// Files are kept under their location: /site/application/subdir-as-folders/filename.
    /// </summary>
    public class FileService : IFileService {
        public FileRef Upload(FileDefinition upload) {
            FileRef reference = Reference(upload.Site, upload.Application, upload.Subdir, upload.Filename);
            if (Store.Files.ContainsKey(reference.Location) && !upload.Overwrite) {
                return Store.Fail<FileRef>(400, "The file exists already: " + reference.Location);
            }

            Store.Files[reference.Location] = upload;
            return reference;
        }

        public FileRef Delete(string site, string application, string subdir, string filename, string extension) {
            FileRef reference = this.GetFile(site, application, subdir, filename, extension);
            if (reference.StatusCode == 200) {
                Store.Files.Remove(reference.Location);
            }
            return reference;
        }

        public FileRef GetFile(string site, string application, string subdir, string filename, string extension) {
            FileRef reference = Reference(site, application, subdir, extension.Length > 0 ? filename + "." + extension : filename);
            return Store.Files.ContainsKey(reference.Location) ? reference : Store.Fail<FileRef>(404, "No file " + reference.Location);
        }

        private static FileRef Reference(string site, string application, string subdir, string filename) {
            return new FileRef {
                Location = "/" + string.Join("/", site, application, subdir.Replace(';', '/'), filename),
                ContentType = MimeMapping.GetMimeMapping(filename)
            };
        }
    }
}

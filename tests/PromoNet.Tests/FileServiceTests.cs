/*
 * Runs one full cycle against a cleared file service: upload, a refused second upload, overwrite,
 * read, delete and a read that fails. It checks that the location joins site, application,
 * subfolder and filename, that the content type follows the extension, and that a file without an
 * extension can be found and deleted.
 */
namespace PromoNet.Tests {
    using Xunit;

    public class FileServiceTests {
        [Fact]
        public void UploadReadAndDeleteAFile() {
            new TestServiceHelper().ClearDatabase();
            FileServiceHelper files = new FileServiceHelper();
            byte[] data = { 137, 80, 78, 71 };

            FileRef uploaded = files.Upload("acme", "summer", "images/logos", "logo.png", data, false);
            Assert.Equal("/acme/summer/images/logos/logo.png", uploaded.Location);
            Assert.Equal("image/png", uploaded.ContentType);
            // A second upload to the same place is refused with 400 unless overwrite is set, and
            // then it succeeds.
            Assert.Equal(400, files.Upload("acme", "summer", "images/logos", "logo.png", data, false).StatusCode);
            Assert.Equal(200, files.Upload("acme", "summer", "images/logos", "logo.png", data, true).StatusCode);

            Assert.Equal(uploaded.Location, files.GetFile("acme", "summer", "images/logos", "logo.png").Location);
            Assert.Equal(200, files.Delete("acme", "summer", "images/logos", "logo.png").StatusCode);
            Assert.Equal(404, files.GetFile("acme", "summer", "images/logos", "logo.png").StatusCode);

            // README has no extension, so its location ends at the bare name with no dot.
            files.Upload("acme", "summer", "docs", "README", data, false);
            Assert.Equal("/acme/summer/docs/README", files.GetFile("acme", "summer", "docs", "README").Location);
            Assert.Equal(200, files.Delete("acme", "summer", "docs", "README").StatusCode);
        }
    }
}

/*
 * Checks the string extension IsEqualTo, which ignores case and treats null and empty as equal to
 * each other but not to other text.
 */
namespace PromoNet.Tests {
    using Xunit;

    public class StringHelperTests {
        [Fact]
        public void ComparesIgnoringCase() {
            Assert.True("Logo.PNG".IsEqualTo("logo.png"));
            Assert.False("logo.gif".IsEqualTo("logo.png"));
        }

        [Fact]
        public void NullOrEmptyOtherStringEqualsOnlyNullOrEmpty() {
            // The cast gives null a string type, so the extension method can be called on it.
            Assert.True(((string)null).IsEqualTo(""));
            Assert.True("".IsEqualTo(null));
            Assert.False("x".IsEqualTo(null));
        }
    }
}

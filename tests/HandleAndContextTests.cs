/*
 * Checks value semantics: OpenFileContext instances are equal only when both constructor arguments
 * match, and FindFileHandle follows its wrapped native integer through conversion, equality and
 * hashing, with only zero counting as null.
 */
namespace Tests
{
    using dnGREP.WPF;
    using Windows.Win32.Storage.FileSystem;
    using Xunit;

    public class HandleAndContextTests
    {
        [Fact]
        public void OpenFileContextsCompareByBothProperties()
        {
            var context = new OpenFileContext("editor", "a.txt");

            Assert.Equal(new OpenFileContext("editor", "a.txt"), context);
            Assert.NotEqual(new OpenFileContext("other", "a.txt"), context);
            Assert.NotEqual(new OpenFileContext("editor", "b.txt"), context);
        }

        [Fact]
        public void OnlyZeroIsNull()
        {
            Assert.True(FindFileHandle.Null.IsNull);
            Assert.True(default(FindFileHandle).IsNull);
            // A nonzero value, even a negative one, must not count as null.
            Assert.False(((FindFileHandle)(-1)).IsNull);
        }

        [Fact]
        public void HandlesFollowTheirValue()
        {
            var handle = (FindFileHandle)42;
            // The handle converts to nint without a cast.
            nint value = handle;

            Assert.Equal(42, value);
            // Equality is by value, so two separately built handles holding 42 must compare equal.
            Assert.True(handle == new FindFileHandle(42));
            Assert.True(handle != FindFileHandle.Null);
            Assert.True(handle.Equals((object)new FindFileHandle(42)));
            Assert.False(handle.Equals(FindFileHandle.Null));
            // The hash must match that of the raw nint, so equal handles land in the same hash
            // bucket.
            Assert.Equal(((nint)42).GetHashCode(), handle.GetHashCode());
        }
    }
}

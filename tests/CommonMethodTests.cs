/*
 * Exercises CommonMethod's local checks on one instance built for user 101. The checks cover
 * message length and angle brackets, address lists split on commas and semicolons, and
 * RemoveDuplicate. RemoveDuplicate's totalSharedContacts counter grows across calls on the same
 * instance. xUnit builds a fresh test class for each test, so the counter starts anew in every
 * test method.
 */
using SELVARIA.AS.Desktop.Common;
using Xunit;

namespace SELVARIA.WZ.Recorder.Tests
{
    /// <summary>
    /// CommonMethod's rules that need no service.
    /// </summary>
    public class CommonMethodTests
    {
        private readonly CommonMethod common = new CommonMethod(101);

        [Fact]
        public void MessageLengthAndAngleBracketsAreChecked()
        {
            // 500 characters is the longest text accepted and 501 fails. Any text holding < or >
            // also fails, while empty text passes.
            Assert.True(common.checkMessageLength(new string('a', 500)));
            Assert.False(common.checkMessageLength(new string('a', 501)));
            Assert.False(common.checkMessageLength("see <this>"));
            Assert.False(common.checkMessageLength("a > b"));
            Assert.True(common.checkMessageLength(string.Empty));
        }

        [Fact]
        public void EveryEntryOfAnAddressListMustBeAnAddress()
        {
            // Entries may be split by semicolons or commas, with spaces and a trailing separator.
            // A single entry that is not an address fails the whole list.
            Assert.True(common.checkEmailValidation("ann@example.org; bo.k@mail.example.net,"));
            Assert.False(common.checkEmailValidation("ann@example.org,benk"));
            // Surrounding spaces are ignored, but a domain without a dot or a doubled @ is
            // refused.
            Assert.True(common.isValidEmail("  first-last@sub.example.co  "));
            Assert.False(common.isValidEmail("ann@example"));
            Assert.False(common.isValidEmail("ann@@example.org"));
        }

        [Fact]
        public void RemoveDuplicateJoinsDistinctEntriesAndKeepsARunningCount()
        {
            // Trace: the non-blank pieces, once trimmed, hold three distinct entries, joined by
            // commas in first-seen order, so the count goes from 0 to 3. Each later call adds its
            // own distinct count, and an all-blank list adds nothing.
            Assert.Equal("a@x.org,b@x.org,c@x.org", common.RemoveDuplicate(" a@x.org;b@x.org,,a@x.org;c@x.org; "));
            Assert.Equal(3, common.totalSharedContacts);
            Assert.Equal("d@x.org", common.RemoveDuplicate("d@x.org,d@x.org,"));
            Assert.Equal(4, common.totalSharedContacts);
            Assert.Equal("e@x.org", common.RemoveDuplicate("e@x.org, e@x.org"));
            Assert.Equal(5, common.totalSharedContacts);
            Assert.Equal(string.Empty, common.RemoveDuplicate("   "));
            Assert.Equal(5, common.totalSharedContacts);
        }
    }
}

/*
 * These tests read every public static string field of Strings through reflection before and after
 * a LoadStrings call and compare the two sets index by index. A known LCID must change each one of
 * the 18 strings, and an unknown one must change none.
 */
using System.Linq;
using System.Reflection;
using Xunit;

namespace LorviTro.Tests
{
    public class StringsTests
    {
        private static string[] All()
        {
            return typeof(Strings).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null)).ToArray();
        }

        [Fact]
        public void A_known_LCID_replaces_every_string()
        {
            var before = All();

            Strings.LoadStrings(0x412);

            var after = All();
            // The count pins the number of public static fields, so adding a string to Strings
            // means updating it here.
            Assert.Equal(18, after.Length);
            Assert.All(Enumerable.Range(0, after.Length), i => Assert.NotEqual(before[i], after[i]));
        }

        [Fact]
        public void An_unknown_LCID_leaves_every_string_as_it_was()
        {
            var before = All();

            // 0xC04 is expected to have no table in LoadStrings, so the strings keep whatever
            // language they last held.
            Strings.LoadStrings(0xC04);

            Assert.Equal(before, All());
        }
    }
}

/*
 * Turns off parallel test runs for the whole assembly, so the window, file and other test classes
 * run one after another. The class below checks Ext's list, dictionary and sequence helpers. It
 * covers adding and search results, null and out-of-range fallbacks, and the shaping of sequences.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MivaDor.Extensions.Tests {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;

    /// <summary>
    /// Tests of the list, dictionary and sequence calls of <see cref="Ext"/>.
    /// </summary>
    public class ListTests {
        [Fact]
        public void MembershipAndSearch() {
            var list = new List<String> { "a", "B" };
            // True means the item was added. The duplicate "a" gives false and leaves the list
            // unchanged.
            Assert.True(list.AddIfDistinct("c"));
            Assert.False(list.AddIfDistinct("a"));
            Assert.Equal(new[] { "a", "B", "c" }, list);

            var dic = new Dictionary<String, int> { ["x"] = 1 };
            // The result is true when the key already existed and was overwritten, and false when
            // it was newly added.
            Assert.True(dic.SetOrAdd("x", 2));
            Assert.False(dic.SetOrAdd("y", 3));
            Assert.Equal(2, dic["x"]);
            Assert.Equal(3, dic["y"]);

            // " b " matches "B", so the match ignores case and surrounding spaces. A null list
            // gives false instead of throwing.
            Assert.True(list.ContainsInvariant(" b "));
            Assert.False(list.ContainsInvariant("d"));
            Assert.False(((String[]) null).ContainsInvariant("a"));

            IList<int> numbers = new[] { 1, 2, 3, 2 };
            Assert.True(numbers.AnySafe());
            Assert.True(numbers.AnySafe(n => n > 2));
            Assert.False(numbers.AnySafe(n => n > 3));
            Assert.False(new int[0].AnySafe());
            Assert.False(((int[]) null).AnySafe());
            Assert.False(((int[]) null).AnySafe(n => true));
            // The duplicate 2 shows the difference: the first match is at index 1 and the last at
            // index 3.
            Assert.Equal(1, numbers.FindIndex(n => n == 2));
            Assert.Equal(3, numbers.FindLastIndex(n => n == 2));
            Assert.Equal(-1, numbers.FindIndex(n => n == 5));
            Assert.Equal(-1, numbers.FindLastIndex(n => n == 5));
            // The result is Count - 1, so an empty list gives -1.
            Assert.Equal(3, numbers.LastIndex());
            Assert.Equal(-1, new List<int>().LastIndex());
            Assert.Equal(2, new[] { 'a', 'b', 'c' }.LastIndex());
        }

        [Fact]
        public void SafeAccessAndShaping() {
            var dic = new Dictionary<String, int> { ["x"] = 1 };
            Assert.Equal(1, dic.GetValueOrDefault("x", 9));
            Assert.Equal(9, dic.GetValueOrDefault("y", 9));
            // A null dictionary gives the default instead of throwing.
            Assert.Equal(9, ((Dictionary<String, int>) null).GetValueOrDefault("x", 9));

            var list = new List<int> { 1, 2, 3, 4, 5 };
            Assert.Equal(2, list.GetValueOrDefault(1));
            // Index 5 is one past the end, so the default 7 comes back. The next calls fall back
            // to the last element instead.
            Assert.Equal(7, list.GetValueOrDefault(5, 7));
            Assert.Equal(3, list.GetValueOrLast(2));
            Assert.Equal(5, list.GetValueOrLast(9));
            Assert.Equal(new[] { 1, 2, 3 }, list.SkipLast(2));
            // Skipping more items than the list holds gives an empty result, not an error.
            Assert.Empty(list.SkipLast(9));
            Assert.Equal("1, 2, 3, 4, 5", list.JoinToString());
            Assert.Equal("1-2-3-4-5", list.JoinToString("-"));
            // A set has no defined order, so it is sorted before being compared.
            Assert.Equal(new[] { 1, 2 }, Ext.ToHashSet(new[] { 1, 2, 1 }).OrderBy(n => n));

            list.Fill(0);
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, list);

            // The pairs overlap, so three items give two pairs and a single item gives none.
            var pairs = new[] { "a", "b", "c" }.GetPairs().Select(p => p.First + p.Second);
            Assert.Equal(new[] { "ab", "bc" }, pairs);
            Assert.Empty(new[] { "a" }.GetPairs());
        }
    } // END class
} // END namespace

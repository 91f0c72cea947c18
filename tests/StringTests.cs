/*
 * Checks Ext's character, string and URI helpers against fixed inputs and outputs. The cases
 * stress the edges: a missing separator, an empty needle, overlapping matches, case-insensitive
 * matching and non-ASCII text. Two calls that could loop run inside Task.Run with a five-second
 * Wait, so a hang shows up as a failed assertion.
 */
namespace MivaDor.Extensions.Tests {
    using System;
    using System.Text;
    using System.Threading.Tasks;
    using Xunit;

    /// <summary>
    /// Tests of the character, string and URI calls of <see cref="Ext"/>.
    /// </summary>
    public class StringTests {
        [Fact]
        public void Characters() {
            Assert.Equal('A', 'a'.ToUpper());
            Assert.Equal('b', 'B'.ToLower());
            Assert.Equal('I', 'i'.ToUpperInvariant());
            Assert.Equal('q', 'Q'.ToLowerInvariant());
            // The result holds the characters found in only one of the two strings: a appears only
            // in the first, d only in the second. The doubled d comes back once, so duplicates
            // collapse.
            Assert.Equal(new[] { 'a', 'd' }, "abc".StringDifference("bcdd"));
            Assert.Equal("x", 'x'.AsString());
            Assert.True('e'.IsVowel());
            // Upper-case Y counts as a vowel too.
            Assert.True('Y'.IsVowel());
            Assert.False('b'.IsVowel());
            Assert.True('#'.IsSpecialChar());
            Assert.False('a'.IsSpecialChar());
        }

        [Fact]
        public void EditsStrings() {
            Assert.Equal("1-a", "{0}-{1}".Format(1, "a"));
            // An argument of 2 leaves three characters, while Skip with 2 removes two.
            Assert.Equal("hel", "hello".Truncate(2));
            Assert.Equal("llo", "hello".Skip(2));
            // Every occurrence of each given string is removed.
            Assert.Equal("abc", "a-b_c-".Without("-", "_"));
            // EndWith and StartWith add the text only when it is missing, so a string that already
            // has it comes back unchanged.
            Assert.Equal("file.txt", "file".EndWith(".txt"));
            Assert.Equal("a.txt", "a.txt".EndWith(".txt"));
            Assert.Equal("/path", "path".StartWith("/"));
            Assert.Equal("/p", "/p".StartWith("/"));
            // The expected output maps the umlauts to their base letters and ß to b.
            Assert.Equal("Apfel uber Strabe", "Äpfel über Straße".ReplaceUnicodeCharacters());
            Assert.Equal("File Name", "FileName".TitleCaseToSpaced());
            // A run of capitals is left alone, so only a lower-case to upper-case step gets a
            // space.
            Assert.Equal("XMLFile", "XMLFile".TitleCaseToSpaced());
            Assert.Equal("key", "key=value".SubstringUntil("="));
            Assert.Equal("value", "key=value".SubstringAfter("="));
            // Without the separator, both calls return the whole string.
            Assert.Equal("key", "key".SubstringUntil("="));
            Assert.Equal("key", "key".SubstringAfter("="));
            Assert.Equal("b", "aXb".SubstringAfter("x", StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void Base64AndSha1() {
            // The default encoding and Encoding.Unicode give different Base64 for the same text,
            // so the text only comes back intact when both directions use the same encoding.
            Assert.Equal("Z3LDvMOfZQ==", "grüße".ToBase64());
            Assert.Equal("grüße", "Z3LDvMOfZQ==".FromBase64());
            Assert.Equal("grüße", "grüße".ToBase64(Encoding.Unicode).FromBase64(Encoding.Unicode));
            Assert.Equal("ZwByAPwA3wBlAA==", "grüße".ToBase64(Encoding.Unicode));
            Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", "abc".ToSHA1Hash());
            // Non-ASCII text hashes through an encoding to the same 40-digit upper-case hex form.
            Assert.Equal("CD56CB0AC45690731AFED77FF66655DFDF8576DA", "grüße".ToSHA1Hash());
        }

        [Fact]
        public void SplitsTrimsAndStrips() {
            // The separators stay in the result as their own elements, in order. A leading
            // separator gives no empty element, and "++" gives two. Case-insensitive matching
            // keeps each separator as it is written in the source.
            Assert.Equal(new[] { "a", "+", "b", "-", "c" }, "a+b-c".SplitInclusive(StringComparison.Ordinal, "+", "-"));
            Assert.Equal(new[] { "+", "a", "+", "+", "b" }, "+a++b".SplitInclusive(StringComparison.Ordinal, "+"));
            Assert.Equal(new[] { "one", "AND", "two", "and", "three" }, "oneANDtwoandthree".SplitInclusive(StringComparison.OrdinalIgnoreCase, "and"));
            Assert.Equal(new[] { "abc" }, "abc".SplitInclusive(StringComparison.Ordinal, "+"));
            // Each piece is trimmed and empty pieces are dropped, so ",," adds nothing. Extra
            // characters passed in are trimmed as well.
            Assert.Equal(new[] { "a", "b", "c" }, "a, b ,,c".SplitTrim(","));
            Assert.Equal(new[] { "a", "b" }, "[a];[b]".SplitTrim(";", '[', ']'));

            // The shared prefix ab is removed. Strings with no shared prefix come back unchanged.
            Assert.Equal(new[] { "c1", "d2" }, new[] { "abc1", "abd2" }.StripCommonStart());
            Assert.Equal(new[] { "x", "y" }, new[] { "x", "y" }.StripCommonStart());
            Assert.Equal(new[] { "x", "yy" }, new[] { "x.txt", "yy.txt" }.StripCommonEnd());
            Assert.Equal(new[] { "x", "y" }, new[] { "x", "y" }.StripCommonEnd());
            // Removes both the shared start pre_ and the shared end .txt.
            Assert.Equal(new[] { "a", "bb" }, new[] { "pre_a.txt", "pre_bb.txt" }.StripCommon());
            Assert.Equal(new[] { "a1", "b2" }, new[] { "a1", "b2" }.StripCommon());
            Assert.Equal(new[] { "a", "b" }, new[] { " a ", "b " }.TrimElements());
        }

        [Fact]
        public void BlankAndLooseComparison() {
            Assert.True(((String) null).IsBlank());
            Assert.True(" \t".IsBlank());
            Assert.False("a".IsBlank());
            Assert.True("a".IsNotBlank());
            Assert.False("".IsNotBlank());

            // Two nulls count as equal and one null does not. Otherwise the comparison trims and
            // ignores case, so an empty string equals one that holds only spaces.
            Assert.True(((String) null).EqualsInvariant(null));
            Assert.False(((String) null).EqualsInvariant("a"));
            Assert.False("a".EqualsInvariant(null));
            Assert.True(" ABC ".EqualsInvariant("abc"));
            Assert.True("".EqualsInvariant("  "));
            Assert.False("abc".EqualsInvariant("abd"));

            Assert.True("Hello World".ContainsInvariant(" WORLD "));
            Assert.False("Hello World".ContainsInvariant("Worlds"));
            // An empty needle gives false, unlike String.Contains, which is true for an empty
            // string.
            Assert.False("Hello".ContainsInvariant(""));
            Assert.False(((String) null).ContainsInvariant("a"));

            // A word must touch the start, the end or a space on both sides. In "worldly world"
            // the first hit is rejected and the second found. A comma after the word does not
            // count as a boundary. The needle is trimmed, and matching is case-sensitive unless a
            // comparison is given.
            Assert.True("hello world".ContainsWord("hello"));
            Assert.True("hello world".ContainsWord("world"));
            Assert.True("say hi there".ContainsWord("hi"));
            Assert.True("worldly world".ContainsWord("world"));
            Assert.True("  world  ".ContainsWord(" world"));
            Assert.False("helloworld".ContainsWord("world"));
            Assert.False("a word, b".ContainsWord("word"));
            Assert.False("hello World".ContainsWord("world"));
            Assert.True("hello World".ContainsWord("world", StringComparison.OrdinalIgnoreCase));
            // A word that trims to empty used to loop forever; the wait turns that into a failure.
            var blankWord = Task.Run(() => "a b".ContainsWord(" "));
            Assert.True(blankWord.Wait(5000));
            // Wait gives true only if the call finished. A word that trims to empty is then
            // reported as not found.
            Assert.False(blankWord.Result);
        }

        [Fact]
        public void LevenshteinDistance() {
            Assert.Equal(0, "same".LevenshteinDistance("same"));
            Assert.Equal(1, "ab".LevenshteinDistance("ac"));
            // flaw becomes lawn by deleting f and adding n, so the distance is 2. Against an empty
            // string, the distance is the other string's length.
            Assert.Equal(2, "flaw".LevenshteinDistance("lawn"));
            Assert.Equal(3, "abc".LevenshteinDistance(""));
            Assert.Equal(2, "".LevenshteinDistance("ab"));
        }

        [Fact]
        public void FindsSubstrings() {
            // Matches do not overlap: "aa" is found at 0 and 2 in "aaaa", which makes 2, not 3.
            Assert.Equal(2, "aaaa".GetNumberOfOccurences("aa"));
            Assert.Equal(1, "abcabc".GetNumberOfOccurences("b", 2));
            Assert.Equal(2, "ABab".GetNumberOfOccurences("ab", 0, StringComparison.OrdinalIgnoreCase));
            Assert.Equal(0, "abc".GetNumberOfOccurences("x"));
            // An empty needle has to give 0 and return in time.
            var emptyCount = Task.Run(() => "abc".GetNumberOfOccurences(""));
            Assert.True(emptyCount.Wait(5000));
            Assert.Equal(0, emptyCount.Result);

            // The earliest position wins: "=" at index 1 comes before ";" at index 3.
            Assert.Equal(1, "x=1;y=2".IndexOfAny(new[] { ";", "=" }));
            Assert.Equal(2, "abab".IndexOfAny(new[] { "a" }, 1));
            // "lo" at index 3 comes before "WORLD" at index 6. The out value is the matched text
            // as it stands in the source: "ab" for "AB", "WORLD" for "world", and an empty string
            // when nothing matches.
            Assert.Equal(3, "hello world".IndexOfAny(new[] { "WORLD", "lo" }, 0, StringComparison.OrdinalIgnoreCase, out var match));
            Assert.Equal("lo", match);
            Assert.Equal(0, "abc".IndexOfAny(new[] { "c", "AB" }, 0, StringComparison.OrdinalIgnoreCase, out match));
            Assert.Equal("ab", match);
            Assert.Equal(6, "Hello WORLD".IndexOfAny(new[] { "world" }, 0, StringComparison.OrdinalIgnoreCase, out match));
            Assert.Equal("WORLD", match);
            Assert.Equal(-1, "abc".IndexOfAny(new[] { "x", "y" }, 0, StringComparison.Ordinal, out match));
            Assert.Equal("", match);

            // IndicesOf also skips overlaps, and the start index limits the search to the part
            // after it.
            Assert.Equal(new[] { 0, 2 }, "aaaa".IndicesOf("aa"));
            Assert.Equal(new[] { 5 }, "abcabc".IndicesOf("c", 3));
            Assert.Empty("abc".IndicesOf("x"));
        }

        [Fact]
        public void BuildsUris() {
            Assert.Equal("http://example.com/a", "example.com/a".ToUri().ToString());
            Assert.Equal("http://example.com/a/b/c", "b/c".ToUri("http://example.com/a/").ToString());
            // A base without a trailing slash loses its last segment: a/x with b gives a/b, by
            // normal relative URI resolution.
            Assert.Equal("http://example.com/a/b", "b".ToUri(new Uri("http://example.com/a/x")).ToString());
            // An absolute URI for a different host is expected to throw rather than be resolved.
            Assert.Throws<UriFormatException>(() => "http://other.com/".ToUri("http://example.com/"));
        }
    } // END class
} // END namespace

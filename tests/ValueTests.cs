/*
 * Checks Ext's delegate helpers (retries, fallbacks, chaining), enum parsing and naming,
 * conversions, range checks and clamps, parsing with defaults, Min and Max, and ThrowIf. The retry
 * tests count calls in a captured variable and reset it between cases, so every count shows
 * exactly how many attempts ran. A zero delay keeps the retries from sleeping.
 */
namespace MivaDor.Extensions.Tests {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Tests of delegates, enums, values, parsing and assertions in <see cref="Ext"/>.
    /// </summary>
    public class ValueTests {
        [Fact]
        public void InvokesDelegatesWithRetriesAndDefaults() {
            var got = 0;
            Action<int> set = n => got = n;
#pragma warning disable 618
            set.InvokeSafe(4);
            ((Delegate) null).InvokeSafe();
#pragma warning restore 618
            Assert.Equal(4, got);

            var calls = 0;
            Action failsTwice = () => {
                if(++calls < 3) {
                    throw new InvalidOperationException();
                }
            };
            // The first two calls throw and the third succeeds, so the result is true after three
            // calls.
            Assert.True(failsTwice.Try(5, TimeSpan.Zero));
            Assert.Equal(3, calls);
            // The counter already stands at 3, so the next call succeeds at once.
            Assert.True(failsTwice.Try());

            // No limit: tries until the call succeeds.
            calls = 0;
            Assert.True(failsTwice.Try(0, TimeSpan.Zero));
            Assert.Equal(3, calls);

            Func<int, int> square = n => n * n;
            // The array form passes its arguments through; the other overload takes the default
            // first and then the arguments.
            Assert.Equal(9, square.InvokeOrDefault<int>(new object[] { 3 }));
            Assert.Equal(16, square.InvokeOrDefault(-1, 4));

            // The actions run in order on the list, and Chain returns that same list.
            var list = new List<int>().Chain(l => l.Add(1), l => l.Add(2));
            Assert.Equal(new[] { 1, 2 }, list);
        }

        [Fact]
        public void TryCountsItsCallsAndGivesUp() {
            var calls = 0;
            Action fails = () => {
                calls++;
                throw new InvalidOperationException();
            };
            // The limit of 3 means three attempts and then false. Try with no arguments makes a
            // single attempt, since the count only rises from 3 to 4.
            Assert.False(fails.Try(3, TimeSpan.Zero));
            Assert.Equal(3, calls);
            Assert.False(fails.Try());
            Assert.Equal(4, calls);
        }

        [Fact]
        public void InvokeOrDefaultFallsBack() {
            var calls = 0;
            Func<int> fails = () => {
                calls++;
                throw new InvalidOperationException();
            };
            // Three attempts all throw, so the given default -1 comes back. With no default given,
            // default(int), 0, comes back.
            Assert.Equal(-1, fails.InvokeOrDefault(3, TimeSpan.Zero, -1));
            Assert.Equal(3, calls);
            Assert.Equal(-1, fails.InvokeOrDefault(-1));
            Assert.Equal(0, fails.InvokeOrDefault<int>());

            calls = 0;
            Func<int> failsOnce = () => ++calls < 2 ? throw new InvalidOperationException() : 5;
            // The second call returns 5, so the retries stop after two calls.
            Assert.Equal(5, failsOnce.InvokeOrDefault(3, TimeSpan.Zero, -1));
            Assert.Equal(2, calls);

            // A result of another type is no retry: the default comes back after one call.
            calls = 0;
            Func<String> text = () => (++calls).ToString();
            Assert.Equal(7, text.InvokeOrDefault(3, TimeSpan.Zero, 7));
            Assert.Equal(1, calls);
        }

        [Fact]
        public void EnumsAndSpecialFolders() {
            // Matching of names ignores case. An unknown name throws ArgumentException, while the
            // OrDefault form returns the given default.
            Assert.Equal(DayOfWeek.Friday, "friday".ParseEnum<DayOfWeek>());
            Assert.Equal(DayOfWeek.Friday, "Friday".ParseEnumOrDefault(DayOfWeek.Monday));
            Assert.Equal(DayOfWeek.Monday, "Noday".ParseEnumOrDefault(DayOfWeek.Monday));
            Assert.Throws<ArgumentException>(() => "Noday".ParseEnum<DayOfWeek>());
            // The name is split before each capital letter.
            Assert.Equal("Open Or Create", FileMode.OpenOrCreate.Prettify());
            Assert.True(Directory.Exists(Environment.SpecialFolder.UserProfile.GetPath()));
        }

        [Fact]
        public void ConvertsComparesAndClamps() {
            Assert.Equal(42, "42".ConvertTo<int>());
            Assert.Equal(2.5, "2.5".ConvertTo(typeof(double)));
            Assert.Equal(12, "12".ToInt());
            Assert.True(3.IsEither(1, 2, 3));
            Assert.False(4.IsEither(1, 2, 3));
            // Both bounds are inclusive: 5 lies in 1 to 5, and 0.0 in 0.0 to 1.0.
            Assert.True(5.IsInRange(1, 5));
            Assert.False(6.IsInRange(1, 5));
            Assert.True(0.0.IsInRange(0.0, 1.0));
            Assert.False(1.5.IsInRange(0.0, 1.0));

            // A value above the range gives the upper bound, one below gives the lower bound, and
            // one inside is returned as it is.
            Assert.Equal(5, 7.Clamp(1, 5));
            Assert.Equal(1, (-1).Clamp(1, 5));
            Assert.Equal(3, 3.Clamp(1, 5));
            Assert.Equal(1.0, 1.5.Clamp(0.0, 1.0));
            Assert.Equal(0.0, (-0.5).Clamp(0.0, 1.0));
            Assert.Equal(0.5, 0.5.Clamp(0.0, 1.0));
            Assert.Equal(2, 1.ClampMin(2));
            Assert.Equal(3, 3.ClampMin(2));
            Assert.Equal(2, 3.ClampMax(2));
            Assert.Equal(1, 1.ClampMax(2));
            Assert.Equal(2.0, 1.0.ClampMin(2.0));
            Assert.Equal(3.0, 3.0.ClampMin(2.0));
            Assert.Equal(2.0, 3.0.ClampMax(2.0));
            Assert.Equal(1.0, 1.0.ClampMax(2.0));
        }

        [Fact]
        public void ParsesNumbersOrDefault() {
            Assert.Equal(12, "12".ParseIntOrDefault());
            // Text that is not a whole number, or a negative number for uint, gives the default.
            Assert.Equal(-1, "1.5".ParseIntOrDefault(-1));
            Assert.Equal(12u, "12".ParseUintOrDefault());
            Assert.Equal(7u, "-1".ParseUintOrDefault(7));
            // The value is above int's range, so only the long parse holds it. Exponent notation
            // is refused there.
            Assert.Equal(9000000000L, "9000000000".ParseLongOrDefault());
            Assert.Equal(7L, "9e3".ParseLongOrDefault(7));
            Assert.Equal(2.5f, "2.5".ParseFloatOrDefault());
            Assert.Equal(1f, "abc".ParseFloatOrDefault(1f));
            // The double parse accepts a thousands separator and exponent notation. Empty text
            // falls back to the default.
            Assert.Equal(1234.5, "1,234.5".ParseDoubleOrDefault());
            Assert.Equal(1000.0, "1e3".ParseDoubleOrDefault());
            Assert.Equal(-2.0, "two".ParseDoubleOrDefault(-2.0));
            Assert.Equal(0.1m, "0.1".ParseDecimalOrDefault());
            Assert.Equal(3m, "".ParseDecimalOrDefault(3m));
        }

        [Fact]
        public void MinAndMax() {
            Assert.Equal(1, Ext.Min(3, 1, 2));
            Assert.Equal(3, Ext.Max(3, 1, 2));
            // A single argument is returned as it is.
            Assert.Equal(4, Ext.Min(4));
            Assert.Equal(-0.5, Ext.Min(2.0, -0.5, 1.0));
            Assert.Equal(2.0, Ext.Max(2.0, -0.5, 1.0));
            Assert.Equal(4.0, Ext.Max(4.0));
        }

        [Fact]
        public void ThrowIfThrowsOnlyOnTrue() {
            // False returns without throwing.
            Ext.ThrowIf<InvalidOperationException>(false);
            Assert.Throws<InvalidOperationException>(() => Ext.ThrowIf<InvalidOperationException>(true));
        }
    } // END class
} // END namespace

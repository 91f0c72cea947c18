[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MivaDor.Extensions.Tests {
    using System.Linq;
    using Xunit;

    /// <summary>
    /// Tests of the list and sequence calls of <see cref="Ext"/>.
    /// </summary>
    public class ListTests {
        [Fact]
        public void GetPairsYieldsNeighboursInOrder() {
            var pairs = new[] { 1, 2, 3 }.GetPairs().Select(p => p.First + ":" + p.Second);

            Assert.Equal(new[] { "1:2", "2:3" }, pairs);
        }
    } // END class
} // END namespace

/*
 * Checks a TrieInst. Before init, text passes through unchanged. After init, listed words are
 * masked whatever their case, and spaces and symbols inside a match are kept. Null gives an empty
 * string.
 */
using System.Diagnostics;
using MonoScript.selneRo.Trie;
using Xunit;

namespace Tests
{
    public class WordFilterTests
    {
        [Fact]
        public void MasksListedWordsOnceBuilt()
        {
            var filter = new TrieInst();
            Assert.Equal("bad", filter.filterWords("bad"));
            filter.init("bad;Word;or");
            var clock = Stopwatch.StartNew();
            // Polls for up to five seconds until "bad" is masked, so the asserts below run only
            // once the word list has taken effect.
            while (filter.filterWords("bad") == "bad" && clock.ElapsedMilliseconds < 5000)
            {
            }
            Assert.Equal("a *** ****", filter.filterWords("a BAD word"));
            Assert.Equal("* *&* ok", filter.filterWords("b a&d ok"));
            Assert.Equal("baxd wo", filter.filterWords("baxd wo"));
            // A prefix that runs to the end of the text still lets the later starts be tried.
            Assert.Equal("baxd w**", filter.filterWords("baxd wor"));
            Assert.Equal(string.Empty, filter.filterWords(null));
        }
    }
}

/*
 * Stores lowercased words in a trie under a sentinel root and masks them in text. getFrequency
 * walks a string down the trie and returns -1 when the path leaves the trie, 0 when it ends on a
 * prefix that is not a word, and the end node's count otherwise. filterTightenWords uses those
 * three outcomes to commit, grow or shift a window over the text. filterWords first removes spaces
 * and '&' and lowercases the text, then runs that scan, maps each matched position back to the
 * original string and writes '*' there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MonoScript.selneRo.Trie
{
    /// <summary>
    /// search tree for shit words
    /// </summary>
    public class TrieTree
    {
        private TrieNode _root;
        /// <summary>
        /// Running sum of the lengths of added words.
        /// </summary>
        private int charCount;

        public TrieTree()
        {
            // The root holds char.MaxValue at depth 0. getWord stops at it, so that character
            // never appears in a word.
            _root = new TrieNode(char.MaxValue, 0);
            charCount = 0;
        }
        
        public TrieNode Root
        {
            get { return _root; }
        }

        /// <summary>
        /// A one-character word becomes a direct child of the root, marked as a word end.
        /// </summary>
        public void addWord(char ch)
        {
            var node = _root.addChild(ch);
            node.increaseFrequency();
            node.WordEnded = true;
        }

        public void addWord(string word)
        {
            // Words are stored lowercased. getFrequency does not lowercase its input, so callers
            // must (filterWords does).
            word = word.ToLower();
            if (word.Length == 1)
            {
                addWord(word[0]);
                charCount++;
                return;
            }
            var chars = word.ToCharArray();
            var tmpRoot = _root;
            // Every node on the path is counted, so adding "ab" and "abc" gives 'a' 2, 'b' 2 and
            // 'c' 1, and looking up "ab" returns 2.
            charCount += chars.Length;
            for (int i = 0; i < chars.Length; i++)
            {
                var node = tmpRoot.addChild(chars[i]);
                node.increaseFrequency();
                tmpRoot = node;
            }
            // Only the last node is marked, so earlier nodes on the path remain prefixes unless
            // another word ends there.
            tmpRoot.WordEnded = true;
        }

        /// <summary>
        /// Same three-way result as the string overload, for a single child of the root.
        /// </summary>
        public int getFrequency(char ch)
        {
            if (_root.Children == null)
            {
                return -1;
            }

            var node = _root.Children.FirstOrDefault(n => n.Character == ch);

            if (node == null)
            {
                return -1;
            }

            if (!node.WordEnded)
            {
                return 0;
            }

            return node.Frequency;
        }

        /// <summary>
        /// search word on trie tree
        /// </summary>
        /// <param name="word">the word used to search</param>
        /// <returns>-1:bad node, 0:good word, >0 forbidden list</returns>
        public int getFrequency(string word)
        {
            if (word.Length == 1)
            {
                return getFrequency(word[0]);
            }
            var chars = word.ToCharArray();
            TrieNode node = _root;
            for (int i = 0; i < chars.Length; i++)
            {
                if (node.Children == null)
                {
                    return -1;
                }

                // Each step is a linear scan of the children. A missing child means no stored word
                // continues this way.
                var n = node.Children.FirstOrDefault(m => m.Character == chars[i]);
                if (n == null)
                {
                    return -1;
                }

                node = n;
            }

            if (node.WordEnded == false)
            {
                return 0;
            }

            return node.Frequency;
        }

        private int matchWords(string words)
        {
            return getFrequency(words);
        }

        /// <summary>
        /// Returns indices into words that fall inside matched words. Example with "ab" stored and
        /// the text "xab": "x" gives -1 and left moves to 1; "a" gives 0 and right grows to 2; "ab"
        /// is positive, so 1 and 2 are added and left jumps to 3, which ends the loop.
        /// </summary>
        public List<int> filterTightenWords(string words)
        {
            List<int> tightenIndex = new List<int>();

            if (string.IsNullOrEmpty(words))
            {
                return tightenIndex;
            }

            var left = 0;
            var right = left;
            // Window scan: a full match masks left..right and restarts after it, a prefix grows
            // the window until the text ends, a miss shifts left by one.
            do
            {
                var subWord = words.Substring(left, right - left + 1);
                var result = matchWords(subWord);
                // A positive result is checked before the window grows, so the shortest stored
                // word wins. With both "a" and "ab" stored, "a" is masked first and "b" is then
                // scanned on its own.
                if (result > 0)
                {
                    // matched shit word
                    for (int i = left; i <= right; i++)
                    {
                        tightenIndex.Add(i);
                    }
                    left = right + 1;
                    right = left;
                    continue;
                }
                // A prefix grows the window only while text remains. A prefix at the very end
                // shifts left instead.
                if (result == 0 && right + 1 < words.Length)
                {
                    // found word node
                    right++;
                    continue;
                }
                // After a miss, the window restarts one character to the right, so matches that
                // overlap the failed candidate are still found.
                left++;
                right = left;
            }
            while (left < words.Length && right < words.Length);
            return tightenIndex;
        }

        public string filterWords(string words)
        {
            // flat characters
            var cc = words.ToCharArray();
            var chars = words.ToLower().ToCharArray();

            // filter list index for flat characters
            var indexList = new List<int>();
            var builder = new StringBuilder();

            //compose flat string
            var emptyCount = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                // The test reads the original text. Skipped characters keep their positions in cc
                // but are left out of the compacted string.
                if (words[i] == ' ' || words[i] == '&')
                {
                    emptyCount++;
                    continue;
                }
                builder.Append(chars[i]);
                // indexList maps each compacted index to its original index. For "a b" with "ab"
                // stored, the compacted text is "ab", indexList is [0,2], the matches are [0,1],
                // and the result is "* *".
                indexList.Add(i);
            }
            string flatWords = builder.ToString();

            var matchedIndex = filterTightenWords(flatWords);

            // replace index to real letters
            for (int i = 0; i < matchedIndex.Count; i++)
            {
                var curIndex = matchedIndex[i];
                var realLetter = indexList[curIndex];
                cc[realLetter] = '*';
            }

            return new String(cc);
        }
    }
}

/*
 * Trie node holding one character, its depth, a parent link, a child set, a word-end flag and a
 * count of the added words whose path runs through it. Children are created lazily. addChild
 * returns an existing child with the same character instead of adding a second one. getWord
 * rebuilds a node's text by walking parent links up to a node with no parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MonoScript.selneRo.Trie
{
    /// <summary>
    /// node on trie tree
    /// </summary>
    public class TrieNode
    {
        public char Character;
        private int _depth;
        private TrieNode _parent;
        public bool WordEnded;

        /// <summary>
        /// Stays null until the first addChild, so readers must check for null. Nodes use reference
        /// equality, so lookup by character is a linear FirstOrDefault scan.
        /// </summary>
        private HashSet<TrieNode> _children;

        private int _frequency;

        public TrieNode(char ch, int depth)
        {
            Character = ch;
            _depth = depth;
        }

        public int Depth
        {
            get { return _depth; }
        }

        public TrieNode Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public HashSet<TrieNode> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Finds a child node.
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public TrieNode findChildNode(char ch)
        {
            if (_children != null)
            {
                return _children.FirstOrDefault(n => n.Character == ch);
            }
            return null;
        }

        public TrieNode addChild(char ch)
        {
            TrieNode node = null;

            if (_children != null)
            {
                node = _children.FirstOrDefault(n => n.Character == ch);
            }

            if (node != null)
            {
                return node;
            }
            // The child's depth is one more than this node's, and its Parent link is set so
            // getWord can walk back up.
            node = new TrieNode(ch, Depth + 1);
            node.Parent = this;
            if (_children == null)
            {
                _children = new HashSet<TrieNode>();
            }
            _children.Add(node);

            return node;
        }

        public int Frequency
        {
            get { return _frequency; }
        }

        /// <summary>
        /// Called once for each added word whose path passes through this node.
        /// </summary>
        public void increaseFrequency()
        {
            _frequency++;
        }

        /// <summary>
        /// Gets the current word represented by the current node.
        /// </summary>
        /// <returns></returns>
        public string getWord()
        {
            var tmp = this;

            string word = string.Empty;
            // Stops at the parentless root, so the root's character is left out. For root→'a'→'b',
            // prepending gives "b" and then "ab".
            while (tmp.Parent != null)
            {
                word = tmp.Character + word;
                tmp = tmp.Parent;
            }
            return word;
        }

        public override string ToString()
        {
            return Convert.ToString(Character);
        }
    }
}

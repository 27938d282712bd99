/*
 * Filters words through one shared instance. init splits a semicolon-separated word list and
 * builds the trie on a background thread. filterWords masks matches only after that build has set
 * _created, and returns its input unchanged until then.
 */
namespace MonoScript.selneRo.Trie
{
    using System;
    using System.Threading;
    using UnityEngine;

    /// <summary>
    /// Shit words filter
    /// </summary>
    public class TrieInst
    {
        private static TrieInst _inst;

        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        public static TrieInst inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new TrieInst();
                }
                return _inst;
            }
        }

        protected string _content;
        protected TrieTree _tree;
        /// <summary>
        /// Set by the build thread as its last step, and read by filterWords before it touches
        /// _tree.
        /// </summary>
        protected volatile bool _created;
        protected Thread _initThread;

        /// <summary>
        /// trie check isolation words
        /// </summary>
        /// <param name="inputWords">drity words</param>
        /// <returns>cleaned words</returns>
        public string filterWords(string inputWords)
        {
            if (string.IsNullOrEmpty(inputWords))
            {
                return string.Empty;
            }
            // Text filtered before the build finishes is returned unmasked.
            if (!_created)
            {
                return inputWords;
            }
            return _tree.filterWords(inputWords);
        }
        
        /// <summary>
        /// _tree is assigned before the thread starts, so createTrieTree can lock it. The method
        /// returns true at once, without waiting for the build.
        /// </summary>
        public bool init(string content)
        {
            _content = content;
            _tree = new TrieTree();
            _initThread = new Thread(createTrieTree);
            _initThread.Start();
            return true;
        }


        public void unInit()
        {
        }

        protected void createTrieTree()
        {
            lock (_tree)
            {
                var total = 0;
                // Empty entries are also added and counted, so "a;b;" gives a total of 3.
                var words = _content.Split(';');

                foreach (var word in words)
                {
                    total++;
                    _tree.addWord(word);
                }
                Debug.LogFormat("shitlist total {0} ", total);
                // The flag is set inside the lock only after every word has been added.
                _created = true;
            }
        }
    }
}

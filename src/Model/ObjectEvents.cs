/*
 * Keeps one process-wide registry of assemblies by name, alongside a separately held hotfix
 * assembly. The instance is created on the first Instance access, and Close drops it, so the next
 * access starts with no assemblies and no hotfix.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Model
{
    /// <summary>
    /// The assemblies of the program by name, and the hotfix assembly beside them.
    /// </summary>
    public sealed class ObjectEvents
    {
        private static ObjectEvents _instance;

        private readonly Dictionary<string, Assembly> _assemblies = new Dictionary<string, Assembly>();

        public static ObjectEvents Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ObjectEvents();
                }
                return _instance;
            }
        }

        public Assembly HotfixAssembly { get; set; }

        public void Add(string name, Assembly assembly)
        {
            // Adding an existing name replaces its assembly rather than throwing.
            _assemblies[name] = assembly;
        }

        public Assembly[] GetAll()
        {
            // Returns a new array, so later Add calls do not change what a caller already holds.
            return _assemblies.Values.ToArray();
        }

        public static void Close()
        {
            _instance = null;
        }
    }
}

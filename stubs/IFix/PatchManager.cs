// Stand-in for IFix's patch engine, which is not rebuilt: Load reads the patch it is given and
// keeps it.
using System.Collections.Generic;
using System.IO;

namespace IFix.Core
{
    public static class PatchManager
    {
        /// <summary>The patches loaded so far.</summary>
        public static readonly List<byte[]> patches = new List<byte[]>();

        public static void Load(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                patches.Add(ms.ToArray());
            }
        }
    }
}

// Stand-in for IFix's attributes: the patch engine itself is not rebuilt, the attributes only mark code.
using System;

namespace IFix
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class PatchAttribute : Attribute
    {
    }
}

namespace IFix.Core
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public class IDTagAttribute : Attribute
    {
        public int ID;

        public IDTagAttribute(int id)
        {
            ID = id;
        }
    }
}

// Stand-in for the dummy assembly that an IL2CPP metadata dump leaves on recovered skeletons: the
// attributes only record where a member was in the shipped binary and change nothing.
using System;

namespace Il2CppDummyDll
{
    [AttributeUsage(AttributeTargets.All)]
    public class TokenAttribute : Attribute
    {
        public string Token;
    }

    [AttributeUsage(AttributeTargets.All)]
    public class FieldOffsetAttribute : Attribute
    {
        public string Offset;
    }

    [AttributeUsage(AttributeTargets.All)]
    public class AddressAttribute : Attribute
    {
        public string RVA, Offset, VA, Slot;
    }
}

// Stand-in for UnitySerializer's (whydoidoit) DoNotSerialize attribute: marks members that are not saved.
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DoNotSerialize : Attribute
{
}

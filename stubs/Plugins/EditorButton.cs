// Stand-in for an editor add-on's [EditorButton] attribute, which puts a method on a button in the
// Unity inspector. No inspector runs here: the attribute marks the method and does nothing else.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class EditorButtonAttribute : Attribute { }

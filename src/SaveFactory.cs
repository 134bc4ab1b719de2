/*
 * Maps a save type to a path; the virtual base GetPath returns null for every type.
 */
using UnityEngine;

public class SaveFactory
{
    public virtual string GetPath<T>()
    {
        return null;
    }
}

/*
 * Holds a single Unity SystemLanguage value as a plain data model.
 */
using UnityEngine;

public class LanguageModel
{
    public SystemLanguage Language;
}

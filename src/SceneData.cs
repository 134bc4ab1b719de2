/*
 * Lists scene names together with the prefab, audio and UI names that a scene change requires.
 */
using System.Collections.Generic;

public class SceneData {
    public List<string> sceneNames;
    public List<string> requirePrefabs;
    public List<string> requireAudios;
    public List<string> requireUIs;
}

using UnityEngine;

/// <summary>
/// Helpers of the main game: numbers as text and art loaded from Resources by path.
/// </summary>
public static class Util {
    public static string NumToString(int num) {
        return num.ToString();
    }

    public static Sprite GetPrefabSprite(string name, string path) {
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    public static GameObject GetObjPrefabs(string name, string path) {
        return Resources.Load(path, typeof(GameObject)) as GameObject;
    }
}

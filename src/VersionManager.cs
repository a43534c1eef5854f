/*
 * Lazily created shared instance holding a version flag. The first read of Instance creates it.
 */
using UnityEngine;


public class VersionManager
{
    private static VersionManager _instance;
    public static VersionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VersionManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 是版本不同就为true，本地相同就为false
    /// </summary>
    public bool isVersion;

}

using System;
using System.IO;
using UnityEngine;

/// <summary>
/// A named, versioned config that loads from its cache file under persistentDataPath when present
/// and not expired, else from the copy baked into the resources, and takes newer bytes from the
/// server.
/// </summary>
public abstract class ConfigHandleBase {

    public event Action ConfigChanged;

    public abstract string Name { get; }

    public abstract string Version { get; }

    public virtual string PreferredVariant {
        get {
            return "default";
        }
    }

    public string GetCachePath() {
        return Path.Combine(Application.persistentDataPath, Name + ".bytes");
    }

    public void DeleteCached() {
        File.Delete(GetCachePath());
    }

    /// <summary>
    /// Loads the cache file, or the baked copy when there is none or it has expired.
    /// </summary>
    public abstract void Reload();

    public virtual string GetBakedResourcePath() {
        return Name;
    }

    protected virtual bool IsCacheExpired() {
        return false;
    }

    /// <summary>
    /// Stores the bytes as the cache file; they are used from the next Reload.
    /// </summary>
    public virtual void Save(byte[] bytes) {
        File.WriteAllBytes(GetCachePath(), bytes);
    }

    /// <summary>
    /// Uses the bytes as the config from now on.
    /// </summary>
    public abstract void Set(byte[] bytes);

    protected void OnConfigChanged() {
        if (ConfigChanged != null) {
            ConfigChanged();
        }
    }
}

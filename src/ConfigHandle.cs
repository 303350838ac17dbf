using System.IO;
using JsonFx.Json;
using UnityEngine;
using raksha;

/// <summary>
/// The loaded config of type T, registered in root (the baked copy also in bakedRoot). The cache
/// file holds raksha bytes; the baked copy is the readable JSON resource GetBakedResourcePath().
/// </summary>
public class ConfigHandle<T> : ConfigHandleBase where T : RakshaDatabase, new() {

    private readonly RakshaRoot _root;
    private readonly RakshaRoot _bakedRoot;
    private T _data;

    public ConfigHandle(RakshaRoot root, RakshaRoot bakedRoot) {
        _root = root;
        _bakedRoot = bakedRoot;
        Reload();
    }

    public T Data {
        get {
            return _data;
        }
    }

    public override string Name {
        get {
            return typeof(T).Name;
        }
    }

    public override string Version {
        get {
            return _data.GetVersion();
        }
    }

    public override void Reload() {
        string path = GetCachePath();
        if (File.Exists(path) && !IsCacheExpired()) {
            Use(ProtoItem.FromBytes<T>(File.ReadAllBytes(path), _root));
        } else {
            TextAsset baked = Resources.Load<TextAsset>(GetBakedResourcePath());
            T data = JsonReader.Deserialize<T>(baked.text);
            _bakedRoot.SetDb(data);
            Use(data);
        }
    }

    public override void Set(byte[] bytes) {
        Use(ProtoItem.FromBytes<T>(bytes, _root));
    }

    private void Use(T data) {
        _data = data;
        _root.SetDb(data);
        OnConfigChanged();
    }
}

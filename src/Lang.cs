using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.torvinex.sharedlang;

/// <summary>
/// Text lookups through the loaded language config. "[Name]" in a text is replaced by the value
/// given for Name; an unknown id gives the fallback, or the id itself when there is none.
/// </summary>
public static class Lang {

    public static string Tran(string id) {
        return Tran(id, (Dictionary<string, string>) null, null);
    }

    public static string Tran(string id, string fallback) {
        return Tran(id, (Dictionary<string, string>) null, fallback);
    }

    public static string Tran(string id, string key, string value) {
        return Tran(id, key, value, null);
    }

    public static string Tran(string id, string key, string value, string fallback) {
        return Tran(id, new Dictionary<string, string> { { key, value } }, fallback);
    }

    public static string Tran(string id, Dictionary<string, string> replacements, string fallback) {
        Translation translation = LangConfigHandler.Instance.Data.GetTranslationById(id);
        if (translation == null && id != null) {
            Debug.LogWarning("Missing translation " + id);
        }
        return Replace(translation, id, replacements, fallback);
    }

    /// <summary>
    /// As Tran, without the warning for a missing id.
    /// </summary>
    public static string TranWithoutDebug(string id, string fallback) {
        return Replace(LangConfigHandler.Instance.Data.GetTranslationById(id), id, null, fallback);
    }

    public static bool HasTran(string id) {
        return SALang.HasTran(id);
    }

    public static void SetTran(Text text, string id) {
        text.text = Tran(id);
    }

    public static void SetTran(Text text, string id, string key, string value) {
        text.text = Tran(id, key, value);
    }

    public static void SetTran(Text text, string id, string key, string value, string fallback) {
        text.text = Tran(id, key, value, fallback);
    }

    private static string Replace(Translation translation, string id, Dictionary<string, string> replacements, string fallback) {
        string result = translation != null ? translation.text : (fallback ?? id);
        if (result != null && replacements != null) {
            foreach (KeyValuePair<string, string> replacement in replacements) {
                result = result.Replace("[" + replacement.Key + "]", replacement.Value);
            }
        }
        return result;
    }
}

/*
 * Holds the language config and acts as the translator that SALang calls: each new instance
 * registers itself as SALang.Translator, and the Instance getter builds one lazily from the
 * default and baked roots. Save and Set first parse the bytes as a LangConfig and pass them to the
 * base handler only when AppConfig accepts that config for this app. A rejected Save logs both
 * versions; a rejected Set is dropped silently.
 */
using System.Collections.Generic;
using System.Linq;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.util;
using com.torvinex.sharedlang;
using UnityEngine;

public class LangConfigHandler : ConfigHandle<LangConfig>, ITranslator{
	private const string AppVersion = "1.35.1.5168";

	private static LangConfigHandler _instance;
	public LangConfigHandler(raksha.RakshaRoot root, raksha.RakshaRoot bakedRoot) : base(root, bakedRoot){
		SALang.Translator = this;
	}

	public static LangConfigHandler Instance{
		get{
			if (_instance == null){
				_instance = new LangConfigHandler(raksha.RakshaItem.DefaultRoot, FastlaneBakedConfigRoot.BakedRoot);
			}
			return _instance;
		}
		set{
			// Assigning a replacement does not change SALang.Translator, because only the
			// constructor sets it.
			_instance = value;
		}
	}

	#region translations
	public override string PreferredVariant{
		get { 
			return "all";
		}
	}
	public string Tran(string id, Dictionary<string, string> replacements, string fallback){
		return Lang.Tran(id, replacements, fallback);
	}

	public IEnumerable<string> GetKeys(){
		// Keys come straight from the loaded translations, so an id that appears twice is returned
		// twice.
		return Data.translations.Select(t => t.id);
	}

	public bool HasTran(string id){
		return SALang.HasTran(id);
	}
	#endregion

	public override string GetBakedResourcePath(){
		return "config/"+Name;
	}


	public override void Save(byte[] bytes) {
		var config = raksha.ProtoItem.FromBytes<LangConfig>(bytes, null);
		if(AppConfig.IsConfigCompatibleWithApp(config)) {
			base.Save(bytes);
		} else {
			Logger.WarnCh("config", "Not saving langconfig ", config.version, Pangolin.Utility.VersionCompare.ParseVersion(config.version), " as it's not compatible with ", AppVersion, Pangolin.Utility.VersionCompare.ParseVersion(AppVersion));
		}
	}

	/// <summary>
	/// An incompatible config is not put in use either, as GameConfigHandler.Set does.
	/// </summary>
	public override void Set(byte[] bytes) {
		if(AppConfig.IsConfigCompatibleWithApp(raksha.ProtoItem.FromBytes<LangConfig>(bytes, null))) {
			base.Set(bytes);
		}
	}
}

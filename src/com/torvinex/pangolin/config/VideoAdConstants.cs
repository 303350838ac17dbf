/*
 * Holds four MinMax cooldown ranges, a prompt cap and two zone name strings, read and written as
 * keyed fields 1 to 7. ReadKey fills one field per key and hands unknown keys to Skip. Write
 * leaves out any field that is null, zero or empty.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class VideoAdConstants : RakshaItem {
		[DefaultValue(null)]
		public MinMax AfterFirstRaceCooldown = null;
		[DefaultValue(null)]
		public MinMax OnMainMenuCooldown = null;
		[DefaultValue(null)]
		public MinMax OnRaceResultsCooldown = null;
		[DefaultValue(null)]
		public MinMax OnInterstitialCooldown = null;
		[DefaultValue(0)]
		public int MaxPrompts = 0;
		[DefaultValue("")]
		public string UnityAdsRewardedVideoZoneName = string.Empty;
		[DefaultValue("")]
		public string UnityAdsInterstitialZoneName = string.Empty;
		
		public VideoAdConstants() {
		}
		
		public VideoAdConstants(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					// Each cooldown is read as a nested MinMax object; when its key is absent from
					// the input, the field stays null.
					AfterFirstRaceCooldown = (MinMax)_input.ReadObject(typeof(MinMax));
					break;
				case 2:
					OnMainMenuCooldown = (MinMax)_input.ReadObject(typeof(MinMax));
					break;
				case 3:
					OnRaceResultsCooldown = (MinMax)_input.ReadObject(typeof(MinMax));
					break;
				case 4:
					OnInterstitialCooldown = (MinMax)_input.ReadObject(typeof(MinMax));
					break;
				case 5:
					MaxPrompts = _input.ReadInt();
					break;
				case 6:
					UnityAdsRewardedVideoZoneName = _input.ReadString();
					break;
				case 7:
					UnityAdsInterstitialZoneName = _input.ReadString();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			// Reading back gives null, 0 or the empty initializer for anything left out here. For
			// example, UnityAdsInterstitialZoneName = null writes nothing and reads back as
			// string.Empty.
			if(AfterFirstRaceCooldown != null) _output.Write(1, AfterFirstRaceCooldown, encodeType:true);
			if(OnMainMenuCooldown != null) _output.Write(2, OnMainMenuCooldown, encodeType:true);
			if(OnRaceResultsCooldown != null) _output.Write(3, OnRaceResultsCooldown, encodeType:true);
			if(OnInterstitialCooldown != null) _output.Write(4, OnInterstitialCooldown, encodeType:true);
			if(MaxPrompts != 0) _output.Write(5, MaxPrompts);
			if(!string.IsNullOrEmpty(UnityAdsRewardedVideoZoneName)) _output.Write(6, UnityAdsRewardedVideoZoneName);
			if(!string.IsNullOrEmpty(UnityAdsInterstitialZoneName)) _output.Write(7, UnityAdsInterstitialZoneName);
		}
	}
}

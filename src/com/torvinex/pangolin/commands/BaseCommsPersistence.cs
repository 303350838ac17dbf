/*
 * Holds the fields every stored request shares, under keys 1 to 5, and picks the concrete stored
 * type when one is read back. Write puts these shared keys first, and each subtype then appends
 * its own block. ReadAndCreate skims past the shared keys, finds the block key, makes that subtype
 * and reads the whole item into it.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// The stored form of a persisted request: its file id, the config versions, analytics data and
	/// time it was made under. Each subtype writes its own fields in a block under its key (10 and
	/// up), which ReadAndCreate uses to pick the subtype.
	/// </summary>
	public partial class BaseCommsPersistence : RakshaItem, DerivedRakshaItem {
		[DefaultValue(0L)]
		public long id = 0L;
		[DefaultValue("")]
		public string gameConfigVersion = string.Empty;
		[DefaultValue("")]
		public string langConfigVersion = string.Empty;
		[DefaultValue(null)]
		public AnalyticsDataTO analyticsData = null;
		[DefaultValue(0L)]
		public long clientUtcTimeMs = 0L;

		public BaseCommsPersistence() {
		}

		public BaseCommsPersistence(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadLong();
					break;
				case 2:
					gameConfigVersion = _input.ReadString();
					break;
				case 3:
					langConfigVersion = _input.ReadString();
					break;
				case 4:
					analyticsData = (AnalyticsDataTO)_input.ReadObject(typeof(AnalyticsDataTO));
					break;
				case 5:
					clientUtcTimeMs = _input.ReadLong();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		/// <summary>
		/// Scans ahead from a checkpoint for the first block key, then rewinds and reads the entire
		/// item into the chosen object, so the shared keys before the block are read too. For keys
		/// 1, 2, 5, 12 the scan skips 1, 2 and 5, makes a PersistedConsumeRewards at 12, rewinds
		/// and reads all four.
		/// </summary>
		public static BaseCommsPersistence ReadAndCreate(ProtoInput _input) {
			var _point = _input.StartCheckPoint();
			BaseCommsPersistence m = null;
			while(m == null) {
				var key = _input.ReadFieldHeader();
				if(key == 0) break;
				switch(key) {
					case 10:
						m = new PersistedCompleteEventMission();
						break;
					case 11:
						m = new PersistedCompleteRestoreAudit();
						break;
					case 12:
						m = new PersistedConsumeRewards();
						break;
					case 13:
						m = new PersistedUpdateProfileAudit();
						break;
					default:
						_input.Skip();
						break;
				}
			}
			// With no block key found, the shared fields still load into a plain base instance.
			if(m == null) m = new BaseCommsPersistence();
			_input.RestoreCheckpoint(_point);
			_input.ReadObject(m);
			return m;
		}

		public override void Write(ProtoOutput _output) {
			if(id != 0L) _output.Write(1, id);
			if(!string.IsNullOrEmpty(gameConfigVersion)) _output.Write(2, gameConfigVersion);
			if(!string.IsNullOrEmpty(langConfigVersion)) _output.Write(3, langConfigVersion);
			if(analyticsData != null) _output.Write(4, analyticsData, encodeType:true);
			if(clientUtcTimeMs != 0L) _output.Write(5, clientUtcTimeMs);
		}
	}
}

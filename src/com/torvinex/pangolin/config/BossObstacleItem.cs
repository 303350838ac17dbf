/*
 * Points a boss at an obstacle sequence by id, with a float delay. Only the id is serialized; the
 * obstacleSequence property resolves it through GameConfig's sequence lookup and caches the result
 * in _obstacleSequence, running the lookup again when _IsPropertyDirty flags the cache against the
 * id.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class BossObstacleItem : RakshaItem {
		[JsonFx.Json.JsonIgnore]
		private ObstacleSequenceTemplate _obstacleSequence;
		[DefaultValue("")]
		public string obstacleSequence_id = string.Empty;
		[DefaultValue(0f)]
		public float delay = 0f;
		
		public BossObstacleItem() {
		}
		
		public BossObstacleItem(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public ObstacleSequenceTemplate obstacleSequence {
			get {
				if (_IsPropertyDirty(_obstacleSequence, obstacleSequence_id)) {
					_obstacleSequence = GetDb<com.torvinex.pangolin.config.GameConfig>().GetObstacleSequenceDatabaseById(obstacleSequence_id);
				}
				return _obstacleSequence;
			}
			set {
				// A null sequence stores the empty id, which Write then omits.
				obstacleSequence_id = value == null ? string.Empty : value.id;
				_obstacleSequence = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					obstacleSequence_id = _input.ReadString();
					break;
				case 2:
					delay = _input.ReadFloat();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			if(!string.IsNullOrEmpty(obstacleSequence_id)) _output.Write(1, obstacleSequence_id);
			if(delay != 0f) _output.Write(2, delay);
		}
	}
}

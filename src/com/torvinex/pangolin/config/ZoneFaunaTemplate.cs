/*
 * Describes what spawns in a zone: four id lists naming enemy, boss and rival vehicles and
 * obstacle sequences, plus spawn intervals and a spawn mode. Each list has a property that turns
 * the ids into objects through a GameConfig list lookup and caches the result, and its setter
 * stores both ids and objects. ReadKey and Write map everything to keys 1 to 10. Write emits the
 * id and all four id arrays every time, and the other fields only when they are not at their
 * defaults.
 */
using System.ComponentModel;
using raksha;

namespace com.torvinex.pangolin.config {
	public partial class ZoneFaunaTemplate : RakshaItem {
		public string id = string.Empty;
		/// <summary>
		/// The cached arrays are left out of JSON; the matching id arrays are the stored form.
		/// </summary>
		[JsonFx.Json.JsonIgnore]
		private VehicleTemplate[] _Enemies;
		public string[] Enemies_id = new string[] {};
		[JsonFx.Json.JsonIgnore]
		private VehicleTemplate[] _Bosses;
		public string[] Bosses_id = new string[] {};
		[JsonFx.Json.JsonIgnore]
		private VehicleTemplate[] _Rivals;
		public string[] Rivals_id = new string[] {};
		[JsonFx.Json.JsonIgnore]
		private ObstacleSequenceTemplate[] _Obstacles;
		public string[] Obstacles_id = new string[] {};
		[DefaultValue(0)]
		public int MinVehicleSpawnInterval = 0;
		[DefaultValue(0)]
		public int MaxVehicleSpawnInterval = 0;
		[DefaultValue(0f)]
		public float InitialNoObstacleInterval = 0f;
		[DefaultValue(0f)]
		public float ObstacleSpawnInterval = 0f;
		[DefaultValue(AISpawnMode.Random)]
		public AISpawnMode SpawnMode = AISpawnMode.Random;
		
		public ZoneFaunaTemplate() {
		}
		
		public ZoneFaunaTemplate(RakshaRoot root) : base(root) {
		}

		[JsonFx.Json.JsonIgnore]
		public VehicleTemplate[] Enemies {
			get {
				// Unlike the single references in other templates, these caches are filled once,
				// on the first read while null. Changing Enemies_id later, directly or through
				// ReadKey, leaves the cached array as it was.
				if(_Enemies == null) {
					// Enemies, Bosses and Rivals all hold VehicleTemplate but use three different
					// lookups: the NPC, boss and rival vehicle lists.
					_Enemies = GetDb<com.torvinex.pangolin.config.GameConfig>().GetNpcVehicleDatabaseList(Enemies_id);
				}
				return _Enemies;
			}
			set {
				// Enemies_id is rebuilt from the assigned objects using the selector o => o.id,
				// and the objects are cached as given.
				Enemies_id = _GetListIds<VehicleTemplate>(value, (o) => o.id);
				_Enemies = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public VehicleTemplate[] Bosses {
			get {
				if(_Bosses == null) {
					_Bosses = GetDb<com.torvinex.pangolin.config.GameConfig>().GetBossVehicleDatabaseList(Bosses_id);
				}
				return _Bosses;
			}
			set {
				Bosses_id = _GetListIds<VehicleTemplate>(value, (o) => o.id);
				_Bosses = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public VehicleTemplate[] Rivals {
			get {
				if(_Rivals == null) {
					_Rivals = GetDb<com.torvinex.pangolin.config.GameConfig>().GetRivalVehicleDatabaseList(Rivals_id);
				}
				return _Rivals;
			}
			set {
				Rivals_id = _GetListIds<VehicleTemplate>(value, (o) => o.id);
				_Rivals = value;
			}
		}

		[JsonFx.Json.JsonIgnore]
		public ObstacleSequenceTemplate[] Obstacles {
			get {
				if(_Obstacles == null) {
					_Obstacles = GetDb<com.torvinex.pangolin.config.GameConfig>().GetObstacleSequenceDatabaseList(Obstacles_id);
				}
				return _Obstacles;
			}
			set {
				Obstacles_id = _GetListIds<ObstacleSequenceTemplate>(value, (o) => o.id);
				_Obstacles = value;
			}
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			switch(_key) {
				case 1:
					id = _input.ReadString();
					break;
				case 2:
					Enemies_id = _input.ReadStrings();
					break;
				case 3:
					Bosses_id = _input.ReadStrings();
					break;
				case 4:
					Rivals_id = _input.ReadStrings();
					break;
				case 5:
					Obstacles_id = _input.ReadStrings();
					break;
				case 6:
					MinVehicleSpawnInterval = _input.ReadInt();
					break;
				case 7:
					MaxVehicleSpawnInterval = _input.ReadInt();
					break;
				case 8:
					InitialNoObstacleInterval = _input.ReadFloat();
					break;
				case 9:
					ObstacleSpawnInterval = _input.ReadFloat();
					break;
				case 10:
					SpawnMode = (AISpawnMode)_input.ReadUint();
					break;
				default:
					_input.Skip();
					break;
			}
		}

		public override void Write(ProtoOutput _output) {
			_output.Write(1, id);
			// The four id arrays are written even when empty.
			_output.Write(2, Enemies_id);
			_output.Write(3, Bosses_id);
			_output.Write(4, Rivals_id);
			_output.Write(5, Obstacles_id);
			if(MinVehicleSpawnInterval != 0) _output.Write(6, MinVehicleSpawnInterval);
			if(MaxVehicleSpawnInterval != 0) _output.Write(7, MaxVehicleSpawnInterval);
			if(InitialNoObstacleInterval != 0f) _output.Write(8, InitialNoObstacleInterval);
			if(ObstacleSpawnInterval != 0f) _output.Write(9, ObstacleSpawnInterval);
			// SpawnMode is left out when it is Random, the value a new object starts with.
			if(SpawnMode != AISpawnMode.Random) _output.Write(10, (uint)SpawnMode);
		}
	}
}

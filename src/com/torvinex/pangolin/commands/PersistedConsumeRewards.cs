/*
 * Stores applied rewards and a profile in two layers: the shared base fields first, then a block
 * under key 12 with the rewards under key 1 and the backup profile under key 2. The _rwself flag
 * keeps these inner keys apart from the base keys with the same numbers.
 */
using System.ComponentModel;
using raksha;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;

namespace com.torvinex.pangolin.commands {
	/// <summary>
	/// A stored ConsumeRewardsCommand: the rewards applied and the profile from before them.
	/// </summary>
	public partial class PersistedConsumeRewards : BaseCommsPersistence {
		private bool _rwself;
		public Reward[] rewards = new Reward[] {};
		[DefaultValue(null)]
		public UserProfileTO backupProfile = null;

		public PersistedConsumeRewards() {
		}

		public PersistedConsumeRewards(RakshaRoot root) : base(root) {
		}

		protected override void ReadKey(int _key, ProtoInput _input) {
			if(_rwself) {
				switch(_key) {
					case 1:
						rewards = (Reward[])_input.ReadObjects(typeof(Reward));
						break;
					case 2:
						backupProfile = (UserProfileTO)_input.ReadObject(typeof(UserProfileTO));
						break;
					default:
						_input.Skip();
						break;
				}
			} else if(_key == 12) {
				_rwself = true;
				_input.ReadObject(this);
				_rwself = false;
			} else
				base.ReadKey(_key, _input);
		}

		public override void Write(ProtoOutput _output) {
			if(_rwself) {
				// A null rewards array is left out; an empty one is written.
				if(rewards != null) _output.Write(1, rewards);
				if(backupProfile != null) _output.Write(2, backupProfile, encodeType:true);
			} else {
				base.Write(_output);
				_rwself = true;
				_output.Write(12, this, encodeType:true);
				_rwself = false;
			}
		}
	}
}

// Stand-in for the Unity engine: Animator (parameters, triggers, states from Animator.Transitions).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		internal string fullPath, shortName;
		internal float time;
		public int fullPathHash { get { return Animator.StringToHash(fullPath); } }
		public int nameHash { get { return fullPathHash; } }
		public int shortNameHash { get { return Animator.StringToHash(shortName); } }
		public float normalizedTime { get { return time; } }
		/// <summary>
		/// Every state reports a length of one second, where Unity gives the length of the state's
		/// clip.
		/// </summary>
		public float length { get { return 1f; } }
		public bool IsName(string name) { return name == fullPath || name == shortName; }
	}

	public class Animator : Behaviour
	{
		// Trigger or bool name -> full state path ("TurnEndTrigger" -> "Base Layer.Hide"); the Player fills it in place of
		// the controllers that are not written.
		public static Dictionary<string, string> Transitions = new Dictionary<string, string>();

		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		HashSet<string> triggers = new HashSet<string>();
		Dictionary<int, float> layerWeights = new Dictionary<int, float>();
		string state = "Base Layer.Entry";
		float stateTime;

		public float speed { get; set; } = 1f;

		public static int StringToHash(string name) { return (int)Crc32(Encoding.UTF8.GetBytes(name ?? "")); }
		static uint[] crcTable;
		static uint Crc32(byte[] data)
		{
			if (crcTable == null)
			{
				var t = new uint[256];
				for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[i] = c; }
				crcTable = t;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in data) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}

		void Go(string path)
		{
			state = path.Contains(".") ? path : "Base Layer." + path;
			stateTime = 0f;
		}
		void Follow(string name)
		{
			string to;
			if (Transitions.TryGetValue(name, out to)) { Go(to); triggers.Remove(name); }
		}

		public void SetTrigger(string name) { triggers.Add(name); Follow(name); }
		public void SetBool(string name, bool value) { bools[name] = value; if (value) Follow(name); }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Go(stateName); stateTime = normalizedTime > 0f ? normalizedTime : 0f; }

		/// <summary>
		/// The layer index is ignored and one state serves every layer, unlike Unity, which keeps a
		/// state per layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			int dot = state.LastIndexOf('.');
			return new AnimatorStateInfo { fullPath = state, shortName = dot < 0 ? state : state.Substring(dot + 1), time = stateTime };
		}

		/// <summary>
		/// The IK setters do nothing here, while Unity applies these goals during its IK pass.
		/// </summary>
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }

		internal override void OnCloned()
		{
			floats = new Dictionary<string, float>(floats); ints = new Dictionary<string, int>(ints);
			bools = new Dictionary<string, bool>(bools); triggers = new HashSet<string>(triggers);
			layerWeights = new Dictionary<int, float>(layerWeights);
		}
		internal override bool HasEngineUpdate { get { return true; } }
		// The state's time advances with the frames: normalizedTime passes 1 after one second at speed 1.
		internal override void EngineUpdate(float dt) { stateTime += dt * speed; }
	}
}

// Part of the stand-in for the Unity engine: the Animator's state and parameters (nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimatorControllerParameter
	{
		public string name = "";
		public int nameHash => Animator.StringToHash(name);
	}

	public struct AnimatorStateInfo
	{
		public int fullPathHash { get; internal set; }
		public int shortNameHash { get; internal set; }
		public float normalizedTime { get; internal set; }
	}

	/// <summary>Holds the controller's parameters and states as the user sets them (states by full path,
	/// "Layer.State"); Play switches the current state, the Set calls store values.</summary>
	public class Animator : Behaviour
	{
		public AnimatorControllerParameter[] parameters { get; set; } = new AnimatorControllerParameter[0];
		public List<string> states = new List<string>();
		readonly Dictionary<int, float> values = new Dictionary<int, float>();
		AnimatorStateInfo current;

		public AnimatorControllerParameter GetParameter(int index) => parameters[index];

		/// <summary>Switches to the state whose full path or short name hashes to stateNameHash; an unknown state leaves the current one.</summary>
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
		{
			foreach (var s in states)
			{
				int full = StringToHash(s), shortHash = StringToHash(s.Substring(s.LastIndexOf('.') + 1));
				if (stateNameHash != full && stateNameHash != shortHash) continue;
				current = new AnimatorStateInfo { fullPathHash = full, shortNameHash = shortHash, normalizedTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime };
				return;
			}
			Debug.LogWarning($"Animator.GotoState: State could not be found ({stateNameHash})");
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => current;

		public void SetFloat(int id, float value) => values[id] = value;
		public float GetFloat(int id) => values.TryGetValue(id, out var v) ? v : 0f;
		public float GetFloat(string name) => GetFloat(StringToHash(name));

		/// <summary>CRC-32 of the UTF-8 bytes, as Unity hashes names.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}
	}

	public class Avatar : Object
	{
		public HumanDescription humanDescription { get; set; }
	}

	public struct HumanDescription
	{
		public HumanBone[] human;
		public SkeletonBone[] skeleton;
	}

	public struct HumanBone
	{
		public string boneName;
	}

	public struct SkeletonBone
	{
		public string name;
	}
}

// Part of the plain stand-in of the Unity engine: the components the scripts use. Nothing is rendered,
// animated or simulated; sounds are printed, and a raycast meets the box around each collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Camera : Behaviour { }
	public class Light : Behaviour { }
	public class Animation : Behaviour { }

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
	}

	/// <summary>Holds the parameters it is given; it has no state machine, so no state has a name.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public struct AnimatorStateInfo
	{
		public bool IsName(string name) { return false; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		/// <summary>Prints the clip's name when the source would be heard.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (gameObject.activeInHierarchy && enabled && !mute) Console.WriteLine("Sound " + clip.name);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	/// <summary>A box of the given size around its object.</summary>
	public class Collider : Behaviour
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray meets within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction * (1 / direction.magnitude);
			float nearest = maxDistance;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled) continue;
				Vector3 min = c.transform.position - c.size * 0.5f, max = c.transform.position + c.size * 0.5f;
				float enter = 0, exit = nearest;
				for (int axis = 0; axis < 3 && enter <= exit; axis++)
				{
					if (Math.Abs(dir[axis]) < 1e-6f)
					{
						if (origin[axis] < min[axis] || origin[axis] > max[axis]) enter = float.MaxValue;
						continue;
					}
					float a = (min[axis] - origin[axis]) / dir[axis], b = (max[axis] - origin[axis]) / dir[axis];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > exit) continue;
				nearest = enter;
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Slider : Behaviour { public float value; }
}

// Stand-in for the standard assets' follow camera, not the asset itself: it keeps behind and above its
// target each frame. The namespace Vehicles.Car is named by LevelManager and holds nothing here.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10f;
		public float height = 5f;
		public float heightDamping = 2f;

		public void SetTarget(Transform newTarget) { target = newTarget; }

		public void SetHeight(float newHeight, float newHeightDamping)
		{
			height = newHeight;
			heightDamping = newHeightDamping;
		}

		void Update()
		{
			if (!target) return;
			Vector3 behind = target.position - target.forward * distance;
			float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
			transform.position = new Vector3(behind.x, y, behind.z);
			transform.rotation = target.rotation;
		}
	}
}

namespace UnityStandardAssets.Vehicles.Car { }

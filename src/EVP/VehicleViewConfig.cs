/*
 * Per-vehicle camera settings: look-at and driver view points plus follow distance, height and
 * damping.
 */
using EVP;
using UnityEngine;

namespace EVP {
	public class VehicleViewConfig : MonoBehaviour {

		public Transform lookAtPoint;

		public Transform driverView;

		public float viewDistance = 10;

		public float viewHeight = 3.5f;

		public float viewDamping = 3f;

		public float viewMinHeight;

		public float viewMinDistance = 3.8f;
	}
}

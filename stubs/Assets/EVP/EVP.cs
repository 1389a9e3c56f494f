// Stand-in for the EVP vehicle physics package, not the package itself. VehicleStandardInput turns the
// on-screen controls (VehicleInput) into plain driving: accelerate, brake and turn, with no tyre model.
// The other behaviours only stand where the scripts find them.
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour { }

	public class VehicleAudio : MonoBehaviour { }

	public class TireMarksRenderer : MonoBehaviour { }

	public class TireParticleEmitter : MonoBehaviour { }

	public class VehicleStandardInput : MonoBehaviour
	{
		public float acceleration = 8f;
		public float brakeStrength = 4f;
		public float maxSpeed = 20f;
		public float turnRate = 60f;

		void Update()
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (body.isKinematic) return;
			float speed = Vector3.Dot(body.velocity, transform.forward);
			speed = Mathf.Clamp(speed + (VehicleInput.race - VehicleInput.reverse) * acceleration * Time.deltaTime, -maxSpeed / 2, maxSpeed);
			if (VehicleInput.brake == 1) speed = Mathf.Lerp(speed, 0, brakeStrength * Time.deltaTime);
			// Turns with the speed, so a stopped car keeps its heading and a reversing one turns the other way.
			transform.rotation = transform.rotation * Quaternion.Euler(0, VehicleInput.steer * turnRate * Time.deltaTime * speed / maxSpeed, 0);
			body.velocity = transform.forward * speed;
			transform.position = transform.position + body.velocity * Time.deltaTime;
		}
	}
}

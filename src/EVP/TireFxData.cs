/*
 * Holds per-tire state for tire mark and particle effects, with -1 marking an unset index or time.
 */
using EVP;
using UnityEngine;

namespace EVP {
	public class TireFxData {

		public int lastMarksIndex = -1;

		public TireMarksRenderer lastRenderer;

		public float marksDelta;

		public float lastParticleTime = -1;

		public TireParticleEmitter lastEmitter;

		public float slipTime;
	}
}

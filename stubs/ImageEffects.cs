// Stand-in for Unity's standard-assets image effects: they keep the values the scripts set and draw
// nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class Grayscale : MonoBehaviour {
	}

	public class Bloom : MonoBehaviour {
		public float bloomIntensity;
		public Color bloomThresholdColor;
	}
}

using UnityEngine;
using UnityEngine.UI;

namespace Project {
	/// <summary>
	/// A red overlay whose alpha is factor. Health sets factor and calls Update after a change; the
	/// engine calls Update every frame.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class ScreenDamageEffect : MonoBehaviour {

		public float factor;

		public void Update() {
			GetComponent<Image>().color = new Color(1, 0, 0, factor);
		}
	}
}

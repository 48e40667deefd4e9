/*
 * Fades the alpha of a material's colour from one value to another over a number of seconds, one
 * step a frame, eased as the given EaseType says. Fade.use is the one Fade in the scene, set when
 * it wakes, on which other scripts start the fade as a coroutine.
 */
using UnityEngine;
using System.Collections;

public enum EaseType { In }

public class Fade : MonoBehaviour {
	public static Fade use;
	
	public void Awake () {
		use = this;
	}
	
	public IEnumerator Alpha (Material material, float start, float end, float time, EaseType easeType) {
		for (float t = 0; t < time; t += Time.deltaTime) {
			float k = t / time;
			if (easeType == EaseType.In) k = k * k;
			Color color = material.color;
			color.a = start + (end - start) * k;
			material.color = color;
			yield return null;
		}
		Color last = material.color;
		last.a = end;
		material.color = last;
	}
}

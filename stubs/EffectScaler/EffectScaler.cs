// Small working replacement of the EffectScaler asset (scales a particle effect), written from the game's calls:
// OneShotScaleChange(scale) resizes the particle systems under the object by the change of scale, keeps the scale
// in particleScale and, unless told otherwise, gives the object itself that uniform scale.
using UnityEngine;

public class EffectScaler : MonoBehaviour
{
	public float particleScale = 1f;

	public void OneShotScaleChange (float newScale, bool alsoScaleGameobject = true)
	{
		float ratio = (particleScale != 0f) ? newScale / particleScale : newScale;

		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
			ps.startSize *= ratio;

		particleScale = newScale;
		if (alsoScaleGameobject) transform.localScale = new Vector3(newScale, newScale, newScale);
	}
}

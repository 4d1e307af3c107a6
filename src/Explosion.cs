/*
 * Each time the object is enabled, it resets to full scale, shrinks along one minus the curve over
 * duration seconds, then recycles itself.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {
    public AnimationCurve animationCurve;
    public float duration;

    private void OnEnable() {
        StartCoroutine(Shrink());
    }

    private IEnumerator Shrink() {
        transform.localScale = Vector3.one;

        float elapsed = 0;
        while (elapsed < duration) {
            // The curve is sampled at normalized time 0 to 1, so a curve that rises to 1 shrinks
            // the object toward zero.
            var scale = 1 - animationCurve.Evaluate(elapsed / duration);
            transform.localScale = new Vector3(scale, scale, scale);
            elapsed += Time.deltaTime;
            yield return 0;
        }

        this.Recycle();
    }
}

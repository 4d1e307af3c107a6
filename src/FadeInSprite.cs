using UnityEngine;

public class FadeInSprite : MonoBehaviour {

    private float alpha;
    private tk2dSprite sprite;
    // Use this for initialization
    void Start () {
        sprite = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (alpha > 1) return;
        alpha += Time.deltaTime;
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }
}

using UnityEngine;

public class Tweener : MonoBehaviour
{
    AnimateTweenUsingPositionArray _tweener;

    // Start is called before the first frame update
    void Start()
    {
        _tweener = GetComponent<AnimateTweenUsingPositionArray>();
        // Plays the slide-in only if the same object has the component; without it nothing
        // happens.
        if (_tweener) _tweener.InAnimation();
    }

    // Update is called once per frame
    void Update()
    {
    }
}

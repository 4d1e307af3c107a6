using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[RequireComponent(typeof(Image))]
public class SpriteAnimation : MonoBehaviour
{
    public Sprite[] animationFrames; //Store all your images within an array
                                     //UI Image component
    Image _image;
    public float delay = 0.1f; //The amount of time a single frame will last for
    int frameIndex; //The current frame we're up to within the array
    public bool isLoop = true;
    public bool destoryAtEnd = true;
    public float loopDelay = 0;
    public float startDelay = 0;
    Coroutine animate = null;

    void Start()
    {

    }

    void OnEnable()
    {
        _image = GetComponent<Image>(); //Fetch our UI Image component
        // Disabling mid-pass keeps frameIndex, so re-enabling resumes from that frame after
        // startDelay.
        animate = StartCoroutine(Animate());
    }

    void OnDisable()
    {
        if (animate != null)
        {
            StopCoroutine(animate);
        }
    }

    void Update()
    {

    }

    IEnumerator Animate()
    {
        yield return new WaitForSeconds(startDelay);
        while (true)
        {
            // Scaled by timeScale, so frames keep real-time pace: at timeScale 0.5 this waits 0.05
            // scaled seconds, which still takes 0.1 real seconds.
            yield return new WaitForSeconds(delay * Time.timeScale);
            // An empty frame array throws here.
            _image.sprite = animationFrames[frameIndex]; //Change our current frame
            frameIndex += 1; //Iterate the index

            if (frameIndex == animationFrames.Length)
            {//If our index has reached the total number of frames, reset
                frameIndex = 0;
                break;
            }
        }

        if (isLoop)
        {
            yield return new WaitForSeconds(loopDelay);
            // The new pass waits loopDelay and then startDelay again.
            animate = StartCoroutine(Animate());
        }
        else if (destoryAtEnd)
        {
            Destroy(gameObject);
        }
    }
}

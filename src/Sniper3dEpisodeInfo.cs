using UnityEngine;

public class Sniper3dEpisodeInfo : MonoBehaviour
{
    /// <summary>
    /// Level data for this episode, serialized with the component.
    /// </summary>
    public Sniper3DLevelInfo[] _EpisodeData;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

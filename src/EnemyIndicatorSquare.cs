using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an Image reference and has no behaviour.
/// </summary>
public class EnemyIndicatorSquare : MonoBehaviour
{

    public Image sprite;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

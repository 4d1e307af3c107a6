using UnityEngine;

namespace DigitalRubyShared
{
    public class DemoAsteroidScript : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Fires when no camera renders the object; in the editor the Scene view camera also
        /// counts.
        /// </summary>
        void OnBecameInvisible()
        {
            Destroy(gameObject);
        }
    }
}

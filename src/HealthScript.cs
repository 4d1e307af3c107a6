/*
 * Draws a world-anchored health bar in the GUI pass. The object's position is projected to the
 * screen, flipped to GUI's top-left origin and offset, and then a background and a fill bar of
 * width times health are drawn. Nothing is drawn after game over.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour
{
        public Vector2 positionOffset;
	private float health, width = 28.0f, height = 4.0f;
        public Texture2D bgTexture;
        public Texture2D barTexture;

        // Use this for initialization
	void Start ()
        {
                
        }

        void OnGUI ()
        {
                if(Constants.isGameOver)
                {
                        return;
                }
                Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
                pos.y = Screen.height - pos.y;

                GUI.DrawTexture(new Rect(pos.x + positionOffset.x, pos.y + positionOffset.y, width, height * 2), this.bgTexture, ScaleMode.ScaleAndCrop, true, 0.0f);
                GUI.DrawTexture(new Rect(pos.x + positionOffset.x, pos.y + positionOffset.y + height / 2, width * health, height), this.barTexture, ScaleMode.ScaleAndCrop, true, 0.0f);
        }

        public void setHealth(float pHealth)
	{
		// Negatives clamp to 0; values above 1 are kept.
		this.health = (pHealth <= 0.0f) ? 0.0f : pHealth;
	}
}

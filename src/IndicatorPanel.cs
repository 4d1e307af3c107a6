using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's enemy markers: each enemy added gets a square over it while it is on screen, or an
/// arrow at the screen's edge pointing its way while it is not. A marker goes when its enemy
/// is dead or gone.
/// </summary>
public class IndicatorPanel : MonoBehaviour
{
	public EnemyIndicatorSquare squarePrefab;
	public EnemyIndicatorArrow arrowPrefab;
	/// <summary>Pixels kept between an arrow and the screen's edge.</summary>
	public float margin = 30f;

	readonly List<EnemyObject> enemies = new List<EnemyObject>();
	readonly List<EnemyIndicatorSquare> squares = new List<EnemyIndicatorSquare>();
	readonly List<EnemyIndicatorArrow> arrows = new List<EnemyIndicatorArrow>();

	public void AddEnemyInList(EnemyObject enemy)
	{
		enemies.Add(enemy);
		squares.Add(Instantiate(squarePrefab, transform));
		arrows.Add(Instantiate(arrowPrefab, transform));
	}

	void Update()
	{
		for (int i = enemies.Count - 1; i >= 0; i--)
		{
			EnemyObject enemy = enemies[i];
			DamageManager health = enemy ? enemy.GetComponent<DamageManager>() : null;
			if (!enemy || health && health.hp <= 0)
			{
				Destroy(squares[i].gameObject);
				Destroy(arrows[i].gameObject);
				enemies.RemoveAt(i);
				squares.RemoveAt(i);
				arrows.RemoveAt(i);
				continue;
			}
			place(enemy, squares[i], arrows[i]);
		}
	}

	void place(EnemyObject enemy, EnemyIndicatorSquare square, EnemyIndicatorArrow arrow)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(enemy.transform.position);
		bool onScreen = enemy.gameObject.activeInHierarchy && pos.z > 0 && pos.x > 0 && pos.x < Screen.width && pos.y > 0 && pos.y < Screen.height;
		square.gameObject.SetActive(onScreen);
		arrow.gameObject.SetActive(!onScreen && enemy.gameObject.activeInHierarchy);
		if (onScreen)
		{
			square.transform.position = new Vector3(pos.x, pos.y, 0);
			return;
		}
		// Behind the camera the projection is mirrored, so the direction is turned round.
		Vector2 centre = new Vector2(Screen.width, Screen.height) / 2;
		Vector2 dir = new Vector2(pos.x, pos.y) - centre;
		if (pos.z < 0)
			dir = -dir;
		float scale = Mathf.Min((centre.x - margin) / Mathf.Max(Mathf.Abs(dir.x), 0.001f), (centre.y - margin) / Mathf.Max(Mathf.Abs(dir.y), 0.001f));
		Vector2 edge = centre + dir * scale;
		arrow.transform.position = new Vector3(edge.x, edge.y, 0);
		arrow.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
	}
}

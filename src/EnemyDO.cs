/*
 * Serializable data object that holds an enemy's type plus its combat and movement stats, with KP_
 * and CASH_ constants for each enemy kind.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDO 
{	
	public enum Type {SoldierMg, SoldierRocket, Car, Tank, Helicopter};
	public Type type;
	
	public float health, fireDamage, fireRate;
	public float moveSpeed, stopDistance;
	public float recycleDelay;

    public const int KP_SOLDIER = 1;
    public const int KP_COMMANDO = 2;
    public const int KP_COPCAR = 4;
    public const int KP_COPTER = 10;
    public const int KP_TANK = 20;

    public const int CASH_SOLDIER = 10;
    public const int CASH_ROCKET = 15;
    public const int CASH_COPCAR = 65;
    public const int CASH_COPTER = 125;
    public const int CASH_TANK = 365;

    /// <summary>
    /// Copies each instance field from edo; the constants are shared and need no copying. Passing
    /// null throws.
    /// </summary>
    public void copyValues(EnemyDO edo) {
	
		type = edo.type;
		health = edo.health;
		fireDamage = edo.fireDamage;
		fireRate = edo.fireRate;
		moveSpeed = edo.moveSpeed;
		stopDistance = edo.stopDistance;
		recycleDelay = edo.recycleDelay;
	}
}

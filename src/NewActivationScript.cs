/*
 * Activates EnemiesToActivate once every enemy in ToBeDeadEnemies has died. It subscribes to each
 * enemy's EnemyScript.OnEnemyDead and counts down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class NewActivationScript : MonoBehaviour
{
    public PrisonerBehaviour[] ToBeDeadEnemies;
    public GameObject[] EnemiesToActivate;
    int killCounter;


    private IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);
        killCounter = ToBeDeadEnemies.Length;

        for (int i = 0; i < ToBeDeadEnemies.Length; i++)
        {
            ToBeDeadEnemies[i].gameObject.GetComponent<EnemyScript>().OnEnemyDead += OnDeathOfEnemies;
        }

        yield return new WaitForSeconds(1);
    }

    public void OnDeathOfEnemies(EnemyScript _enemy)
    {
        _enemy.OnEnemyDead -= OnDeathOfEnemies;
        // killCounter starts at the number of watched enemies. With 3, the first two deaths count
        // it down to 1 and the third activates the group. Each handler unsubscribes itself, so a
        // given enemy is counted once.
        if (killCounter > 1)
        {

            killCounter--;
        }
        else
        {
            foreach (GameObject item in EnemiesToActivate)
            {
                item.SetActive(true);
            }

        }
    }
}

/*
 * Spawns one enemy every 3 seconds until 10 have been made, and shows how many are still alive on
 * the count text. Enemies report their own removal through CheckEnemyList via the static I. Once
 * every spawned enemy is gone, it calls GameSystem.GameOver.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {

    public static EnemyManager I;

    [SerializeField]
    private Enemy enemyPrefab;
    [SerializeField]
    private Text enemyCountText;

    private List<Enemy> enemy = new List<Enemy>();    

    private float totalTime;
    private float enemyGenerationTime = 3.0f;

    private int generationCount = 10;

    void Start () {
        I = this;
        totalTime = 0.0f;
        generationCount = 10;
	}
	
	// Update is called once per frame
	void Update () {
        if (generationCount > 0)
        {
            totalTime += Time.deltaTime;
            if (totalTime >= enemyGenerationTime)
            {
                totalTime = 0.0f;
                Enemy newEnemy = Instantiate(enemyPrefab);
                // The prefab's own local position is used as an offset from the player, so each
                // enemy appears at the same spot relative to the player's current position.
                newEnemy.transform.localPosition = GameSystem.I.GetPlayerPosition() + enemyPrefab.transform.localPosition;
                enemy.Add(newEnemy);
                generationCount--;
            }
        }
        enemyCountText.text = enemy.Count.ToString();
	}


    public void CheckEnemyList(Enemy deleteEnemy)
    {
        for(int i=0;i<enemy.Count;i++)
        {
            if(deleteEnemy==enemy[i])
            {
               enemy.Remove(enemy[i]);
                // This is true only after all ten have spawned and the last live enemy has just
                // been removed.
                if(generationCount==0 &&enemy.Count==0)
                {
                    GameSystem.I.GameOver();
                }
            }
        }
    }

}

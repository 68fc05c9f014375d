/*
 * Chases the player at 0.1 units per frame in the XY plane. When it touches an attack or the
 * player, it removes itself from EnemyManager's list and then destroys itself.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {


    private int hp;

    public int HP
    {
        get { return hp; }
    }

    // Use this for initialization
    void Start () {
        hp = 1;
	}
	
	// Update is called once per frame
	void Update () {
        //プレイヤーに向かって移動
        Vector3 dir = GameSystem.I.GetPlayerPosition() - transform.localPosition;
        // Dividing the speed by this length makes each step exactly 0.1 long. For example, dir
        // (3,4) has length 5, so the step is (0.06,0.08).
        float magnitude = Mathf.Sqrt(Mathf.Pow(dir.x, 2) + Mathf.Pow(dir.y, 2));
        float Enemyspeed = 0.1f;
        transform.localPosition += new Vector3(dir.x * (Enemyspeed / magnitude), dir.y * (Enemyspeed / magnitude), 0);
    }

    public Vector3 GetPosition()
    {
        return gameObject.transform.localPosition;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.tag == "Attack")
        {
            // Leaving the manager's list before Destroy keeps the list free of dead enemies, and
            // lets it detect the last one.
            EnemyManager.I.CheckEnemyList(this);
            Destroy(gameObject);
        }
        else if (c.tag == "Player")
        {
            EnemyManager.I.CheckEnemyList(this);
            Destroy(gameObject);
        }
    }
}

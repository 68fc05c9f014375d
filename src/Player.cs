/*
 * Moves the player right by 0.2 units every frame and tracks three hit points. Each hit point is
 * shown by an hpList object that is hidden when the point is lost, and reaching zero calls
 * GameSystem.GameOver.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {
    public int playerHP;
    private const int MaxHp =3;
    [SerializeField]
    private List<GameObject> hpList;
    private const float moveSpeed = 0.2f;
	// Use this for initialization
	void Start () {
        playerHP = MaxHp;
	}
	
	// Update is called once per frame
	void Update () {
        MovePlayer();
	}

    void MovePlayer()
    {
        transform.localPosition += new Vector3(moveSpeed, 0, 0);
    }

    public Vector3 ReturnPosition()
    {
        return transform.localPosition;
    }

    public float ReturnLocalPositionX()
    {
        return transform.localPosition.x;
    }

    void DamageHP()
    {

        Debug.Log("ダメージをくらいました" + playerHP);
        // Hits at zero are ignored, so hpList is never indexed with -1.
        if (playerHP <= 0)
        {
            return;
        }
        // Decrementing first makes the new value the index to hide; for example, going from 3 to 2
        // hides hpList[2]. This means hpList needs at least three entries.
        playerHP--;
        hpList[playerHP].SetActive(false);
        if (playerHP == 0)
        {
            GameSystem.I.GameOver();
        }
    }
    void OnTriggerEnter2D(Collider2D c)
    {
        if(c.tag == "Enemy")
        {
            Debug.Log("enemyとあたりました");
            DamageHP();
        }
    }
}

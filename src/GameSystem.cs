/*
 * Keeps a single ground tile under the player, who moves right constantly. When the player's x
 * passes 4.4 beyond the current tile's x, the tile is destroyed and replaced by the next prefab 8
 * units further right. It also gives other scripts the player's position through the static I, and
 * shows the game-over state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSystem : MonoBehaviour {

    public static GameSystem I;

    [SerializeField]
    private GameObject stage1Prefab;
    [SerializeField]
    private GameObject stage2Prefab;

    [SerializeField]
    private Player player;
    [SerializeField]
    private Text debugText;

    private GameObject nowGround;
    private float groundX;
    private int groundCount;
    private float newGroundGenerationX = 8.0f;
    private float judgeX=4.4f;

    void Start () {
        I = this;

        nowGround = GameObject.Find("Ground");
        groundX = nowGround.transform.localPosition.x;
	}
    /// <summary>
    /// 次のタイルを作成するかどうかのスクリプトを呼ぶ用
    /// </summary>
	void Update () {
        if (CheckNecessaryGenerationGround())
        {
            groundCount++;

            Vector3 oldGroundPos = nowGround.transform.localPosition;
            Destroy(nowGround);
            // Odd counts use stage2 and even counts use stage1, so tiles alternate, starting with
            // stage2.
            if (groundCount % 2 == 1)
            {
                nowGround = Instantiate(stage2Prefab);
            }
            else
            {
                nowGround = Instantiate(stage1Prefab);
            }
            
            nowGround.transform.localPosition = oldGroundPos + new Vector3(newGroundGenerationX, 0,0);
            // For example, a tile at x 0 is replaced once the player passes 4.4. The new tile sits
            // at 8, and the next swap happens after 12.4.
            groundX = nowGround.transform.localPosition.x;
        }     
	}

    private bool CheckNecessaryGenerationGround()
    {
        if (player.ReturnLocalPositionX() > judgeX+groundX)
        {
            return true;
        }

        return false;
    }


    public void LoadScene()
    {
        Application.LoadLevel("prototype");
    }


    public void GameOver()
    {
        debugText.text = "GameOver";
        // The player is hidden by making its sprite fully transparent, not by deactivating it.
        player.GetComponent<SpriteRenderer>().color = Color.clear;
    }
    public Vector3 GetPlayerPosition()
    {
        return player.ReturnPosition();
    }

  
}

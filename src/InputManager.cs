/*
 * Turns mouse drags into a trail of pooled Line segments and mouse taps into effects. Separately,
 * it labels finger touches as a tap or a swipe in a debug text. While the button is held, segments
 * are laid 0.16 units apart toward the cursor, and touchListActiveCount holds how many are in use.
 * On release, a drag spawns the zangeki prefab at every fifth segment, and a single-segment press
 * spawns the zyuu prefab at the cursor.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{

    //何のタッチかをカウント

    int touchCount;
    bool mouseFlag;

    [SerializeField]
    private Line linePrefab;

    List<Line> touchLine = new List<Line>();
    /// <summary>
    /// This field is never read.
    /// </summary>
    List<List<Line>> touchTotalLine = new List<List<Line>>();
    [SerializeField]
    private Text text;
    [SerializeField]
    private GameObject zyuuPrefab;
    [SerializeField]
    private GameObject zangekiPrefab;
    //触っているかどうかを判定する用
    bool isTouch;
    //スワイプ開始点と終点
    Vector2 touchPosition, oldPosition;

    private float touchLength = 10.0f;

    /// <summary>
    /// Once 100 segments are active, neither branch below runs while the button stays held, so the
    /// trail stops growing.
    /// </summary>
    private const int ZangekiCount = 100;
    private const float c_distanceLinePoint = 0.16f;

    //lineアクティブをtureにしているかどうかチェックする
    private int touchListActiveCount;

    // Use this for initialization
    void Start()
    {
        touchLine.Clear();
        isTouch = false;
        touchCount = 0;
        mouseFlag = false;
    }

    // Update is called once per frame
    void Update()
    {
        //タッチの管理
        if (Input.GetMouseButton(0) && ZangekiCount > touchListActiveCount)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (touchListActiveCount == 0)
            {
                //touchLineの作成部分
                if (touchLine.Count > 0)
                {
                    touchLine[0].gameObject.SetActive(true);
                }
                else
                {
                    touchLine.Add(Instantiate(linePrefab));
                    // The first segment only marks the press point and is made invisible. It stays
                    // invisible later because the same object is reused.
                    touchLine[0].GetComponent<SpriteRenderer>().color = Color.clear;
                }

                //touchListActiveCount = 0の時だけ距離計算をやっていないため
                //位置を初期化する
                touchListActiveCount = 1;
                // originPosition stores the exact trail point, and the later segments are measured
                // from it.
                touchLine[0].transform.localPosition = touchLine[0].originPosition = new Vector3(mousePosition.x, mousePosition.y, 0.0f);
            }
            else
            {

                //あらかじめ距離を決めておきそれ以上になるまで距離をもとめる

                int touchActiveIndex = 4;

                // At most four segments are added per frame. For example, with the cursor 0.5 from
                // the last origin, segments go at 0.16, 0.32 and 0.48, then the remaining 0.02
                // ends the loop.
                for (int i = 0; i < touchActiveIndex; i++)
                {
                    // Each pass measures from the newest segment, so the gap shrinks. Converting
                    // to Vector2 drops z.
                    Vector2 distance = mousePosition - touchLine[touchListActiveCount - 1].originPosition;
                    float magnitudeDistance = Vector2.Distance(Vector2.zero, distance);
                    Debug.Log("距離" + magnitudeDistance + ">" + c_distanceLinePoint);

                    if (magnitudeDistance > c_distanceLinePoint)
                    {
                        Debug.Log("生成");
                        // A segment left inactive by an earlier drag is reused before a new one is
                        // instantiated.
                        if (touchLine.Count > touchListActiveCount)
                        {
                            //方向を求めてアクティブにする→次のラインがあった場合アクティブにする
                            Debug.Log("trueにしています");

                            touchLine[touchListActiveCount].gameObject.SetActive(true);
                            touchListActiveCount++;
                        }
                        else
                        {
                            Debug.Log("touchLine.Count > touchListActiveCount=" + touchLine.Count + ">" + touchListActiveCount);

                            touchLine.Add(Instantiate(linePrefab));
                            touchListActiveCount++;
                        }


                        //座標を前の座標から見た距離を足す

                        distance.Normalize();
                        distance *= c_distanceLinePoint;
                        // The new segment sits 0.16 from the previous origin, along the direction
                        // to the cursor, not at the cursor itself. Using index - 2 is valid
                        // because the count is now at least 2.
                        touchLine[touchListActiveCount - 1].transform.localPosition = touchLine[touchListActiveCount - 1].originPosition
                            = touchLine[touchListActiveCount - 2].originPosition + new Vector3(distance.x, distance.y, 0);

                        //一つ前のlineから今生成したlineの方向と距離を計算する

                        Quaternion q = new Quaternion();
                        Vector2 moto = touchLine[touchListActiveCount - 2].originPosition;
                        // Turns the segment about z to face along the line from the previous
                        // origin, with the angle converted from radians to degrees.
                        q.eulerAngles = new Vector3(0, 0,
                            Mathf.Atan2(touchLine[touchListActiveCount - 1].originPosition.y - moto.y,
                            touchLine[touchListActiveCount - 1].originPosition.x - moto.x) * Mathf.Rad2Deg);
                        touchLine[touchListActiveCount - 1].transform.rotation = q;


                    }
                    else
                    {
                       break;
                    }
                }
                
            }

        }



        //マウスを押していない場合
        else if (!Input.GetMouseButton(0) && touchListActiveCount > 0)
        {
            if (touchListActiveCount > 1)
            {
                Debug.Log("技count" + touchListActiveCount);
                for (int i = 0; i < touchListActiveCount; i++)
                {
                    // Indices 0, 5, 10 and so on fire, so 12 segments give three zangeki effects.
                    if (i % 5 == 0)
                    {
                        touchLine[i].Zangeki(zangekiPrefab);
                    }

                    // Segments are deactivated rather than destroyed, so later drags reuse them.
                    touchLine[i].gameObject.SetActive(false);
                }

                    touchListActiveCount = 0;
            }

            //タップ技を出す
            else if (touchListActiveCount == 1)
            {
                // One segment means the button was released before the cursor moved 0.16 away, so
                // the press counts as a tap.
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                GameObject zyuukan = Instantiate(zyuuPrefab);
                zyuukan.transform.localPosition = new Vector3(mousePosition.x, mousePosition.y, 0.0f);
            }

            //マウスをクリックしていない場合のアクティブ状態をfalseにする

            touchListActiveCount = 0;
            Debug.Log("リセットしました");
        }

        if (Input.touchCount > 0)
        {
            if (!isTouch)
            {
                // The start point is taken only on a touch's first frame, while oldPosition keeps
                // following the latest position.
                touchPosition = Input.touches[0].position;
            }
            oldPosition = Input.touches[0].position;

            isTouch = true;
        }

        //フリックした時の調整
        if (isTouch && Input.touchCount == 0)
        {
            isTouch = false;

            // This is a screen-pixel distance, and anything over 10 counts as a swipe.
            Vector2 direction = oldPosition - touchPosition;
            float length = Mathf.Sqrt(direction.x * direction.x + direction.y * direction.y);    // ベクトルの長さを算出

            string str = "タップです";
            if (touchLength < length)
            {
                str = "スワイプです";
            }
            text.text = length + "=nagasa" + "  touchLength=" + touchLength + str;

        }

    }
}

/*
 * Spawns createCount copies of PreCoin as children of p1 and starts each on its flight from p1 to
 * p2; every copy is flagged to destroy itself on arrival, and a count of zero or less spawns
 * nothing.
 */
using UnityEngine;

public class PointToPointAniCtrl : MonoBehaviour
{
    public Transform p1;
    public Transform p2;
    public GameObject PreCoin;
    public int createCount = 5;
    private bool tag_aniCreated;
    public void CreateCoin()
    {
        for (int i = 0; i < createCount; i++)
        {
            GameObject coin = GameObject.Instantiate(PreCoin,p1);
            PointToPointAni point = coin.GetComponent<PointToPointAni>();
            point.tag_test = true;
            point.Init(p1, p2);
            point.Move();
        }
    }

    public void Move()
    {
        CreateCoin();
    }
}

/*
 * Spawns this group's coins through CoinPool and registers their count for levelSegment, then
 * deactivates the group.
 */
using UnityEngine;

public class GroupCoinObstacle : MonoBehaviour
{
    public bool IsEnableTrickShotGold;
    public Vector3[] coinPosList;
    public float MagnusRadius = .75f;
    public void Init(int segmentIndex, int levelSegment)
    {
        int countCoins = coinPosList.Length;

        if (countCoins > 0)
        {
            for (int i = 0; i < countCoins; i++)
            {
                // coinPosList holds local points, converted to world space here. When the list is
                // empty, child positions are used instead.
                CoinPool._this.SpawnCoin(transform.TransformPoint(coinPosList[i]), MagnusRadius, this, segmentIndex, IsEnableTrickShotGold);
            }
        }
        else
        {
            countCoins = transform.childCount;

            for (int i = 0; i < countCoins; i++)
            {
                CoinPool._this.SpawnCoin(transform.GetChild(i).position, MagnusRadius, this, segmentIndex, IsEnableTrickShotGold);
            }
        }

        MainCharacter._this.AddListCoinSegment(levelSegment, countCoins);

        gameObject.SetActive(false);
    }
}

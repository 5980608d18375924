/*
 * Keeps running player and enemy counts, each clamped to 0 through 10, and shows each count as a
 * pool of GameObjects whose first entries are active; Restart zeroes both and redraws.
 */
using UnityEngine;

public class FightPositionCounter : MonoBehaviour
{
    [SerializeField] GameObject[] enemyCount;
    [SerializeField] GameObject[] playerCount;

    int curEnemy;
    int curPlayer;

    public void Restart()
    {
        curEnemy = 0;
        curPlayer = 0;
        SetEnemyCounter(0);
        SetPlayerCounter(0);
    }

    void OnEnable()
    {
    }

	public void SetPlayerCounter(int range)
    {
        // The argument is a delta added to the running total, so 9 plus 3 gives 12, clamped to 10.
        curPlayer += range;
        curPlayer = Mathf.Clamp(curPlayer, 0, 10);
        EnableBars(playerCount, curPlayer);
    }

    public void SetEnemyCounter(int range)
    {
        curEnemy += range;
        curEnemy = Mathf.Clamp(curEnemy, 0, 10);
        EnableBars(enemyCount, curEnemy);
    }

    void EnableBars(GameObject[] pool, int count)
    {
        // Count must not exceed the pool length, or indexing throws, so each pool needs ten
        // entries.
        for (int i = 0; i < count; i++)
            pool[i].SetActive(true);
        for (int i = count; i < pool.Length; i++)
            pool[i].SetActive(false);
    }
}

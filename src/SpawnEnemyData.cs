using UnityEngine;
using UnityEngine.UI;

public class SpawnEnemyData : MonoBehaviour
{
    public int _enemyIndex=0;
    public int _enemyCount = 0;
    public int _enemyCountMax = 1;
    public float _spawnWait = 1;
    
    void Start () {}
    void Update () {}

    /// <summary>
    /// Returns a detached snapshot; _time starts at 0 and the transform is shared by reference.
    /// </summary>
    public SpawnEnemyDataRaw GetData()
    {
        var data = new SpawnEnemyDataRaw();
        data._enemyIndex = _enemyIndex;
        data._enemyCount = _enemyCount;
        data._enemyCountMax = _enemyCountMax;
        data._spawnWait = _spawnWait;
        data._transform = transform;
        return data;
    }
}

public class SpawnEnemyDataRaw
{
    public int _enemyIndex = 0;
    public int _enemyCount = 0;
    public int _enemyCountMax = 1;
    public float _spawnWait = 1;
    public float _time = 0;
    public Transform _transform;

    public SpawnEnemyDataRaw() {
    }
}

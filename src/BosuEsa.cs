/*
 * Runs a timed enemy spawner for one kyoten and reports the boss clear when it is done. Init gets
 * the kyoten number from WorldManager for this object's position and reads one spawn entry from
 * each child of the matching spawn root. Each frame, destroyed enemies are dropped first, so the
 * cap in IsEnemyFull counts only live ones. The entries are then worked through one at a time.
 * Once every entry has been spent and no spawned enemy is still alive, the object destroys itself
 * and calls OnBossClear. OnDestroy then destroys any enemies that are still alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class BosuEsa : MonoBehaviour
{
	private int _spawnIndex;
	private Transform _spawnRoot;
	private List<SpawnEnemyDataRaw> _spawnDataList;
	private List<GameObject> _enemyList;
	private int _kyotenNo = -1;
	private void Start()
	{
		Init();
	}
	private void Init()
	{
		_kyotenNo = WorldManager.Ins.GetActiveKyotenNo(transform.position);
		_spawnIndex = 0;
		_spawnRoot = WorldManager.Ins._rootSpwnBosuPosition.GetChild(_kyotenNo);
		LoadSpawnData();
		_enemyList = new List<GameObject>();
	}
	private void LoadSpawnData()
	{
		_spawnDataList = new List<SpawnEnemyDataRaw>();
		foreach (Transform child in _spawnRoot)
		{
			_spawnDataList.Add(child.GetComponent<SpawnEnemyData>().GetData());
		}
	}
	private void Update()
	{
		RemoveDeadEnemies();
		if (!IsEnemyFull())
		{
			// UpdateSpawn returns true while any entry remains, even on frames when it spawns
			// nothing, so the clear can only happen after the last entry.
			if (!UpdateSpawn() && IsAllEnemyDead())
			{
				// Object.Destroy takes effect at the end of the frame, so OnBossClear still runs
				// on a live object.
				Object.Destroy(gameObject);
				WorldManager.Ins.OnBossClear(_kyotenNo);
			}
		}
	}
	private bool UpdateSpawn()
	{
		if (_spawnIndex < _spawnDataList.Count)
		{
			SpawnEnemyDataRaw data = _spawnDataList[_spawnIndex];
			if (data._enemyCount < data._enemyCountMax)
			{
				data._time += Time.deltaTime;
				// The comparison is strict: with a _spawnWait of 2 at 60 fps, the first spawn
				// comes on the 121st frame, when _time first goes past 2.
				if (data._time > data._spawnWait)
				{
					data._time = 0f;
					_enemyList.Add(SpawnEnemy(data));
					data._enemyCount++;
				}
			}
			else
			{
				// A full entry only moves the index on; the next entry starts counting on the next
				// frame.
				_spawnIndex++;
			}
			return true;
		}
		return false;
	}
	private bool IsEnemyFull()
	{
		return _enemyList.Count >= app.Ins._opt_maxEnemy;
	}
	private bool IsAllEnemyDead()
	{
		// Destroyed objects compare equal to null in Unity. That is how dead enemies are found
		// both here and in RemoveDeadEnemies.
		for (int i = _enemyList.Count - 1; i >= 0; i--)
		{
			if (_enemyList[i] != null)
			{
				return false;
			}
			_enemyList.RemoveAt(i);
		}
		return true;
	}
	private void RemoveDeadEnemies()
	{
		for (int i = _enemyList.Count - 1; i >= 0; i--)
		{
			if (_enemyList[i] == null)
			{
				_enemyList.RemoveAt(i);
			}
		}
	}
	private void OnDestroy()
	{
		for (int i = _enemyList.Count - 1; i >= 0; i--)
		{
			if (_enemyList[i] != null)
			{
				Object.Destroy(_enemyList[i]);
			}
		}
	}
	private GameObject SpawnEnemy(SpawnEnemyDataRaw data)
	{
		GameObject enemy = Object.Instantiate(WorldManager.Ins._prefabBosuEnemyList[data._enemyIndex], WorldManager.Ins._rootBosuEnemy);
		enemy.transform.position = data._transform.position + MyUtil.GetRandomDirUpY();
		enemy.transform.rotation = data._transform.rotation;
		// DontRequireReceiver lets prefabs that have no Reset method spawn without a log error.
		enemy.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		return enemy;
	}
}

/*
 * Spawns visual effects at world positions and recycles them through per-prefab pools. Each pool
 * is an empty child GameObject keyed "POOL:" plus the prefab name, and its children are the spare
 * instances. CreateEffect takes the first spare if there is one; otherwise it instantiates a new
 * one. When an effect's AutoHide finishes, OnFinishedEffect parents it back under its pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 이펙트 매니저
/// </summary>
public class EffectManager : MonoSingleton<EffectManager>
{
	private Dictionary<string, GameObject> _dictEffectPool = new Dictionary<string, GameObject>();

	#region Create Functions

	/// <summary>
	/// 이펙트 프리팹 경로로 특정 위치에 인스턴스화 합니다.
	/// </summary>
	public void CreateEffect(string prefabPath, Vector3 position)
	{
		// Resources.Load returns null for an unknown path, and the overload below then returns
		// without doing anything.
		GameObject effectPrefab = Resources.Load(prefabPath) as GameObject;
		CreateEffect(effectPrefab, position);
	}

	public void CreateEffect(GameObject effectPrefab, Vector3 position)
	{
		if (effectPrefab == null)
		{
			return;
		}

		// The key depends only on the prefab name, so two different prefabs with the same name
		// share one pool.
		string key = "POOL:" + effectPrefab.name;

		if (this._dictEffectPool.ContainsKey(key))
		{
			// A pool that exists but has no children falls through to instantiating a new effect.
			if (this._dictEffectPool[key].transform.childCount > 0)
			{
				Transform child0 = this._dictEffectPool[key].transform.GetChild(0);
				// Moving the child out from under the pool object takes it out of the pool, so the
				// next call cannot pick it again.
				child0.parent = this.transform.parent;
				child0.position = position;

				child0.gameObject.SetActive(true);

				return;
			}
		}
		else
		{
			GameObject poolObj = new GameObject(key);
			poolObj.transform.parent = this.transform;
			this._dictEffectPool.Add(poolObj.name, poolObj);
		}

		// Instantiate a new effect that is not on pool.
		GameObject goEffect = (GameObject)GameObject.Instantiate(effectPrefab);
		goEffect.transform.position = position;
		// Instantiate would append "(Clone)" to the name. Restoring the prefab name lets
		// OnFinishedEffect find the same pool key.
		goEffect.name = effectPrefab.name;

		if (goEffect.GetComponent<AutoHide>() != null)
		{
			// Only effects that carry AutoHide ever return to a pool. A reused instance keeps the
			// callback set here when it was first created.
			goEffect.GetComponent<AutoHide>()._postEvent = () => OnFinishedEffect(goEffect);
		}
	}

	#endregion

	/// <summary>
	/// Returns the finished effect to its pool.
	/// </summary>
	public void OnFinishedEffect(GameObject goEffect)
	{
		goEffect.transform.parent = this._dictEffectPool["POOL:" + goEffect.name].transform;
	}
}

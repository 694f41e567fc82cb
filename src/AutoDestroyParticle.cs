/*
 * Destroys a particle effect once all of its particle systems should have finished. Start collects
 * the systems, SetDestroyTime takes the largest duration and the largest start lifetime among
 * them, and the AutoDestroy coroutine waits their sum before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyParticle : MonoBehaviour
{
    private ParticleSystem[] _particleSystems;
    private float _destroyTime;
    private float _startLifeTime;
    // Use this for initialization
    void Start()
    {
        // Without arguments this finds only systems on active objects, including the one on this
        // object.
        _particleSystems = GetComponentsInChildren<ParticleSystem>();
        if (_particleSystems == null)
        {
            Destroy(gameObject);
            return;
        }
        SetDestroyTime();
        StartCoroutine(AutoDestroy());
    }

    private void SetDestroyTime()
    {
        for(int i = 0; i < _particleSystems.Length; i++)
        {
            // Each maximum is kept separately, so the two can come from different systems. For
            // example, durations 2 and 5 with lifetimes 3 and 1 give a wait of 5 + 3 = 8 seconds.
            // Both fields start at 0, so an empty array gives no wait.
            _destroyTime = _destroyTime < _particleSystems[i].main.duration ? _particleSystems[i].main.duration : _destroyTime;
            _startLifeTime = _startLifeTime < _particleSystems[i].main.startLifetimeMultiplier ? _particleSystems[i].main.startLifetimeMultiplier : _startLifeTime;
        }
    }

    private IEnumerator AutoDestroy()
    {
        // Waits out the longest emission, then the longest lifetime of its last particles.
        yield return new WaitForSeconds(_destroyTime + _startLifeTime);
        Destroy(gameObject);
    }
}

using UnityEngine;

public class ParticalPlay : MonoBehaviour
{
    public ParticleSystem[] _particleSystem;
 
	void Start ()
	{
        if (_particleSystem == null || _particleSystem.Length == 0)
        {
            _particleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
        }
	}
 
	void Update ()
	{
        // At normal speed the systems run themselves; at any other timeScale, including 0, they
        // are stepped by real time.
        if (Time.timeScale == 1)
            return;

        if (_particleSystem != null)
        {
            foreach (ParticleSystem sys in _particleSystem)
            {
                sys.Simulate(Time.unscaledDeltaTime, false,false);
            }
        }
        else
        {
            _particleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
        }
	}
}

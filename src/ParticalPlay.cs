using UnityEngine;

public class ParticalPlay : MonoBehaviour
{
    public ParticleSystem[] _particleSystem;
    // A collected list holds the nested systems too, so each is stepped alone; a set list steps its children.
    bool collected;
 
	void Start ()
	{
        if (_particleSystem == null || _particleSystem.Length == 0)
        {
            _particleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
            collected = true;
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
                sys.Simulate(Time.unscaledDeltaTime, !collected,false);
            }
        }
        else
        {
            _particleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
            collected = true;
        }
	}
}

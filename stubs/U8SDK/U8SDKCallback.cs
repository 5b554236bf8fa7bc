// Stand-in for the U8SDK callback object, the scene object the native SDK sends its messages to.
using UnityEngine;

public class U8SDKCallback : MonoBehaviour
{
    private static U8SDKCallback _instance;

    public static U8SDKCallback InitCallback()
    {
        if (_instance == null)
        {
            _instance = new GameObject("U8SDKCallback").AddComponent<U8SDKCallback>();
        }
        return _instance;
    }
}

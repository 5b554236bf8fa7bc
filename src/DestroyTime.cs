/*
 * Provides extension methods that destroy a GameObject, or flip its active state, after a delay.
 * Each request is handled by a DestroyTime or SetActiveTime component on a new helper object. A
 * static dictionary keyed by the target keeps one helper per target, so a repeat call restarts
 * that helper's timer instead of adding another. The helper polls every 0.1 seconds, acts once the
 * delay has passed, and then destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class ExFunc
{
    static Dictionary<GameObject, DestroyTime> dicTime = new Dictionary<GameObject, DestroyTime>();
    static Dictionary<GameObject, SetActiveTime> dicSetTime = new Dictionary<GameObject, SetActiveTime>();
    public static void DestroyObj(this Object mobj, float timeGap)
    {
        // The cast throws if mobj is not a GameObject, for example when a component is passed.
        GameObject obj = (GameObject)mobj;
        if (dicTime.ContainsKey(obj))
        {
            // A repeat call for the same target resets the existing timer's start time and delay.
            dicTime[obj].AddNewTime(obj, timeGap);
        }
        else
        {
            // The timer sits on a helper object of its own, so it runs while the target is inactive.
            DestroyTime destroyTime = new GameObject("DestroyObj").AddComponent<DestroyTime>();
            destroyTime.AddNewTime(obj, timeGap);
            dicTime.Add(obj, destroyTime);
        }
    }

    /// <summary>
    /// As an extension, this can be called on a null string reference.
    /// </summary>
    public static bool IsNullOrEmpty(this string s)
    {
        return string.IsNullOrEmpty(s);
    }

    public static void SetActive(this GameObject mobj, bool active, float timeGap)
    {
        if (dicSetTime.ContainsKey(mobj))
        {
            SetActiveTime tmp = dicSetTime[mobj];
            // A finished helper has destroyed itself, and Unity's equality then reports it as
            // null, so a fresh helper replaces the stale entry.
            if (tmp != null)
            {
                // Reusing the helper restarts its countdown and applies the new state at once.
                tmp.AddNewTime(mobj, active, timeGap);
            }
            else
            {
                dicSetTime.Remove(mobj);
                GameObject newMobj = new GameObject("SetActiveObj");
                SetActiveTime setActiveTime = newMobj.AddComponent<SetActiveTime>();
                setActiveTime.AddNewTime(mobj, active, timeGap);
                dicSetTime.Add(mobj, setActiveTime);
            }
        }
        else
        {
            GameObject newMobj = new GameObject("SetActiveObj");
            SetActiveTime setActiveTime = newMobj.AddComponent<SetActiveTime>();
            setActiveTime.AddNewTime(mobj, active, timeGap);
            dicSetTime.Add(mobj, setActiveTime);
        }
    }
}

public class DestroyTime : MonoBehaviour
{

    private GameObject gobj;
    private float BeginTime;
    private float DurTime;

    /// <summary>
    /// Start runs after AddComponent returns, so AddNewTime has already set the target and delay
    /// before the countdown begins.
    /// </summary>
    public void Start()
    {
        StartCoroutine(yieldDestroy());
    }

    public void AddNewTime(GameObject obj,float t)
    {
        gobj = obj;
        BeginTime = Time.time;
        DurTime = t;
    }

    IEnumerator yieldDestroy()
    {

        // Time.time is scaled game time, so a timeScale of 0 also holds the countdown. Because it
        // is checked every 0.1 seconds, the action can come up to about 0.1 seconds late.
        while (Time.time - BeginTime < DurTime)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // If the target is already gone, only the helper is destroyed.
        if (gobj != null)
        {
            Destroy(gobj);
        }
        Destroy(gameObject);
    }
}

public class SetActiveTime : MonoBehaviour
{
    private GameObject gobj;
    private float BeginTime;
    private float DurTime;
    private bool nowActive;

    void Start()
    {
        StartCoroutine(yieldSetActive());
    }

    public void AddNewTime(GameObject obj, bool active, float t)
    {
        gobj = obj;
        BeginTime = Time.time;
        DurTime = t;
        nowActive = active;
        // The requested state is applied now, and the opposite state follows when the delay ends.
        // Example: SetActive(false, 2) hides the object now and shows it again after about 2
        // seconds.
        gobj.SetActive(active);
    }

    IEnumerator yieldSetActive()
    {
        while (Time.time - BeginTime < DurTime)
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (gobj != null)
        {
            gobj.SetActive(!nowActive);
        }

        Destroy(gameObject);
    }
}

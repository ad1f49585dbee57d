/*
 * Forwards collision and trigger callbacks on this object to UnityEvents assigned in the
 * inspector, but only when the other object's name matches the name of an entry in target. Enter,
 * Stay and Exit each share one event between the collision and trigger callbacks. Each handler
 * stores the matched name in object_name before invoking, so listeners can read which object fired
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UnityPhysicsTrigger : MonoBehaviour
{
    /// <summary>
    /// Entries are matched by name, not by reference: any object whose name equals an entry's name
    /// fires the events, and an empty list fires none.
    /// </summary>
    [SerializeField] List<GameObject> target;

    [SerializeField] UnityEvent Enter_Event;
    [SerializeField] UnityEvent Stay_Event;
    [SerializeField] UnityEvent Exit_Event;

    /// <summary>
    /// 当たったオブジェクトの名称を取得
    /// </summary>
    public string object_name { get; private set; }

    /// <summary>
    /// オブジェクトに衝突したら処理
    /// </summary>
    private void OnCollisionEnter(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            // The loop does not stop at a match, so duplicate names in target invoke the event
            // once per entry; two entries named Ball give two Enter_Event calls per contact.
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// オブジェクトに衝突している間の処理
    /// </summary>
    private void OnCollisionStay(Collision obj)
    {
        // Runs on every physics step while contact lasts, invoking Stay_Event each time.
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Stay_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// オブジェクトから離れた後の処理
    /// </summary>
    private void OnCollisionExit(Collision obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Exit_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// トリガーに触れたら処理
    /// </summary>
    private void OnTriggerEnter(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Enter_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// トリガーに触れている間の処理
    /// </summary>
    private void OnTriggerStay(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Stay_Event.Invoke();
            }
        }
    }

    /// <summary>
    /// トリガーから離れた後の処理
    /// </summary>
    private void OnTriggerExit(Collider obj)
    {
        for (int i = 0; i < target.Count; i++)
        {
            if (obj.transform.name == target[i].transform.name)
            {
                object_name = obj.transform.name;
                Exit_Event.Invoke();
            }
        }
    }
}

/*
 * Empty component: Start and Update have no body, so it adds no behaviour.
 */
using UnityEngine;
using com.think.messages;
using com.think.ResConst;
public class ExclusiveLevelPointItem : MonoBehaviour
{
    void Start ()
    {

    }

    void Update ()
    {

    }
}

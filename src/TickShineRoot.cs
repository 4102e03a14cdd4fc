/*
 * Blinks Element by flipping its active state once per Duration, then calls OnEnd and destroys its
 * own object.
 */
using UnityEngine;

public class TickShineRoot : MonoBehaviour
{

    public TickShineElement Element {set;get;}
    public int MaxTick { set; get; }
    public float Duration { set; get; }

    int tick = 0;
    float time;
    void Update()
    {
        if (Element != null)
        {
            if (Time.time > time + Duration)
            {
                time = Time.time;
                Utils.SetActive(Element.gameObject,(tick % 2 == 1));
                // With MaxTick 8, ticks 0 to 8 run and even ticks hide; tick 8 hides, then OnEnd
                // shows it.
                if (tick++ >= MaxTick)
                {
                    Element.OnEnd();
                    Destroy(gameObject);
                }
                
            }
        }
    }
}

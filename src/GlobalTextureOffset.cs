/*
 * Scrolls this object's main texture offset every frame, with speed in hundredths of a UV unit per
 * second, applied in the negative direction.
 */
using UnityEngine;
public class GlobalTextureOffset : MonoBehaviour
{
    [SerializeField]
    protected Vector2 speed;
    protected Vector2 init_speed;
    protected float offset_x = 0.0f;
    protected float offset_y = 0.0f;

    protected virtual void Start()
    {
        if(GetComponent<Renderer>()==null)
        {
            this.enabled = false;
        }
        init_speed = speed;
    }

    protected virtual void Update()
    {
        offset_x += (Time.deltaTime * this.speed.x /100f) * (-1f);
        offset_y += (Time.deltaTime * this.speed.y/100f) * (-1f);
        // Each axis snaps back to 0 on reaching ±1, so a speed.x of 50 moves -0.5 per second and
        // wraps after two seconds.
        offset_x = (offset_x >= 1f || offset_x <= -1f) ? 0f : offset_x;
        offset_y = (offset_y >= 1f || offset_y <= -1f) ? 0f : offset_y;
        Vector2 offset = Vector2.right * offset_x + Vector2.up * offset_y;

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
    }
}

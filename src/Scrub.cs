/*
 * Lowers the alpha of this sprite and the dummys while the pointer is dragged over a
 * "Touch"-tagged collider, by an amount driven by how far the pointer has moved from the press
 * point. OnMouseDown records the start, each qualifying drag frame updates direction_pos, and
 * ScrubAction passes a reduced alpha to SetColor once the horizontal or vertical distance passes
 * 50 pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrub : MonoBehaviour
{
    public SpriteRenderer[] dummys;
    private Vector3 start_pos;
    private Vector3 direction_pos;

    void OnMouseDown()
    {
        start_pos = Input.mousePosition;
    }

    void OnMouseDrag()
    {
        ///タッチ対象がTouchタグのオブジェクトの場合
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (hit.collider.tag == "Touch")
            {
                direction_pos = Input.mousePosition - start_pos;
                ScrubAction();
            }
        }
    }

    void ScrubAction()
    {
        var _sprt_renderer = GetComponent<SpriteRenderer>();

        // Horizontal distance is checked before vertical; inside the ±50 pixel dead zone on both
        // axes nothing changes.
        if (direction_pos.x > 50f)
        {
            // Moves alpha toward 0 by a fraction that grows with distance: at 200 px right the
            // fraction is 0.1, so an alpha of 1.0 gives 0.9.
            var alpha = Mathf.Lerp(_sprt_renderer.color.a, 0f, direction_pos.x * 0.0005f);
            _sprt_renderer.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }
        else if (direction_pos.x < -50f)
        {
            // The negative factor turns a leftward distance into a positive fraction; Mathf.Lerp
            // caps it at 1, reached at 2000 px.
            var alpha = Mathf.Lerp(_sprt_renderer.color.a, 0f, direction_pos.x * -0.0005f);
            _sprt_renderer.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }
        else if (direction_pos.y > 50f)
        {
            var alpha = Mathf.Lerp(_sprt_renderer.color.a, 0f, direction_pos.y * 0.0005f);
            _sprt_renderer.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }
        else if (direction_pos.y < -50f)
        {
            var alpha = Mathf.Lerp(_sprt_renderer.color.a, 0f, direction_pos.y * -0.0005f);
            _sprt_renderer.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }

        if (_sprt_renderer.color.a < .2f)
        {
        }

    }
}

using UnityEngine;

/// <summary>
/// Also runs in the editor, so the position can be checked without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class BannerAnchor : MonoBehaviour
{
    private void Start()
    {
        Init();
        UpdatePosition();
    }

    public Type type;
	public Point point;

	public bool timing;

	public Camera main_camera;
	public Camera ui_camera;

	private Vector3 banner_point;
	
	/// <summary>
	/// Banner offset in screen pixels: 100 when the ratio is 0.5 or less, otherwise 50 × ratio,
	/// plus the saved "ToolPos". For example, ratio 3 with ToolPos 0 gives 150.
	/// </summary>
	private void Init()
	{
		var ratio = DeviceInfo.WebDpiRatio;
        var interval = ratio <= 0.5f ? 100f : 50f * ratio;

        banner_point.y = interval + PlayerPrefs.GetInt("ToolPos", 0);
	}

    /// <summary>
    /// Stops early if a camera the chosen mode needs is unassigned: main_camera always, ui_camera
    /// too for NGUI. Only y changes. TopCenter measures the offset down from the top of the screen.
    /// </summary>
    private void UpdatePosition()
    {
		if(type != Type.NGUI)
		{
			if(main_camera == null)
			{
				return;
			}
		}
		else
		{
			if(type == Type.NGUI)
			{
				if(main_camera == null)
				{
					return;
				}

				if(ui_camera == null)
				{
					return;
				}
			}
		}
		
		var newposition = Vector3.zero;

		if(point == Point.TopCenter)
		{
			var screenpoint = banner_point;
			screenpoint.y = Screen.height - banner_point.y;
			newposition = main_camera.ScreenToWorldPoint(screenpoint);
		}
		else
		{
			newposition = main_camera.ScreenToWorldPoint(banner_point);
		}
		
		var pos = transform.position;

		if(type == Type.NGUI)
		{
			// NGUI objects live in the UI camera's space, so the point goes from world to screen
			// and back through ui_camera.
			var pos2 = main_camera.WorldToScreenPoint(newposition);
			pos.y = ui_camera.ScreenToWorldPoint(pos2).y;
		}
		else
		{
			pos.y = newposition.y;	
		}
		
		transform.position = pos;
    }
	
	/// <summary>
	/// With timing set, the position is applied once in Start and never follows later changes.
	/// </summary>
	private void LateUpdate()
	{
		if(timing)
		{
			return;
		}

        UpdatePosition();
    }

	public enum Point
	{
		TopCenter = 0,
		BottomCenter = 1,
	}

	public enum Type
	{
		Sprite2D = 0,
		NGUI = 1,
	}
}

using UnityEngine;

public class TextureOffset : MonoBehaviour {
	
	//Texture X軸 滑るスピード
	public Vector2 speed;
	/// <summary>
	/// The init_speed.
	/// </summary>
	Vector2 init_speed;
	//Uniforms
	private float offset_x;
	private float offset_y;

	// Use this for initialization
	void Start () {
		//RendererComponentがアタッチされたGameObjectならば
		//Rendererを取得するGetComponentがnullじゃなければ、（WorldMapCloudA B)
		if (GetComponent<Renderer> () == null) {
			enabled = false;
		}
		// This captures the inspector speed at Start so that InitSpeed can restore it after
		// SetSpeed.
		init_speed = speed;
	}
	
	//Renderer Updateで描画する事を表示するコマに作成しました。
	public void Run () {
		// The offset moves speed/100 UV units per second in the negative direction. With speed.x =
		// 50 it moves 0.5 per second and snaps back to 0 after about 2 seconds.
		offset_x += Time.deltaTime * speed.x / 100 * -1;
		offset_y += Time.deltaTime * speed.y / 100 * -1;

		//X Y縦横に滑る
		offset_x = offset_x >= +1 || offset_x <= -1 ? 0 : offset_x;
		offset_y = offset_y >= +1 || offset_y <= -1 ? 0 : offset_y;

		//X Y縦横に滑る
		Vector2 offset = (Vector2.right) * offset_x + (Vector2.up) * offset_y;

		// Reading .material gives this renderer its own material instance, so other objects are
		// not affected.
		GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", offset);
	}

	public void SetSpeed (Vector2 arg_speed)
	{
		speed = arg_speed;
	}

	/// <summary>
	/// Inits the speed.
	/// </summary>
	public void InitSpeed ()
	{
		speed = init_speed;
	}
}

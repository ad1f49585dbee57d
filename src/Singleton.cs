/*
 * Gives each MonoBehaviour subclass T one shared instance, found lazily in the scene or registered
 * by the subclass through CheckInstance.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	
	protected static T instance;
	
	public static T Instance {		
		get {
			//Instanceがnullの場合
			if(instance == null) {
				//シーン内からT型のインスタンスを探す
				instance = (T)FindObjectOfType(typeof(T));
				//それでもnullだった場合
				if(instance == null) {
					Debug.LogWarning(typeof(T) + " is nothing");
					return null;
				}
			}		
			return instance;
		}
	}
	
	/// <summary>
	/// アタッチされているGameObjectを別の場所に保存するのに使う
	/// 別シーンからインスタンスの呼び出しは通常の方法でOK
	/// </summary>
	protected bool CheckInstance() {
		if(instance == null) {
			instance = (T)this;
			return true;
		}
		else if(Instance == this) {
			return true;
		}
		// A second copy reaching this point destroys its whole GameObject, so the first registered
		// instance survives.
		Destroy(this.gameObject);
		return false;
	}

}

/*
 * Caches the GameObject and Transform in Awake and exposes shortcut properties over them. Every
 * property relies on that cache, so a subclass overriding Awake must call base.Awake, and nothing
 * may read these properties before Awake runs. The SetTransForm overloads reparent the object and
 * set its local position, scale and rotation in one call.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour
{
    public GameObject CacheGameObject { get; private set; }
    public Transform CacheTransform { get; private set; }
	public bool Active { get { return CacheGameObject.activeSelf; } }
    public Transform Parent { get { return this.CacheTransform.parent; } set { this.CacheTransform.parent = value; } }
    /// <summary>
    /// Active and IsActive read activeSelf, the object's own flag, which stays true even when a
    /// parent is inactive.
    /// </summary>
    public bool IsActive { get { return CacheGameObject.activeSelf; } set { CacheGameObject.SetActive(value); } }
    public Vector3 Position { get { return this.CacheTransform.position; } set { this.CacheTransform.position = value; } }
    public Vector3 LocalPosition { get { return this.CacheTransform.localPosition; } set { this.CacheTransform.localPosition = value; } }
    public Vector3 ScreenPosition(Camera camera)
    {
        return camera.WorldToScreenPoint(this.Position);
    }

    public Vector3 LocalScale { get { return this.CacheTransform.localScale; } set { this.CacheTransform.localScale = value; } }
    public Quaternion LocalRotation { get { return this.CacheTransform.localRotation; } set { this.CacheTransform.localRotation = value; } }
    public string Name { get { return this.CacheGameObject.name; } set { this.CacheGameObject.name = value; } }
    /// <summary>
    /// InitPosition and InitLocalPosition record where the object was when Awake ran; only
    /// subclasses can change them later.
    /// </summary>
    public Vector3 InitPosition { get; protected set; }
    public Vector3 InitLocalPosition { get; protected set; }

    protected virtual void Awake()
    {
        this.CacheGameObject = this.gameObject;
        this.CacheTransform = this.transform;
        this.InitPosition = this.CacheTransform.position;
        this.InitLocalPosition = this.CacheTransform.localPosition;
    }

    public virtual void SetTransForm(Transform parent, Vector3 localpos)
	{
		SetTransForm(parent, localpos, Vector3.one, Quaternion.identity);
	}

	public virtual void SetTransForm(Transform parent, Vector3 localpos, Vector3 scale)
	{
		SetTransForm(parent, localpos, scale, Quaternion.identity);
	}

	public virtual void SetTransForm(Transform parent, Vector3 localpos, Quaternion rotation)
	{
		SetTransForm(parent, localpos, Vector3.one, rotation);
	}

	/// <summary>
	/// Setting Parent keeps the world pose, so the local values are assigned after reparenting; the
	/// shorter overloads default scale to one and rotation to identity.
	/// </summary>
	public virtual void SetTransForm(Transform parent, Vector3 localpos, Vector3 scale, Quaternion rotation)
	{
		this.Parent = parent;
		this.LocalPosition = localpos;
		this.LocalScale = scale;
		this.LocalRotation = rotation;
	}
}

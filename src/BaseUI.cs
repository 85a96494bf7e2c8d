using UnityEngine;

/// <summary>
/// Base of the game's screens. A screen starts hidden; _open shows its game object and _close
/// hides it, and subclasses add their own showing and hiding around them.
/// </summary>
public class BaseUI : MonoBehaviour
{
	public virtual void Start()
	{
		gameObject.SetActive( false );
	}

	public virtual void OnDestroy()
	{
	}

	protected virtual void _open()
	{
		gameObject.SetActive( true );
	}

	protected virtual void _close()
	{
		gameObject.SetActive( false );
	}

	public virtual void Close()
	{
		_close();
	}
}

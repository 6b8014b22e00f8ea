/*
 * Scrolls a mesh's texture sideways through its main texture offset, either from a coroutine every
 * 0.01 seconds when _autoscroll is set or once per frame between StartScrolling and StopScrolling.
 */
using UnityEngine;
using System.Collections;

public class BGHorizontalTextureScroller : MonoBehaviour 
{
	public MeshRenderer _meshRenderer;

	Vector2 _offset;
	public float _scrollSpeed;
	
	bool _scrolling = false;
	public bool _autoscroll = false;
	// Use this for initialization
	void Start () 
	{
		if(_autoscroll)
		{
			StartCoroutine("ScrollTexture");
		}	
		// The coroutine has started but is still waiting out its first 0.01 s delay, so every step
		// uses the halved speed.
		_scrollSpeed *= 0.5f;
	}

	IEnumerator ScrollTexture()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.01f);
			_offset = _meshRenderer.material.mainTextureOffset;
			_offset.x += _scrollSpeed;
			// The overshoot past 1 is dropped, so 0.98 plus a 0.05 step wraps to 0, not 0.03.
			if (_offset.x >= 1)
				_offset.x = 0;
			
			_meshRenderer.material.mainTextureOffset = _offset;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_scrolling)
		{
			Scroll();
		}		
	}

	void Scroll()
	{
		_offset = _meshRenderer.material.mainTextureOffset;
		_offset.x += _scrollSpeed;
		if (_offset.x >= 1)
			_offset.x = 0;
		
		_meshRenderer.material.mainTextureOffset = _offset;
	}

	public void StartScrolling()
	{
		_scrolling = true;
	}

	public void StopScrolling()
	{
		_scrolling = false;
	}

	public bool IsScrolling()
	{
		return _scrolling;
	}
}

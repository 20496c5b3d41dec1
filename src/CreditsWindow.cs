/*
 * Runs a credits panel that scrolls by itself. Activate puts the content back at startY and shows
 * it. Update moves the content up by speed per second and wraps it back to startY once it reaches
 * endY. DragStarted and DragEnded pause and resume that motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsWindow : MonoBehaviour
{
	public GameObject myGameObject;
	public RectTransform contentTransform;
	public ScrollRect scroll;
	public float startY;
	public float endY;
	public float speed;
	private bool isDragging;

	public bool IsActive
	{
		get { return myGameObject.activeSelf; }
	}

	public void Activate()
	{
		contentTransform.anchoredPosition = new Vector2(0, startY);
		myGameObject.SetActive(true);
	}

	public void CloseButton_Click()
	{
		Deactivate();
	}

	public void Deactivate()
	{
		myGameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		// While a drag is in progress the auto-scroll stays still. After DragEnded it continues
		// from wherever the drag left the content.
		if (isDragging) return;
		Vector2 v = new Vector2(0, speed * Time.deltaTime);
		contentTransform.anchoredPosition += v;
		// With startY 0, endY 1000 and speed 50, the content wraps after about 20 seconds.
		if (contentTransform.anchoredPosition.y >= endY)
		{
			contentTransform.anchoredPosition = new Vector2(0, startY);
		}
	}

	public void DragStarted()
	{
		isDragging = true;
	}

	public void DragEnded()
	{
		isDragging = false;
	}
}

using UnityEngine;

/// <summary>
/// Paged scroller: LerpToPage moves the content toward that page over the next frames.
/// </summary>
public class SnapScroll : MonoBehaviour {
	public RectTransform content;
	public float pageWidth = 600f;
	public float pagesPerSecond = 4f;
	public int _currentPage;

	int targetPage;

	public void LerpToPage (int page) {
		targetPage = page;
	}

	void Update () {
		Vector2 pos = content.anchoredPosition;
		pos.x = Mathf.MoveTowards (pos.x, -targetPage * pageWidth, pageWidth * pagesPerSecond * Time.deltaTime);
		content.anchoredPosition = pos;
	}
}

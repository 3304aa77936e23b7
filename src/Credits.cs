/*
 * Scrolls child text lines upward while the menu named Credits is open, and fades each line near
 * the top and bottom edges of a visibleArea box centred on this transform. Start subscribes to
 * MenuManager open and close events, collects the lines and places the parent. Update rebuilds the
 * box every frame before moving and fading. Closing any menu stops the roll and resets its
 * position.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
[ExecuteInEditMode]
public class Credits : MonoBehaviour {
	List<exSpriteFont> lines = new List<exSpriteFont>();
	public Transform parent;
	public float creditsSpeed = 10;
	public float hidingDistance;
	public Vector2 visibleArea;
	Bounds bounds;
	bool isPlaying;
	void Start() {
		MenuManager.Instance.MenuOpened += HandleMenuManagerInstanceMenuOpened;
		MenuManager.Instance.MenuClosed += HandleMenuManagerInstanceMenuClosed;
		InitCredits();
		ResetPosition();
		UpdateCreditsColor();
	}
	void OnDestroy() {
		MenuManager.Instance.MenuOpened -= HandleMenuManagerInstanceMenuOpened;
		MenuManager.Instance.MenuClosed -= HandleMenuManagerInstanceMenuClosed;
	}
	void HandleMenuManagerInstanceMenuClosed(Menu menu) {
		StopCredits();
		ResetPosition();
		UpdateCreditsColor();
	}
	void InitCredits() {
		lines = GetComponentsInChildren<exSpriteFont>().ToList();
		// The lines are sorted from highest to lowest y, so the last entry is the lowest line when
		// the roll starts.
		lines = lines.OrderBy(x => -x.transform.position.y).ToList();
	}
	void HandleMenuManagerInstanceMenuOpened(Menu menu) {
		if (menu.name == "Credits") {
			StartCredits();
		}
	}
	void StartCredits() {
		Debug.Log("STARTING CREDITS ROLL");
		ResetPosition();
		isPlaying = true;
	}
	void ResetPosition() {
		if (this.gameObject && parent != null){
			// Puts the parent half the visible height below the origin in local space and keeps
			// its z.
			Vector3 startPos = -Vector3.up * visibleArea.y / 2;
			startPos.z = parent.transform.localPosition.z;
			parent.transform.localPosition = startPos;
		}
	}
	void StopCredits() {
		isPlaying = false;
	}
	void Update() {
		bounds = new Bounds(transform.position, visibleArea);
		if (isPlaying) MoveCredits();
		if (isPlaying) UpdateCreditsColor();
	}
	public void OnDrawGizmos()
	{
		Util.DrawBounds(bounds, Color.red);
	}
	void MoveCredits () {
		parent.transform.localPosition = parent.transform.localPosition + Vector3.up * Time.deltaTime * creditsSpeed;
	}
	void UpdateCreditsColor() {
		for (int i = 0; i < lines.Count; i++) {
			if (lines[i] != null) {
				// A line whose top is above the box top is hidden. Once the last, lowest line does
				// so, the roll stops.
				if (lines[i].transform.position.y + lines[i].renderer.bounds.extents.y > bounds.max.y) {
					SetTextAlpha(lines[i], 0f);
					if (i == lines.Count - 1) {
						StopCredits();
					}
				}
				else if (lines[i].transform.position.y + lines[i].renderer.bounds.extents.y > bounds.max.y - hidingDistance) {
					float distance = Mathf.Abs(lines[i].transform.position.y + lines[i].renderer.bounds.extents.y - (bounds.max.y));
					if (hidingDistance == 0) {
						SetTextAlpha(lines[i], 0f);
					} else {
						// Alpha grows with distance from the top edge: with the top edge at 5,
						// hidingDistance 2 and the line top at 4, alpha is 1/2 = 0.5.
						SetTextAlpha(lines[i], distance / hidingDistance);
					}
				}
				else if (lines[i].transform.position.y - lines[i].renderer.bounds.extents.y > bounds.min.y + hidingDistance) {
					SetTextAlpha(lines[i], 1f);
				}
				else if (lines[i].transform.position.y - lines[i].renderer.bounds.extents.y > bounds.min.y) {
					float distance = Mathf.Abs(lines[i].transform.position.y - lines[i].renderer.bounds.extents.y - bounds.min.y);
					if (hidingDistance == 0) {
						SetTextAlpha(lines[i], 0f);
					} else {
						SetTextAlpha(lines[i], distance / hidingDistance);
					}
				}
				else {
					SetTextAlpha(lines[i], 0f);
				}
			}
		}
	}
	void SetTextAlpha(exSpriteFont font, float alpha) {
		Color c = font.topColor;
		// Each of the two gradient colours is written only when its alpha differs.
		if (c.a != alpha) {
			c.a = alpha;
			font.topColor = c;
		}
		c = font.botColor;
		if (c.a != alpha) {
			c.a = alpha;
			font.botColor = c;
		}
	}
}

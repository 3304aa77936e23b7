/*
 * Shows one message at a time. StartAnimation sets the position and text and places any styled
 * icon to the left of the text. A coroutine then grows the label in and hides it after the given
 * duration, raising AnimationFinished with the message. ApplyStyle must run before StartAnimation,
 * so that the icon it picks gets placed. StopAnimation ends the display early and raises the same
 * event.
 */
using UnityEngine;
using System.Collections;

public class MessageLabel : Label
{
	public GameObject[] icons;
	private GameObject activeIcon;
	
	private MessageDisplayManager.Message message;
	
	private float displayMessageAnimationDuration = 0.4f;
	
	public event System.Action<MessageDisplayManager.Message> AnimationFinished;
	
	void Start()
	{
		LevelManager.Instance.GameFinished += HandleGameOver;
	}
	
	public void HideAllIcons()
	{
		foreach (GameObject icon in icons) 
			icon.SetActiveRecursively(false);
	}
	
	public void ApplyStyle(MessageStyle style)
	{
		spriteFont.useOutline = style.outline;
		spriteFont.botColor = spriteFont.topColor = style.color;
		
		// The icons array is indexed by the MessageIcon value. An empty entry leaves no active
		// icon.
		if (style.icon != MessageIcon.None && icons[(int)style.icon])
		{
			activeIcon = icons[(int)style.icon];
			activeIcon.SetActiveRecursively(true);
		}
		else
			activeIcon = null;
	}
	
	private void SetIconPlacement()
	{
		if (activeIcon != null)
		{
			// The mesh is rebuilt first so the renderer bounds match the new text before the icon
			// is moved to sit just left of it.
			spriteFont.UpdateMesh(spriteFont.meshFilter.sharedMesh);
			
			Vector3 iconPosition = activeIcon.transform.localPosition;
			iconPosition.x = -(spriteFont.renderer.bounds.extents.x + activeIcon.renderer.bounds.extents.x);
			activeIcon.transform.localPosition = iconPosition;
		}
	}
	
	private IEnumerator DisplayMessageFor(object duration)
	{
		float displayMessageDuration = (float)duration;
		// The label starts flattened and mirrored on y, then scales to full size over 0.4 s. The
		// wait that follows makes the whole display last the requested duration, so 2 s splits
		// into 0.4 + 1.6.
		transform.localScale = new Vector3(1.0f, -0.1f, 1.0f);
		
		yield return StartCoroutine(Animator.ScaleToRealTime(transform, Vector3.one, displayMessageAnimationDuration));
		yield return new WaitForSeconds(displayMessageDuration - displayMessageAnimationDuration);
		gameObject.renderer.enabled = false;
		
		HideAllIcons();
		OnAnimationFinished (message);
	}
	
	private void HandleGameOver()
	{
		gameObject.renderer.enabled = false;
	}
	
	public void StartAnimation(float duration, MessageDisplayManager.Message message)
	{
		this.message = message;
		
		renderer.enabled = true;
		transform.position = message.position;
		spriteFont.text = message.text;
		
		SetIconPlacement();
		// It is started by name so that StopAnimation can stop it with StopCoroutine using the
		// same name.
		StartCoroutine("DisplayMessageFor", duration);
	}
	
	public void StopAnimation()
	{
		OnAnimationFinished (message);
		StopCoroutine("DisplayMessageFor");
		gameObject.renderer.enabled = false;
		HideAllIcons();
	}
	
	private void OnAnimationFinished(MessageDisplayManager.Message message)
	{
		if (AnimationFinished != null)
			AnimationFinished(message);
	}
}

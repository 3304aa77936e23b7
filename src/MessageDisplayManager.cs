using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows messages on a pool of MessageLabels and bubbles on the bubble label; a label goes back
/// to the pool when its animation finishes.
/// </summary>
public class MessageDisplayManager : MonoBehaviour
{
	public class Message
	{
		public string text;
		public Vector3 position;
		
		public Message(string text, Vector3 position) { this.text = text; this.position = position; }
	}
	
	public MessageLabel bubble;
	public MessageLabel[] labels;
	
	private readonly List<MessageLabel> free = new List<MessageLabel>();
	private readonly List<MessageLabel> shown = new List<MessageLabel>();
	
	private static MessageDisplayManager instance;
	
	public static MessageDisplayManager Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( MessageDisplayManager ) ) as MessageDisplayManager;
			return instance;
		}
	}
	
	void Start()
	{
		free.AddRange(labels);
		foreach (MessageLabel label in labels)
			label.AnimationFinished += message => Release(label);
	}
	
	/// <summary>
	/// Shows the text in the bubble where it stands; a bubble still showing is cut short.
	/// </summary>
	public void DisplayBubble(string text, float duration)
	{
		bubble.StopAnimation();
		Show(bubble, new Message(text, bubble.transform.position), MessageStyle.Default, duration);
	}
	
	/// <summary>
	/// Shows the text at the position on a free label, or on the oldest one when none is free.
	/// </summary>
	public void DisplayMessage(string text, MessageStyle style, Vector3 position, float duration)
	{
		if (free.Count == 0)
			shown[0].StopAnimation();
		
		MessageLabel label = free[0];
		free.RemoveAt(0);
		shown.Add(label);
		Show(label, new Message(text, position), style, duration);
	}
	
	private void Show(MessageLabel label, Message message, MessageStyle style, float duration)
	{
		Debug.Log("Message: " + message.text);
		label.ApplyStyle(style);
		label.StartAnimation(duration, message);
	}
	
	private void Release(MessageLabel label)
	{
		if (shown.Remove(label))
			free.Add(label);
	}
}

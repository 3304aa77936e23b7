/*
 * Describes how a message label is drawn: text colour, outline and icon. It has a white, outlined
 * default with no icon and a red, outlined warning preset.
 */
using UnityEngine;
public class MessageStyle 
{
	public bool outline;
	public Color color;
	public MessageIcon icon;
	
	public MessageStyle() { color = Color.white; outline = true; icon = MessageIcon.None; }
	public MessageStyle(Color color, bool outline, MessageIcon icon) { this.color = color; this.outline = outline; this.icon = icon; }
	
	public static MessageStyle Warning = new MessageStyle(Color.red, true, MessageIcon.Warning);
	public static MessageStyle Default = new MessageStyle();
}

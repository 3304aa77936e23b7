/*
 * Serializable options for producing textures from a PSD file, defaulting to 1024 by 1024 size
 * limits and a "PsdTextures" folder.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

/// <summary>
/// Settings for PSD textures.
/// </summary>
[Serializable]
public class PSDTextureSettings : ToolsSettings
{
	public bool maximizeTextureSize;
	public string psdFileName = string.Empty;
	public int maxWidth = 1024;
	public int maxHeight = 1024;
	public bool cropLayers =true;
	public string texturesPath = "PsdTextures";
	public bool useNP2Textures = true;
	/// <summary>
	/// Being static, this asset name is shared by all instances and is not serialized with each
	/// settings object.
	/// </summary>
	public static readonly string settingsAsset = "PSDTexSettings.asset";
}

/*
 * Checks that PSDReader decodes big-endian numbers, reads padded strings and seeks, and that
 * PSDTextureSettings starts from fixed defaults.
 */
using System.IO;
using Xunit;

public class PsdTests
{
	static PSDReader Reader(params byte[] bytes) { return new PSDReader(new MemoryStream(bytes)); }

	[Fact]
	public void ReadsBigEndianValues()
	{
		// The last four bytes, 3F 80 00 00, are the IEEE 754 single-precision pattern for 1.0.
		var r = Reader(0x12, 0x34, 0x12, 0x34, 0x56, 0x78, 0xFF, 0xFE, 0x80, 0x00, 0x00, 0x01, 0x3F, 0x80, 0x00, 0x00);
		Assert.Equal(0x1234, r.ReadInt16());
		Assert.Equal(0x12345678, r.ReadInt32());
		// FF FE read as unsigned gives 65534 rather than a negative number.
		Assert.Equal(0xFFFE, r.ReadUInt16());
		Assert.Equal(0x80000001u, r.ReadUInt32());
		Assert.Equal(1.0f, r.ReadSingle());
	}

	[Fact]
	public void ReadsPaddedStringsAndSeeks()
	{
		// Length 5 and its text take 8 bytes; a zero length takes one byte and reads nothing.
		var r = Reader(5, (byte)'L', (byte)'a', (byte)'y', (byte)'e', (byte)'r', 0, 0, 0x00, 0x2A);
		Assert.Equal("Layer", r.ReadString());
		Assert.Equal(8, r.BaseStream.Position);
		Assert.Equal("", r.ReadString());
		Assert.Equal(0x2A, r.ReadByte());
		// Seek returns the new position, so a seek to 1 lands on the first text byte, 'L'.
		Assert.Equal(1, r.Seek(1, SeekOrigin.Begin));
		Assert.Equal((byte)'L', r.ReadByte());
	}

	[Fact]
	public void TextureSettingsDefaults()
	{
		var s = new PSDTextureSettings();
		Assert.Equal(1024, s.maxWidth);
		Assert.Equal(1024, s.maxHeight);
		Assert.True(s.cropLayers && s.useNP2Textures && !s.maximizeTextureSize);
		Assert.Equal("PsdTextures", s.texturesPath);
		Assert.Equal("PSDTexSettings.asset", PSDTextureSettings.settingsAsset);
	}
}

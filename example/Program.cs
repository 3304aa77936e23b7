// The example plays the host's part: it points the Unity stand-in at src/ (Unity's Assets/),
// builds the objects that a scene file would hold, runs frames and prints what happened.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main()
	{
		var root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "src", "Game.csproj"))) root = Path.GetDirectoryName(root);
		Application.dataPath = Path.Combine(root, "src");

		var product = new InappProduct { productIdentifier = "unlock_all", title = "Unlock all", price = "0.99", formattedPrice = "$0.99", currencyCode = "USD" };
		Debug.Log(product);

		Host.Frame(10);
		Debug.Log("Ran 10 frames, " + Time.time.ToString("F2") + " s");
	}
}

using UnityEngine;

/// <summary>
/// Every method is empty, so attaching this changes nothing.
/// </summary>
public class AmazonTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI()
	{
	}
}

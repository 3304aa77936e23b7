/*
 * Starts the Tapjoy Android plugin: Initialize optionally reparents this object, enables logging
 * when Logger.DEBUG is set, then connects with ids[0] and ids[1].
 */
using UnityEngine;

public class AndroidTapjoyProvider : MonoBehaviour
{
	#region methods do initialize Tapjoy on android platform
	public void Initialize (Transform parent, string[] ids)
	{
		if (parent != null) 
		{
			this.transform.parent = parent;
		}
		
        if(Logger.DEBUG)
		{
			TapjoyPluginAndroid.EnableLogging(true);
		}
		
		TapjoyPluginAndroid.RequestTapjoyConnect (ids[0], ids[1]);
	}
	
	public void Initialize (string[] ids)
	{
		Initialize(null, ids);
	}
	#endregion
}

/*
 * Sorts the running platform into a static flag, 0 for editors, desktop and web players and 1 for
 * phones, and keeps the screen size in static fields. Awake runs the sort; menus read OS.platform
 * to decide whether Space-key input applies.
 */
using UnityEngine;

[System.Serializable]
public class OS : MonoBehaviour
{
	/// <summary>
	/// 0 means desktop, editor or web, and 1 means mobile.
	/// </summary>
	public static uint platform;
	
	/// <summary>
	/// Both constants equal 0, the value getPlatform gives desktop and web players.
	/// </summary>
	public static class Platform { public const uint WEBPLAYER = 0; }
	public static class OSType { public const uint PC = 0; }
	
	public static float screenW;
	public static float screenH;
	
	public void Awake ()
	{
		getPlatform ();
	}
	/// <summary>
	/// Static, so it can be called before Awake. Platforms not listed keep the previous value,
	/// which defaults to 0.
	/// </summary>
	public static uint getPlatform ()
	{
		RuntimePlatform thisPlatform = Application.platform;
		if(thisPlatform == RuntimePlatform.OSXEditor)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.OSXPlayer)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.WindowsPlayer)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.OSXWebPlayer)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.OSXDashboardPlayer)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.WindowsEditor)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.NaCl)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.FlashPlayer)
		{
			platform = 0;
		}
		else if(thisPlatform == RuntimePlatform.IPhonePlayer)
		{
			// iPhone, Android and WP8 players are the only branches that set 1.
			platform = 1;
		}
		else if(thisPlatform == RuntimePlatform.Android)
		{
			platform = 1;
		}
		else if(thisPlatform == RuntimePlatform.WP8Player)
		{
			platform = 1;
		}
		// Returns the static field, so an unmatched platform returns whatever was stored before.
		return platform;
	}
	public static void  getScreen ()
	{
		screenW = Screen.width;
		screenH = Screen.height;
	}
	/// <summary>
	/// Does the same as getScreen; either leaves screenW and screenH at the size from the last
	/// call.
	/// </summary>
	public static void  getStats ()
	{
		screenW = Screen.width;
		screenH = Screen.height;
	}
	public void Main ()
	{

	}
}

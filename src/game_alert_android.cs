/*
 * Schedules and clears Android local notifications by calling static methods on a Java class
 * through one shared AndroidJavaObject. Both public entry points first create that object lazily;
 * if creation fails, they log a message and stop. send queues three notifications, and clear asks
 * the Java side to remove them.
 */
using UnityEngine;
using System;

public class game_alert_android
{
	/// <summary>
	/// Shared Java handle that InitNotificator creates once and every later call reuses.
	/// </summary>
	static UnityEngine.AndroidJavaObject m_ANObj = null;


	static void send_001()
	{
		DateTime timeN;
		// Picks the next slot today. Before 9:00 the target is 9:00, and before 15:00 it is 15:00.
		// From 15:00 on, this notification is skipped. At 10:30, for example, the target is 15:00
		// and the delay is 16200 seconds.
		if(DateTime.Now.Hour < 9)
		{
			timeN = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 0, 0);
		}
		else if(DateTime.Now.Hour < 15)
		{
			timeN = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 15, 0, 0);
		}
		else
		{
			return;
		}

		TimeSpan tmSpan = timeN - DateTime.Now;

		string app_nm = Application.productName;
		string ticker_str = game_global._string.UiString("2686");
		string alert_info = game_global._string.UiString("2685");
		// Puts the target hour into the looked-up text's format placeholder.
		alert_info = string.Format(alert_info, timeN.Hour);
		m_ANObj.CallStatic("ShowNotification", 
		                   app_nm, 
		                   ticker_str, 
		                   alert_info, 
		                   (int)tmSpan.TotalSeconds, 
		                   false);
	}
	static void send_002()
	{
		string app_nm = Application.productName;
		string ticker_str = game_global._string.UiString("2686");
		string alert_info = game_global._string.UiString("2687");
		// Passes a delay of 86400 seconds, which is one day.
		m_ANObj.CallStatic("ShowNotification", 
		                   app_nm, 
		                   ticker_str, 
		                   alert_info, 
		                   86400, 
		                   false);
	}	
	static void send_003()
	{
		string app_nm = Application.productName;
		string ticker_str = game_global._string.UiString("2686");
		string alert_info = game_global._string.UiString("2687");
		m_ANObj.CallStatic("ShowNotification", 
		                   app_nm, 
		                   ticker_str, 
		                   alert_info, 
		                   10, 
		                   false);
									  
	}

	//public
	public static void send()
	{
		if(InitNotificator() == false)
		{
			Debug.Log("game_alert_android fail!");
			return;
		}

		send_001();
		send_002();
		send_003();

		Debug.Log("game_alert_android send ok.");
	}
	public static void clear()
	{
		if(InitNotificator() == false)
		{
			Debug.Log("game_alert_android fail!");
			return;
		}

		m_ANObj.CallStatic("ClearNotification");
		Debug.Log("game_alert_android clear ok.");
	}

	
	static bool InitNotificator()
	{
		if(m_ANObj == null)
		{
			try
			{
				// A failed construction is caught and returns false, and m_ANObj stays null, so
				// the next call tries again.
				m_ANObj = new AndroidJavaObject("com.privivo.lanretec.localboard", new object[0]); 
			}
			catch
			{
				return false;
			}
		}

		if(m_ANObj == null)
		{
			return false;
		}
		
		return true;
	}
}

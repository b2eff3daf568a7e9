// Stand-in for the GameAnalytics SDK (analytics service): prints each design event and keeps the
// list of events sent, instead of sending them to the service.
using System;
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static List<string> sent = new List<string>();

		public static void NewDesignEvent(string _eventName)
		{
			sent.Add(_eventName);
			Console.WriteLine("design event: " + _eventName);
		}

		public static void NewDesignEvent(string _eventName, float _value)
		{
			sent.Add(_eventName + " " + _value);
			Console.WriteLine("design event: " + _eventName + " " + _value);
		}
	}
}

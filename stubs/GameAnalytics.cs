// Stand-in for the GameAnalytics SDK (GA.API, GA.Utilities): design events are printed.
using System;

namespace GA.API {

	public static class Design {

		public static void NewEvent (string eventName) {
			Console.WriteLine ("event: " + eventName);
		}

		public static void NewEvent (string eventName, float value) {
			Console.WriteLine ("event: " + eventName + " " + value);
		}
	}
}

namespace GA.Utilities {
}

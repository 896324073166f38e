/*
 * Holds one log entry as five strings, including time, type and stack trace.
 */
namespace HT.DEBUG
{
	public struct LogData
	{
		public string time;
		public string type;
		public string message;
		public string stackTrace;
		public string showName;
	}
}

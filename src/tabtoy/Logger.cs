namespace tabtoy
{
    public class Logger
	{
		public static LogLevel MinLevel = LogLevel.Info;

		/// <summary>
		/// Logs a failed table lookup as an error: the caller gets null back.
		/// </summary>
		public void ErrorLine(string format, params object[] args)
		{
			if (LogLevel.Error < MinLevel)
				return;

			UnityEngine.Debug.LogError(string.Format(format, args));
		}
	}
}

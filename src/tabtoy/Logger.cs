namespace tabtoy
{
    public class Logger
	{
		public static LogLevel MinLevel = LogLevel.Info;
	}
}

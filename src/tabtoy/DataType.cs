/*
 * Declares the handler that fills a new instance from a DataReader, and log levels.
 */
namespace tabtoy
{
    public delegate void DeserializeHandler<T>( T ins,DataReader reader);

    public enum LogLevel
	{
		Debug = 0,
		Info,
		Warnning,
		Error,
	}
}

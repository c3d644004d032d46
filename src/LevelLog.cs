/// <summary>
/// Level of a log line (Log4NetUitl.Logs).
/// </summary>
public enum LevelLog
{
    Debug,
    Info,
    Warn,
    ERROR,
    FATAL
}

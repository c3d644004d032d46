/// <summary>
/// Holds process-wide static values: two sbyte states and two strings. Each is exposed through a
/// property that reads or writes its backing field directly, with no checks. Nothing here gives the
/// values a meaning, and they stay at their defaults, 0 or null, until some code sets them.
/// </summary>
public class GoogleServer
{
    static sbyte state;
    static string param1;
    static string param2;

    public static sbyte State {
        get
        {
            return GoogleServer.state;
        }
        set
        {
            GoogleServer.state = value;
        }
    }

    public static string Param1 {
        get
        {
            return GoogleServer.param1;
        }
        set
        {
            GoogleServer.param1 = value;
        }
    }

    public static string Param2 {
        get
        {
            return GoogleServer.param2;
        }
        set
        {
            GoogleServer.param2 = value;
        }
    }

    static sbyte state_play;
    public static sbyte State_play
    {
        get
        {
            return GoogleServer.state_play;
        }
        set
        {
            GoogleServer.state_play = value;
        }
    }
}

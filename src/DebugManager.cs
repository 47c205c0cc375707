/// <summary>
/// 日志开关
/// </summary>
public class DebugManager
{
	public static bool EnableLog = true;
}

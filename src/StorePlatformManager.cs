/// <summary>
/// The platform's billing manager.
/// </summary>
public class StorePlatformManager
{
}

namespace Common
{
/// <summary>
/// Settings shared by every agent in the scene.
/// </summary>
public static class InitializeSettings
{
    /// <summary>
    /// When set, every episode respawns the agent.
    /// </summary>
    public static bool ForceReset = false;
}
}

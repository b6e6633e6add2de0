namespace PortablePersonality.Protocol
{
    /// <summary>
    /// How a profile session is profiled. The values start at 0, since SessionInfo keeps -1 for
    /// "no mode set".
    /// </summary>
    public enum PpProfilingMode
    {
        Manual    = 0,
        Automatic = 1
    }
}

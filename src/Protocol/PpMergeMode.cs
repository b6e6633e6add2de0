namespace PortablePersonality.Protocol
{
    /// <summary>
    /// How a session element's value is merged into a profile.
    /// </summary>
    public enum PpMergeMode
    {
        Replace
    }
}

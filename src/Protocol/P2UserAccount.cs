namespace PortablePersonality.Protocol
{
    /// <summary>
    /// A user's account; LocalServiceHost maps each one to a mobile device.
    /// </summary>
    public class P2UserAccount
    {
    }
}

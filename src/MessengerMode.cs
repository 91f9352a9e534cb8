/// <summary>
///  Options for how to send messages
/// </summary>
public enum MessengerMode
{
    /// <summary>
    ///  Don't require a listener on broadcast
    /// </summary>
    DONT_REQUIRE_LISTENER,
    /// <summary>
    ///  Always require a listener on broadcast
    /// </summary>
    REQUIRE_LISTENER,
}

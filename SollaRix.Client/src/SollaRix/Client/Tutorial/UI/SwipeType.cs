namespace SollaRix.Client.Tutorial.UI
{
    /// <summary>
    /// Direction of the tutorial's swipe hint arrow, named in the table. None is the default and
    /// is never a valid direction.
    /// </summary>
    public enum SwipeType
    {
        None,
        SwipeUp,
        SwipeDown,
        SwipeLeft,
        SwipeRight
    }
}

namespace C1.Util
{
    /// <summary>
    /// Dock styles.
    /// </summary>
    public enum DockStyle : byte
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Top.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Left.
        /// </summary>
        Left,

        /// <summary>
        /// Right.
        /// </summary>
        Right,

        /// <summary>
        /// Fill.
        /// </summary>
        Fill
    };

    /// <summary>
    /// Horizontal alignment.
    /// </summary>
    public enum HorizontalAlignment : byte
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left,

        /// <summary>
        /// Center.
        /// </summary>
        Center,

        /// <summary>
        /// Right.
        /// </summary>
        Right,

        /// <summary>
        /// Stretch.
        /// </summary>
        Stretch,
    }

    /// <summary>
    /// Vertical alignment.
    /// </summary>
    public enum VerticalAlignment : byte
    {
        /// <summary>
        /// Top.
        /// </summary>
        Top,

        /// <summary>
        /// Center.
        /// </summary>
        Center,

        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Stretch.
        /// </summary>
        Stretch,
    }

}

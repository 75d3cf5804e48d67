namespace C1.Util
{
    /// <summary>
    /// Determines how a background image is scaled or tiled.
    /// </summary>
    public enum ImageScaling : byte
    {
        /// <summary>
        /// Clip.
        /// </summary>
       Clip,

        /// <summary>
        /// Stretch.
        /// </summary>
        Stretch,

        /// <summary>
        /// Scale.
        /// </summary>
        Scale,

        /// <summary>
        /// Tile.
        /// </summary>
        Tile,

        /// <summary>
        /// Tile and stretch.
        /// </summary>
        TileStretch,

        /// <summary>
        /// Tile and stretch horizontally.
        /// </summary>
        TileStretchHorizontal,

        /// <summary>
        /// Tile and stretch vertically.
        /// </summary>
        TileStretchVertical,

        /// <summary>
        /// Hide.
        /// </summary>
        Hide
    }
}

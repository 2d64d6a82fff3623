namespace SelriTor.Helpers
{
    public static class Constants
    {
        // Font size as a share of the screen height.
        public const double HomeFontSizeExtraSmall = 0.006;
    }
}

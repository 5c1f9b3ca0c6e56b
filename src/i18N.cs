namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// The localisable strings that the control reads.
    /// </summary>
    public static class i18N
    {
        public const string POST_RUN = "Post Run";

        public const string Run_Time_min = "Run Time (min)";
    }
}

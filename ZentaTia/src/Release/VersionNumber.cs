namespace ZentaTia.Release
{
    /// <summary>
    /// Version of this library as reported by GetDllVersion and stored in each result.
    /// </summary>
    public static class VersionNumber
    {
        public static readonly string versionFormated = typeof(VersionNumber).Assembly.GetName().Version.ToString(3);
    }
}

namespace LC79_L89Program
{
    /// <summary>
    /// Two compression format choices: BZIP2 is 0 and GZIP is 1.
    /// </summary>
    public enum ZipEnum
    {
        BZIP2,
        GZIP
    }
}

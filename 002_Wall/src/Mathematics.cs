public class Mathematics
{
    /// <summary>
    /// Shift that halves a value.
    /// </summary>
    public const int BIT_HALF = 1;
}

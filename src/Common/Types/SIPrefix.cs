namespace Rendario.Common.Types
{
    /// <summary>
    /// Decimal prefixes of SI units; each value is the power of ten the prefix stands for.
    /// </summary>
    public enum SIPrefix
    {
        None = 0
    }
}

namespace Doozy
{
    public enum Platform
    {
        Windows,
        Unix
    };
}

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Access to the development environment the designer runs in: where the design information
    /// of the DTM being designed is. Each path is null when it is not found.
    /// </summary>
    public interface IProxyInterface
    {
        string GetDesigntimeDllPath();
        string GetDesigntimeXmlPath();
    }
}

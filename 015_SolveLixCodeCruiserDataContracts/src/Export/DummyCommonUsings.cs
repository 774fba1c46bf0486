/*
 * Supplies an ICommonUsings whose every namespace property returns its own property name, so a
 * namespace selector can be evaluated without real project settings. UsedService resolves
 * namespaces against this instance for equality checks and ToString, so two selectors that point
 * at the same property give the same text.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Export;

public sealed class DummyCommonUsings : ICommonUsings
{
    /// <summary>
    /// Shared instance. The private constructor keeps other code from creating more.
    /// </summary>
    public static ICommonUsings Instance = new DummyCommonUsings();

    // Make constructor private
    private DummyCommonUsings()
    {
    }

    #region ICommonUsings Implementation

    public string CommonMetadata => "CommonMetadata";

    public string WinClientCommonResources => "WinClientCommonResources";

    #region ServerActionServices Implementation

    public string ServerActionServices => "ServerActionServices";

    public string ServerActionServiceInterfaces => "ServerActionServiceInterfaces";

    #endregion ServerActionServices

    #region ClientActionServices Implementation

    public string ClientActionServices => "ClientActionServices";

    public string ClientActionServiceInterfaces => "ClientActionServiceInterfaces";

    #endregion ClientActionServices

    #region ServerGlobalContexts Implementation

    public string ServerGlobalContexts => "ServerGlobalContexts";

    public string ServerGlobalContextInterfaces => "ServerGlobalContextInterfaces";

    #endregion ServerGlobalContexts

    #region ClientGlobalContexts Implementation

    public string ClientGlobalContexts => "ClientGlobalContexts";

    public string ClientGlobalContextInterfaces => "ClientGlobalContextInterfaces";

    #endregion ClientGlobalContexts

    #region Others Implementation

    /// <summary>
    /// Each value here equals its property name, so for example a selector u =&gt; u.FileData
    /// resolves to "FileData".
    /// </summary>
    public string FileData => "FileData";

    public string FileLink => "FileLink";

    public string Entities => "Entities";

    public string EntityKeys => "EntityKeys";

    public string CustomTypes => "CustomTypes";

    public string EnumTypes => "EnumTypes";

    public string Screens => "Screens";

    #endregion Others Implementation

    #endregion ICommonUsings Implementation
}

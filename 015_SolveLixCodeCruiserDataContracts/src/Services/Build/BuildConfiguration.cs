/*
 * Build configurations; Debug is zero, so it is the default.
 */
using SolveLix.CodeCruiser.Data.Contracts.Services.Build;

namespace SolveLix.CodeCruiser.Data.Contracts.Services.Build
{
    public enum BuildConfiguration
    {
        Debug, 
        
        Release
    }
}

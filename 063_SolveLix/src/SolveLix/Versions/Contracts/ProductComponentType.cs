/*
 * Lists the product component kinds; each member carries a fixed Guid, which
 * ProductComponentTypeExtensions.Id reads back by reflection.
 */
namespace SolveLix.Versions.Contracts;

public enum ProductComponentType
{
    [ProductComponentTypeId("{C7B68C90-BB32-418E-AC65-022B94263AAD}")]
    Designer,

    [ProductComponentTypeId("{60070A0A-5792-4A11-8C5D-4A9151C6157B}")]
    Framework,

    [ProductComponentTypeId("{D1F8A533-7BD3-4D23-AEC2-0070909E424F}")]
    Builder,

    [ProductComponentTypeId("{73D0B638-B9FB-48C9-86C4-AB5084F2CA05}")]
    Cloud
}

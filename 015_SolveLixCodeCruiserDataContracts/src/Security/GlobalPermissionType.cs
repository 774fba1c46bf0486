namespace SolveLix.CodeCruiser.Data.Contracts.Security
{
    /// <summary>
    /// Predefined ids of the system global permissions (<see cref="SystemGlobalPermission.PredefinedId"/>);
    /// generated code checks them by number.
    /// </summary>
    public static class GlobalPermissionType
    {
        public const int ModifySolutionSetting = 1;

        public const int ManageReports = 2;
    }
}

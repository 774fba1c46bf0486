/*
 * Pairs a primary property name with a foreign property name to relate screen blocks. Unlike the
 * other descriptors here, it creates no factory.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockRelationDescriptor : IScreenBlockRelationDescriptor
    {
        public ScreenBlockRelationDescriptor(string primaryProperty, string foreignProperty)
        {
            PrimaryProperty = primaryProperty;
            ForeignProperty = foreignProperty;
        }


        public string PrimaryProperty { get; }

        public string ForeignProperty { get; }
    }
}

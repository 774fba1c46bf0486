/*
 * Describes a screen block property by name alone and creates a ScreenBlockPropertyFactory bound
 * to itself.
 */
using SolveLix.CodeCruiser.Services;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal sealed class ScreenBlockPropertyDescriptor : IScreenBlockPropertyDescriptor
    {
        public ScreenBlockPropertyDescriptor(string name)
        {
            Name = name;
            Factory = new ScreenBlockPropertyFactory(this);
        }


        public string Name { get; }

        public IScreenBlockPropertyFactory Factory { get; }
    }
}

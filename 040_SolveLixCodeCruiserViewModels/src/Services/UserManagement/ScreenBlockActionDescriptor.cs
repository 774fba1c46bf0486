/*
 * Serves as the base for screen block actions. Each optional value throws NotSupportedException
 * unless a subclass overrides it, so callers should read only the values that the concrete action
 * kind carries.
 */
using SolveLix.CodeCruiser.Services;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Services.UserManagement
{
    internal abstract class ScreenBlockActionDescriptor : IScreenBlockActionDescriptor
    {
        public abstract IScreenBlockActionFactory Factory { get; }


        public virtual string Wizard => throw new NotSupportedException();

        public virtual string DataSource => throw new NotSupportedException();

        public virtual string From => throw new NotSupportedException();

        public virtual string To => throw new NotSupportedException();
    }
}

/*
 * Base for renderers that build controls from screen settings. The concrete data-block Create
 * picks the grid or details factory by content type and casts the content to match. When a
 * custom-area view model is supplied, it passes the built control to CreateCustomArea. Subclasses
 * supply the per-type factories and the screen, split, grid, tab and functional-container
 * controls.
 */
using System;

using BusinessFramework.Client.Contracts.Screens.Render.Controls;
using BusinessFramework.Contracts.GuiSettings.Screens;
using BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks;

namespace BusinessFramework.Client.Contracts.Screens.Render
{
    public abstract class BaseControlRender : IControlRender
    {
        protected abstract IDataBlockControl CreateGridDataBlock(DataBlock settings, GridDataBlockContent content);

        protected abstract IDataBlockControl CreateDetailsDataBlock(DataBlock settings, DetailsDataBlockContent content);

        public IDataBlockControl Create(DataBlock settings, object customAreaViewModel)
        {
            IDataBlockControl result;
            // Only Grid and Details are handled; any other content type throws
            // ArgumentOutOfRangeException before a control is built.
            switch (settings.Content.Type)
            {
                case DataBlockContentType.Grid:
                    result = CreateGridDataBlock(settings, (GridDataBlockContent) settings.Content);
                    break;
                case DataBlockContentType.Details:
                    result = CreateDetailsDataBlock(settings, (DetailsDataBlockContent) settings.Content);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // With a custom area, the caller gets whatever CreateCustomArea returns, not the raw
            // result. The base version throws NotImplementedException, so a subclass that receives
            // such view models must override it.
            if (customAreaViewModel != null)
                return CreateCustomArea(result, customAreaViewModel);

            return result;
        }

        public virtual IDataBlockControl CreateCustomArea(IDataBlockControl result, object customAreaViewModel)
        {
            throw new NotImplementedException();
        }

        public abstract IScreenControl Create(Screen settings);
        public abstract ISplitContainerControl Create(SplitContainer settings);
        public abstract IGridLayoutControl Create(GridLayout settings);
        public abstract ITabLayoutControl Create(TabLayout settings);
        public abstract ITabControl Create(Tab settings);
        
        public abstract IFunctionalContainer CreateFunctionalContainer(bool toolbar, bool quickFilter);
    }
}

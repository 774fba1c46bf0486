/*
 * Reports that an item of one screen item type cannot be a child of a parent of another type.
 */
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using System;

namespace SolveLix.CodeCruiser.Data.Screens {
    [Serializable]
    public sealed class UnsupportedScreenItemTypeException : Exception {
        public UnsupportedScreenItemTypeException(ScreenItemType item, ScreenItemType parent)
            : base($"Unsupported child {item} for parent {parent}")
        {
        }
    }
}

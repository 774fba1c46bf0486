/*
 * Maps a resource group to its relative folder under "Resources/". For example, Images gives
 * "Resources/Images" and Strings gives "Resources/Resx".
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Resources;

namespace SolveLix.CodeCruiser.Data.Serialization;

public static class SerializationHelper
{
    public static string GetResourceSubFolder(ResourceGroup group)
    {
        // None and any undefined value throw ArgumentOutOfRangeException.
        var subFolder = group switch
        {
            ResourceGroup.Strings => "Resx",
            ResourceGroup.Images => "Images",
            ResourceGroup.Icons => "Icons",
            ResourceGroup.Misc => "Misc",
            ResourceGroup.None => throw new ArgumentOutOfRangeException(),
            _ => throw new ArgumentOutOfRangeException()
        };

        return "Resources/" + subFolder;
    }
}

/*
 * Resolves a dotted placeholder path such as "Customer.Name" against a data object by walking its
 * properties, and falls back to a global context lookup for two-part paths. The first pass follows
 * navigation properties through the type manager. If that pass fails, or the last property must be
 * a plain value and is not, a matching global context property is tried before the error is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.FieldExtraction;

using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

sealed class PlaceHolderExtractor : IPlaceHolderExtractor
{
    public const char Separator = '.';

    #region IPlaceHolderExtractor Implementation

    public PlaceHolderExtractResult Extract(
        IDataObject obj,
        IEnumerable<IGlobalContext> contexts,
        IDataTypeManager typesManager,
        string path,
        bool checkLastForPlainProperty)
    {
        var parts = path.Split(Separator);
        PlaceHolderExtractResult error = null;
        var current = obj;
        var properties = new List<IDataObjectProperty>(parts.Length);
        IDataObjectProperty property = null;

        foreach (var part in parts)
        {
            // The previous part's property decides where the current part is looked up. Single
            // navigations move current to their target entity, while plain and collection
            // properties cannot be walked through and record an error.
            if (property != null)
            {
                switch (property.FieldType)
                {
                    case EntityFieldType.NavigationParent:
                    case EntityFieldType.NavigationChildSingle:
                        current = (IDataObject)typesManager.ResolveMemberTypeEntity(property);
                        break;
                    case EntityFieldType.Plain:
                        error = new PlaceHolderExtractResult(
                            path,
                            string.Format(Resources.FieldExtract_ValuePropertyInMiddleOfPath, property.Name, current.Name, path));
                        break;
                    case EntityFieldType.NavigationChildCollection:
                        error = new PlaceHolderExtractResult(
                            path,
                            string.Format(Resources.FieldExtract_CollectionPropertyInMiddleOfPath, property.Name, current.Name, path));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Example: for "Customer.Name" the first pass finds Customer on obj, and the next pass
            // resolves Customer to its entity and finds Name there, giving [Customer, Name]. A
            // null current, which comes from an unresolved navigation target, produces the global
            // context message instead of the field message.
            property = current?.Properties.FirstOrDefault(p => p.Name == part);

            if (property == null)
            {
                error = current != null
                            ? new PlaceHolderExtractResult(
                                path,
                                string.Format(
                                    Resources.FieldExtract_NotFound,
                                    part,
                                    current.Name))
                            : new PlaceHolderExtractResult(
                                path,
                                string.Format(
                                    Resources.GlobalContextExtract_NotFound,
                                    part,
                                    path));
                break;
            }

            properties.Add(property);
        }

        if (error == null)
        {
            // Reached only when at least one property was added, because a missing first part sets
            // an error. With checkLastForPlainProperty set, a path that ends on a navigation is
            // rejected.
            if (checkLastForPlainProperty && properties.Last().FieldType != EntityFieldType.Plain)
            {
                error = new PlaceHolderExtractResult(path, string.Format(Resources.ExpressionError_FieldNotValueType, path));
            }
            else
            {
                return new PlaceHolderExtractResult(path, properties.ToArray());
            }
        }

        // Only paths shaped like "Context.Property" get the fallback. A matching context property
        // replaces any earlier error; otherwise the data object error is returned.
        if (parts.Length == 2)
        {
            var gcontext = contexts.FirstOrDefault(c => c.Name == parts[0]);
            var gcproperty = gcontext?.Properties.FirstOrDefault(p => p.Name == parts[1]);

            if (gcproperty != null)
            {
                return new PlaceHolderExtractResult(path, gcontext, gcproperty);
            }
        }

        return error;
    }

    #endregion IPlaceHolderExtractor Implementation
}

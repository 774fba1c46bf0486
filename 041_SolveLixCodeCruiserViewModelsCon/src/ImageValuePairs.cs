/*
 * Builds the image and display-name pairs for relation types once and shares them through
 * Instance. The array is built lazily on first read of RelationTypes and reused after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Contracts
{
   public class ImageValuePairs
   {
      public static readonly ImageValuePairs Instance = new ImageValuePairs();
      /// <summary>
      /// Lazy defers building the array until first access and then caches it, so each instance
      /// returns the same array from every read.
      /// </summary>
      private readonly Lazy<ImageValuePair<RelationType>[]> _relationType;
      public ImageValuePairs()
      {
         _relationType = new Lazy<ImageValuePair<RelationType>[]>(() => GetRelationType().ToArray());
      }

      public ImageValuePair<RelationType>[] RelationTypes => _relationType.Value;
      /// <summary>
      /// Yield order sets array order, OneToMany first, then OneToOne; each image name is given the
      /// Explorer group's full name, and each display name is a key into Properties.Resources.
      /// </summary>
      private IEnumerable<ImageValuePair<RelationType>> GetRelationType()
      {
         var factory = new ImageValuePairFactory<RelationType, Properties.Resources>(image => ImageGroups.Explorer.GetFullName(image));

         yield return factory.Create(RelationType.OneToMany, "data-object-relation-one-to-many", "RelationType_OneToMany");
         yield return factory.Create(RelationType.OneToOne, "data-object-relation-one-to-one", "RelationType_OneToOne");
      }
   }
}

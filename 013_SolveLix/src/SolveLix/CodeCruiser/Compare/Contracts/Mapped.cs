/*
 * Pairs database objects with their solution tree items. Mapped holds one pair, MappedEntity adds
 * an entity's mapped fields and indexes, and MappedDatabaseSchema groups entities with relation
 * pairs. The solution side may be null, and ToString then prints "<null>" for it.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Data.Contracts;
using SolveLix.Database.Contracts.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using Relation = SolveLix.CodeCruiser.Data.Contracts.Common.RelationType;

namespace SolveLix.CodeCruiser.Compare.Contracts;

public class Mapped
{
  private readonly ITreeItemModel _solutionObject;

  public Mapped(IDatabaseObject databaseObject, ITreeItemModel solutionObject)
  {
    DatabaseObject = databaseObject;
    _solutionObject = solutionObject;
  }

  public IDatabaseObject DatabaseObject { get; private set; }
  public ITreeItemModel SolutionObject => _solutionObject;

  public override string ToString()
    => $"DB: {DatabaseObject}, Entity: {(_solutionObject == null ? "<null>" : _solutionObject.ToString())}";
}

public class MappedDatabaseSchema
{
  public MappedDatabaseSchema(IReadOnlyCollection<MappedEntity> objects, IReadOnlyCollection<Mapped> relations)
  {
    Objects = objects;
    // A null relation list becomes an empty array, while Objects is stored as passed in, with no
    // null check.
    Relations = relations ?? Array.Empty<Mapped>();
  }

  public IReadOnlyCollection<MappedEntity> Objects { get; private set; }
  public IReadOnlyCollection<Mapped> Relations { get; private set; }
}

public class MappedEntity : Mapped
{
  public MappedEntity(IDatabaseObject databaseObject, ITreeItemModel solutionObject, IEnumerable<Mapped> fields, IEnumerable<Mapped> indexes)
    : base(databaseObject, solutionObject)
  {
    // Fields and indexes are copied into arrays, so later changes to the source sequences don't
    // show here; null yields an empty array.
    Fields = fields == null ? Array.Empty<Mapped>() : fields.ToArray();
    Indexes = indexes == null ? Array.Empty<Mapped>() : indexes.ToArray();
  }

  public IReadOnlyCollection<Mapped> Fields { get; private set; }
  public IReadOnlyCollection<Mapped> Indexes { get; private set; }
}

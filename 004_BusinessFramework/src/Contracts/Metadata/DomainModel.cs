/*
 * Metadata contracts for domain objects and their properties, each with an integer key, a name and
 * a system-defined flag. A dictionary finds objects by CLR type, key or name, and properties by
 * key. The generic pair ties an object type to its property type, so a property's Object returns
 * the concrete object.
 */
using System;
using System.Collections.Generic;

namespace BusinessFramework.Contracts.Metadata;

public interface IDomainInfo
{
    int MetadataKey { get;}
    string MetadataName { get; }
    bool IsSystemDefined { get;}
}

public interface IDomainMetadataDictionary
{
	IDomainObjectInfo GetObject(Type type);
	IDomainObjectInfo GetObject(int key);
	IDomainObjectInfo GetObject(string name);
	IDomainPropertyInfo GetProperty(int key);
}

public interface IDomainObjectInfo : IDomainInfo
{

}

public interface IDomainObject <TObj, out TProperty> : IDomainObjectInfo
	where TObj : IDomainObject<TObj, TProperty>
	where TProperty : IDomainProperty<TObj,TProperty>
{
	IReadOnlyCollection<TProperty> Properties { get; }
	TProperty GetProperty(string name);
}


public interface IDomainPropertyInfo : IDomainInfo
{
    bool IsFileLinkIdField { get; }
}

public interface IDomainProperty <out TObj, TProperty> : IDomainPropertyInfo
	where TObj : IDomainObject<TObj, TProperty>
	where TProperty : IDomainProperty<TObj, TProperty>
{
	TObj Object { get; }
}

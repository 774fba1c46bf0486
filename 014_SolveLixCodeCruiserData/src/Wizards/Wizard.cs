/*
 * Holds a wizard definition: a tree-item model type, an ordered list of items with an optional
 * welcome page first and finish page last, parameters with counter-based unique indices, and
 * default inputs. New items go through the Add and Insert overrides, which keep an existing finish
 * page at the end. For JSON, BeforeJsonSerialization stores the model as a data-type handle and
 * passes a shared WizardJsonSerializationContext to the wizard and its default inputs.
 * AfterJsonDeserialization resolves the handle back into Model and then does the same for the
 * wizard and its inputs, and CleanUp resets the handle. The link helpers combine parameter links
 * with model member links for expressions and filter serialization.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.DataFilter;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;
using JetBrains.Annotations;


#endregion

namespace SolveLix.CodeCruiser.Data.Wizards;

[Serializable]
public sealed class Wizard :
  WizardItemOwner,
  IWizard,
  ICustomJsonSerializable<Module>,
  IParametersHolder
{
  /// <summary>
  /// Filled from _dataObject by MoveToModelBackCompatibility and from ModelTypeForSerialization by
  /// AfterJsonDeserialization.
  /// </summary>
  private ITreeItemTypeDefinition
    _model; // it's the responsibility of any property or methods requiring the model to check if it's empty

  /// <summary>
  /// Created on first access through DefaultInputs.
  /// </summary>
  private List<IInput> _defaultInputs;

  /// <summary>
  ///   Index of last parameter created through user interface.
  ///   Don't use this index when creating parameter via code.
  ///   It's normal to have parameters with same index value.
  /// </summary>
  private int _nextParametersUniqueIndex;

  private ResImagePackLink _imageLink;
  private bool _excludeFromExport;

  [Obsolete("Back compatibility")]
  private SolveLix.CodeCruiser.Data.Contracts.DataObjects.IDataObject _dataObject;

  /// <summary>
  /// Moves the legacy data object into _model and clears it, so a second call changes nothing; when
  /// there is no legacy object, _model is left as it is.
  /// </summary>
  internal void MoveToModelBackCompatibility()
  {
    // Restore back compatibility with old model, it will be later set
    if( _dataObject != null )
    {
      _model = _dataObject;
      _dataObject = null;
    }
  }

  [UsedImplicitly]
  [JsonConstructor]
  internal Wizard()
  {
  }

  public Wizard( ITreeItemTypeDefinition model )
  {
    _model = model;
  }

  /// <summary>
  /// Shares the model reference, copies the index counter and image link, and fills a new list with
  /// the Clone of each parameter. _parametersList is not copied, so the clone builds its own
  /// wrapper over its own list.
  /// </summary>
  public Wizard( Wizard origin )
    : base( origin )
  {
    // Clone classic doesn't work for the root wizard item types
    _model = origin.Model;

    _nextParametersUniqueIndex = origin._nextParametersUniqueIndex;

    _imageLink         = origin._imageLink;

    if( origin._parameters != null )
      _parameters = origin._parameters.Select( p => p.Clone() ).ToList();
  }

  /// <summary>
  /// Written before every other property (order -1), set only while serializing, and reset to
  /// DataTypeHandle.Empty by CleanUp.
  /// </summary>
  [field: NonSerialized]
  [JsonPropertyOrder( -1 )]
  [JsonPropertyName( "$datatype" )]
  [JsonInclude]
  internal DataTypeHandle ModelTypeForSerialization { get; set; }

  #region IWizard implementation

  [JsonPropertyOrder( -1 )]
  [JsonPropertyName( "img" )]
  public ResImagePackLink ImageLink
  {
    get => _imageLink;
    set => _imageLink = value;
  }

  [JsonPropertyName( "exclude" )]
  public bool ExcludeFromExport
  {
    get => _excludeFromExport;
    set => _excludeFromExport = value;
  }

  #region Serialization

  [JsonPropertyOrder( 8 )]
  [JsonPropertyName( "params" )]
  [ListAsObjectJsonConverter( typeof(WizardParameter) )]
  [JsonInclude]
  internal List<WizardParameter> ParametersForSerialization
  {
    get => _parameters.NullIfEmpty();
    // Adds through the Parameters wrapper rather than straight into _parameters.
    set => Parameters.AddRange( value );
  }

  // Because _defaultInputs is polymorphic collection, on deserialization items are keep inside
  // a list for kind of type. This allows to add defined kinds of objects, but prevent adding of others.
  // By adding [ListAsObjectJsonConverterAttribute] attribute to this deserializable property, we just re-route
  // all adding operations to a polymorphic collection. In fact, this work is already done by Item[i] setter,
  // and we could considered this only added only for readability.
  [JsonPropertyName( "defaults" )]
  [JsonPropertyOrder( 8 )]
  [ListAsObjectJsonConverter( typeof(Actions.Inputs.Input) )]
  [JsonIgnore( Condition = JsonIgnoreCondition.WhenWritingDefault )]
  [JsonInclude]
  internal List<Actions.Inputs.Input> WizardDefaultsForSerialization
  {
    get => _defaultInputs.GetInputsForSerialization(Contracts.Link.LinkType.Field);
    set => DefaultInputs.AddRange( value.HandleInputsAfterSerialization(Contracts.Link.LinkType.Field) );
  }

  [JsonPropertyOrder( 9 )]
  [JsonPropertyName( "welcome" )]
  public WelcomeWizardPage WelcomePage
  {
    // ReSharper disable once PossibleMultipleEnumeration
    get => Items.OfType<WelcomeWizardPage>().FirstOrDefault();
    // A non-null value is inserted at position 0 and an existing welcome page is not removed; the
    // getter returns the first one found. Null removes the first welcome page, if any.
    set
    {
      if( value != null )
        Items.Insert( 0, value );
      else
      {
        var item = WelcomePage;
        if( item != null )
          Items.Remove( item );
      }
    }
  }

  [JsonPropertyOrder( 11 )]
  [JsonPropertyName( "finish" )]
  [JsonInclude]
  public FinishWizardPage FinishPage
  {
    get => Pages.OfType<FinishWizardPage>().FirstOrDefault();
    // A non-null value is placed at position Items.Count, the end of the list. Null removes the
    // current finish page, if there is one.
    internal set
    {
      if( value != null )
        Items.Insert( Items.Count, value );
      else
      {
        var item = FinishPage;
        if( item != null )
          Items.Remove( item );
      }
    }
  }

  #endregion

  #region Codegen

  // Purepascal is used for file names and classes
  [JsonIgnore]
  public string CodeName
    => Name.ToPascalCase();

  /// <summary>
  /// For a CodeName of "Order" this gives "OrderInitialization".
  /// </summary>
  [JsonIgnore]
  public string InitializationClassName
    => $"{CodeName}Initialization";

  [JsonIgnore]
  public string InitializationCodeBehindClassName
    => $"{CodeName}CodeBehindInitialization";

  [JsonIgnore]
  public ITreeItemTypeDefinition Model
  {
    get => _model;
    set => _model = value;
  }

  ITypeDefinition IWizard.Model
    => Model;

  /// <summary>
  /// Creates the list on first use, so callers never get null.
  /// </summary>
  [JsonIgnore]
  public List<IInput> DefaultInputs
    => _defaultInputs ?? ( _defaultInputs = new List<IInput>() );

  IReadOnlyCollection<IInput> IWizard.DefaultInputs
    => DefaultInputs;

  #endregion

  #region Parameter

  private List<WizardParameter> ParametersColl
    => _parameters ?? ( _parameters = new List<WizardParameter>() );

  [JsonIgnore]
  public AdvList<WizardParameter> Parameters
  {
    get
    {
      // Built once and cached; the field is NonSerialized. AddNewParameter is its add callback, so
      // parameters added through the wrapper get a fresh UniqueIndex.
      return _parametersList ??= new AdvList<WizardParameter>( ParametersColl,
        AddNewParameter, null, null, null, null, null );
    }
  }

  [NonSerialized]
  private AdvList<WizardParameter> _parametersList;

  private List<WizardParameter> _parameters;

  [JsonIgnore]
  public string ParametersCodeName
    => $"{CodeName}Parameters";

  /// <summary>
  /// Always true, whatever the number of parameters.
  /// </summary>
  [JsonIgnore]
  public bool HasParameters
    => true;

  [JsonIgnore]
  public bool HasWelcomePage
    => WelcomePage != null;

  [JsonIgnore]
  public bool HasFinishPage
    => FinishPage != null;

  IReadOnlyCollection<IWizardParameter> IWizard.Parameters
    => Parameters;

  /// <summary>
  /// Returning true lets the add go ahead once the index has been set.
  /// </summary>
  private bool AddNewParameter( WizardParameter wizardParameter )
  {
    wizardParameter.UniqueIndex = NextUniqueParameterIndex();
    return true;
  }

  /// <summary>
  /// With a finish page present, the item goes just before the last element, so the finish page
  /// stays last. For example, [welcome, page, finish] has Count 3, the insert is at 2, and the
  /// result is [welcome, page, item, finish]. This relies on the finish page being the last
  /// element.
  /// </summary>
  protected override void Add( IWizardItem item, IList<IWizardItem> list )
  {
    if( HasFinishPage )
      list.Insert( list.Count - 1, item );
    else
    {
      base.Add( item, list );
    }
  }

  /// <summary>
  /// Clamps the index so nothing lands after the finish page. With Count 3, a requested index of 5
  /// becomes 2.
  /// </summary>
  protected override void Insert( int index, IWizardItem item, IList<IWizardItem> list )
  {
    if( HasFinishPage )
      index = Math.Min( index, list.Count - 1 );

    base.Insert( index, item, list );
  }

  /// <summary>
  /// Pre-increment: with the counter at 0, the next parameter gets index 1.
  /// </summary>
  private int NextUniqueParameterIndex()
    => ++_nextParametersUniqueIndex;

  /// <summary>
  ///   This method should be used for example, after restoring a serialized wizard definition,
  ///   in order to keep continuity in the name of newly crated parameters on the UI.
  /// </summary>
  public void RestoreUniqueParameterIndexCounter()
  {
    // Sets the counter to the highest index in use, so the next UI-created parameter gets one
    // more. For indices 2 and 7 the counter becomes 7 and the next index is 8. With no parameters
    // it becomes 0 and the next index is 1.
    _nextParametersUniqueIndex = Parameters.Any()
      ? Parameters.Max( p => p.UniqueIndex )
      : 0;
  }

  /// <summary>
  /// Default inputs come first. Union drops parameter-derived inputs that are equal to ones already
  /// listed.
  /// </summary>
  public IEnumerable<IInput> GetInitializationInputs()
    => DefaultInputs.Union( GetParameterDefaults() );

  private IEnumerable<IInput> GetParameterDefaults()
    => // When seeding inputs from wizard default parameter values, we always consider them as derived inputs
      Parameters.Where( p => p.HasDefaultValue ).Select( parameter
        => new Actions.Inputs.Input( parameter, parameter.DefaultValue, false ) );

  #endregion

  #endregion

  public Wizard Clone()
    => new Wizard( this );

  /// <summary>
  ///   All member owned by the wizard that could be set at a given moment in the flow.
  /// </summary>
  /// <param name="addModelFields"></param>
  public IReadOnlyCollection<ExpressionLink>
    GetLeftMembers( bool addModelFields = true )
  {
    // Wizard parameter links come first, then, if requested, the model's property member links,
    // with duplicates removed by Union.
    IEnumerable<TypedExpressionLink> list =
      Links.GetWizardParametersLinks( this, WinClientNameHandler.Instance );

    if( addModelFields )
      list = list
        .Union( Links.GetPropertyMemberLinks( Model ) );

    return list.ToList();
  }

  /// <summary>
  ///   All member from which we could fecth field value
  /// </summary>
  /// <param name="addModelFields"></param>
  /// <returns></returns>
  public IEnumerable<TypedExpressionLink> GetRightLinks( bool addModelFields = false )
  {
    // Unlike GetLeftMembers, model property members are excluded by default. The result is a lazy
    // sequence that is evaluated again on each enumeration.
    IEnumerable<TypedExpressionLink> links = Links
      .GetOriginFieldLinks( Model )
      .Union( Links.GetWizardParametersLinks( this, WinClientNameHandler.Instance ) );

    if( addModelFields )
      links = links.Union( Links.GetPropertyMemberLinks( Model ) );

    return links;
  }

  internal FilterJsonSerializationContext GetFilterSetSerializationContext( Module context,
    LinkContext search, LinkContext filter )
  {
    Func<string, ExpressionLink> left  = GetFilterSetSerializationContext_LeftOperandHandler( search, filter );
    Func<string, ExpressionLink> right = GetFilterSetSerializationContext_RightOperandLinkHandler( search, filter );

    // Pairs the types manager with the two operand resolvers and an enum-member constant resolver
    // built from the module.
    return new FilterJsonSerializationContext(
      context.GetTypesManager(), left, right,
      EnumMemberGuidSerialization.CreateTryResolveEnumMemberConstant( context ) );
  }

  public Func<string, ExpressionLink>
    GetFilterSetSerializationContext_RightOperandLinkHandler( LinkContext search, LinkContext filter )
  {
    // Uses the same composition as the left operand handler: model property member links combined
    // with wizard parameter links.
    return Links.WizardParameters(
      Links.PropertyMemberLinks( Model, null, null, search, filter ),
      null, this, null, search, filter );
  }

  public Func<string, ExpressionLink>
    GetFilterSetSerializationContext_LeftOperandHandler( LinkContext search, LinkContext filter )
  {
    return Links.WizardParameters(
      Links.PropertyMemberLinks( Model, null, null, search, filter ),
      null, this, null, search, filter );
  }

  #region ICustomJsonSerializable

  void ICustomJsonSerializable<Module>.BeforeJsonSerialization( Module context )
  {
    IDataTypeManager datatypeManager = context.GetTypesManager();
    // The model's data type is stored as a handle so that deserialization can find the type again
    // through the module's types manager.
    ModelTypeForSerialization = datatypeManager.GetHandle(Model.DataType, false, false );

    WizardJsonSerializationContext wizardJsonSerializationContext =
      new WizardJsonSerializationContext( this, context );

    ( (ICustomJsonSerializable<WizardJsonSerializationContext>)this )
      .BeforeJsonSerialization( wizardJsonSerializationContext );

    // Each default input that supports input serialization is prepared with the same context
    // object as the wizard.
    foreach( ICustomJsonSerializable<Actions.Serialization.IInputJsonSerializationContext> input
      in DefaultInputs.OfType<ICustomJsonSerializable<Actions.Serialization.IInputJsonSerializationContext>>() )
      input.BeforeJsonSerialization( wizardJsonSerializationContext );
  }

  void ICustomJsonSerializable<Module>.AfterJsonDeserialization( Module context,
    System.Text.Json.JsonSerializerOptions options )
  {
    IDataTypeManager datatypeManager = context.GetTypesManager();
    // Model must be restored first, because the wizard and input hooks below may need it. The
    // handle has to resolve to an ITreeItemDataType, or the cast throws.
    Model = ( (ITreeItemDataType)datatypeManager.GetDataType( ModelTypeForSerialization ) ).Definition;

    WizardJsonSerializationContext wizardJsonSerializationContext =
      new WizardJsonSerializationContext( this, context );

    ( (ICustomJsonSerializable<WizardJsonSerializationContext>)this )
      .AfterJsonDeserialization( wizardJsonSerializationContext, options );

    foreach( ICustomJsonSerializable<Actions.Serialization.IInputJsonSerializationContext> input
      in DefaultInputs.OfType<ICustomJsonSerializable<Actions.Serialization.IInputJsonSerializationContext>>() )
      input.AfterJsonDeserialization( wizardJsonSerializationContext, options );
  }

  void ICustomJsonSerializable<Module>.CleanUp()
  {
    // Clears the handle that was set only for serialization, then runs the wizard-level and
    // input-level cleanups.
    ModelTypeForSerialization = DataTypeHandle.Empty;

    ( (ICustomJsonSerializable<WizardJsonSerializationContext>)this ).CleanUp();

    foreach( ICustomJsonSerializable<Actions.Serialization.IInputJsonSerializationContext> input
      in DefaultInputs.OfType<ICustomJsonSerializable<Actions.Serialization.IInputJsonSerializationContext>>() )
      input.CleanUp();
  }

  #endregion

  #region IParametersHolder Members

  int IParametersHolder.GetParameterIndex( IInputMember inputMember )
  {
    // Returns the position in the backing list, or -1 if the parameter is not in it. Any member
    // that is not a WizardParameter throws ArgumentOutOfRangeException.
    return inputMember is WizardParameter wizardParameter
      ? ParametersColl.IndexOf( wizardParameter )
      : throw new ArgumentOutOfRangeException( nameof(inputMember) );
  }

  #endregion
}

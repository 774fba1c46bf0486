/*
 * Root of the business-object chain, holding only a Name that the copy constructor takes over from
 * another instance.
 */
using System.Diagnostics;
namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base
{
  [System.Diagnostics.DebuggerDisplay( "Name = {Name}" )]
  public class TopBindableObject
  {
    public TopBindableObject()
        : base()
    {
    }

    public TopBindableObject( TopBindableObject origin )
        : base()
    {
      _name = origin._name;
    }

    [DebuggerBrowsableAttribute( DebuggerBrowsableState.Never )]
    private string _name;
    public virtual string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// Returns its argument unchanged; derived classes may override it to normalize.
    /// </summary>
    public virtual string GetNormalizedName(string originalName)
    {
      return originalName;
    }
  }
}

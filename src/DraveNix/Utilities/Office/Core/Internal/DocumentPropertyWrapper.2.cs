/*
 * Adapts any late-bound object to the typed DocumentProperty interface by forwarding each member
 * to it through dynamic dispatch. Members are resolved only when accessed, so a missing member
 * fails at that call.
 */
using Microsoft.CSharp.RuntimeBinder;

namespace DraveNix.Utilities.Office.Core.Internal
{
  /// <exclude/>
  internal class DocumentPropertyWrapper: Microsoft.Office.Core.DocumentProperty
  {
    /// <summary>
    /// Target of every forwarded call; it is not checked for null, so a null owner fails on first
    /// member access.
    /// </summary>
    private object owner;
    public DocumentPropertyWrapper(object owner)
    {
      this.owner = owner;
    }
    public dynamic Application
    {
      get { return ((dynamic)owner).Application; }
    }
    public int Creator
    {
      get { return ((dynamic)owner).Creator; }
    }
    public string LinkSource
    {
      get { return ((dynamic)owner).LinkSource; }
      set { ((dynamic)owner).LinkSource = value; }
    }
    public bool LinkToContent
    {
      get { return ((dynamic)owner).LinkToContent; }
      set { ((dynamic)owner).LinkToContent = value; }
    }
    public string Name
    {
      get { return ((dynamic)owner).Name; }
      set { ((dynamic)owner).Name = value; }
    }
    public dynamic Parent
    {
      get { return ((dynamic)owner).Parent; }
    }
    public Microsoft.Office.Core.MsoDocProperties Type
    {
      // The setter hands the underlying object the enum's int value, and the getter casts whatever
      // it returns back to the enum.
      get { return (Microsoft.Office.Core.MsoDocProperties)((dynamic)owner).Type; }
      set { ((dynamic)owner).Type = (int)value; }
    }
    public dynamic Value
    {
      get { return ((dynamic)owner).Value; }
      set { ((dynamic)owner).Value = value; }
    }
    public void Delete()
    {
      ((dynamic)owner).Delete();
    }
  }
}

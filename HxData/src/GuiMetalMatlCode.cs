/*
 * Wraps a metal material code for display and picks its label from one static engineering standard
 * shared by all wrappers. Setting that standard raises a private static event. Each wrapper
 * subscribes to it in its constructor and responds by raising PropertyChanged on itself, so bound
 * views re-read the label. Equality, hashing and the conversions defer to the wrapped code, while
 * ordering and ToString use the label. Dispose has to be called to unsubscribe, because otherwise
 * the static event holds a reference to every wrapper.
 */
using System;
using System.ComponentModel;
using HxData.Model;

/// <summary>
/// Wraps a metal material code and labels it according to the current engineering standard.
/// </summary>
public partial class GuiMetalMatlCode : INotifyPropertyChanged, IComparable, IDisposable, IDefaultable
{
  private static EngineeringStandard engineeringStandard = null;
  private MetalMatlCode metalMatlCode;

  private static event StandardChangedHandler StandardChanged;

  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// Wraps the code and follows the engineering standard until disposed.
  /// </summary>
  public GuiMetalMatlCode(MetalMatlCode metalMatlCode)
  {
    MetalMatlCode = metalMatlCode;
    StandardChanged += new StandardChangedHandler(OnEngineeringStandardChanged);
  }

  internal static EngineeringStandard EngineeringStandard
  {
    get
    {
      return engineeringStandard;
    }
    set
    {
      // Assigning the standard that is already current raises nothing.
      if (engineeringStandard != value)
      {
        engineeringStandard = value;
        OnStandardChanged(EventArgs.Empty);
      }
    }
  }

  private static void OnStandardChanged(EventArgs e)
  {
    // The handler is copied to a local so that an unsubscribe between the null check and the call
    // cannot leave a null delegate.
    StandardChangedHandler handler = StandardChanged;
    if (handler != null)
      handler(e);
  }

  public MetalMatlCode MetalMatlCode
  {
    get
    {
      return metalMatlCode;
    }
    private set
    {
      metalMatlCode = value;
    }
  }

  public virtual string defaultLabel
  {
    get
    {
      // With no standard set, or when IsCodeDefined is true, the code's own default label is
      // shown; otherwise the label for the current standard is used.
      if (EngineeringStandard == null || IsCodeDefined)
        return MetalMatlCode.defaultLabel;
      return MetalMatlCode.GetLabel(EngineeringStandard);
    }
  }

  public virtual int code
  {
    get
    {
      return MetalMatlCode.code;
    }
  }

  private void OnEngineeringStandardChanged(EventArgs e)
  {
    this.RaisePropertyChanged(StringTable.GetText2(35214));
  }

  public static implicit operator MetalMatlCode(GuiMetalMatlCode guiMetalMatlCode)
  {
    return guiMetalMatlCode.MetalMatlCode;
  }

  /// <summary>
  /// Each implicit conversion builds a new wrapper that subscribes to the static event and stays
  /// subscribed until it is disposed.
  /// </summary>
  public static implicit operator GuiMetalMatlCode(MetalMatlCode metalMatlCode)
  {
    return new GuiMetalMatlCode(metalMatlCode);
  }

  public override bool Equals(object obj)
  {
    // Another wrapper is unwrapped before the comparison; any other object, including a raw
    // MetalMatlCode, goes to the wrapped code's Equals.
    if (obj is GuiMetalMatlCode)
      return MetalMatlCode.Equals((obj as GuiMetalMatlCode).MetalMatlCode);
    return MetalMatlCode.Equals(obj);
  }

  public override int GetHashCode()
  {
    return MetalMatlCode.GetHashCode();
  }

  public override string ToString()
  {
    return defaultLabel.ToString();
  }

  public int CompareTo(object obj)
  {
    // Throws when obj is null or is not a GuiMetalMatlCode, because the as cast then yields null.
    return defaultLabel.CompareTo((obj as GuiMetalMatlCode).defaultLabel);
  }

  public bool IsCodeDefined
  {
    get
    {
      return DefaultChecks.IsDefaultCode(MetalMatlCode);
    }
  }

  /// <summary>
  /// The IValidatable name of IsCodeDefined: true for the default (none chosen) entry.
  /// </summary>
  public bool IsValid
  {
    get { return IsCodeDefined; }
  }

  protected void RaisePropertyChanged(string propertyName)
  {
    PropertyChangedEventHandler handler = PropertyChanged;
    if (handler != null)
      handler(this, new PropertyChangedEventArgs(propertyName));
  }

  public void Dispose()
  {
    // A new delegate for the same method and target removes the one added in the constructor,
    // because delegate equality compares the target and the method.
    StandardChanged -= new StandardChangedHandler(OnEngineeringStandardChanged);
  }

  private delegate void StandardChangedHandler(EventArgs e);
}

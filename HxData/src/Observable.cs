using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

/// <summary>
/// A component that sends notifications to its listeners when its state changes.
/// </summary>
public partial class ObservableComponent : Component, ISelectable {
  private bool _isModified;
  private IContainer _components;
  private bool _enabled = true;
  private EventHandler<ComponentEventArgs> _changed; // The EventHandler behind DataChanged

  public ObservableComponent() {
    _components = new Container();
  }

  public ObservableComponent(IContainer container) : this() {
    container.Add(this);
  }

  protected override void Dispose(bool disposing) {
    if (disposing && _components != null)
      _components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Gets or sets whether this component is enabled; raises <see cref="StateChanged2"/>
  /// when the value changes.
  /// </summary>
  [DefaultValue(true)]
  public bool Enabled {
    get { return _enabled; }
    set {
      if (_enabled == value)
        return;
      _enabled = value;
      // This uses the same local copy as Refresh. Assigning the current value raises nothing.
      EventHandler handler = StateChanged2;
      if (handler != null)
        handler(this, EventArgs.Empty);
    }
  }

  public event EventHandler StateChanged2;

  /// <summary>
  /// Causes this <see cref="ObservableComponent"/> to raise its <see cref="DataChanged"/> event.
  /// </summary>
  public void Refresh() {
    // The local copy means a listener leaving on another thread between the null check and the
    // call cannot cause a null reference.
    EventHandler<ComponentEventArgs> handler = _changed;
    if (handler != null)
      handler(this, new ComponentEventArgs());
  }

  public event EventHandler<ComponentEventArgs> DataChanged {
    add {
      EventHandler<ComponentEventArgs> handler;
      EventHandler<ComponentEventArgs> original = _changed;
      // Lock-free subscribe. If another thread replaced _changed after it was read,
      // CompareExchange returns that newer value and the loop retries, so no concurrent
      // subscription is lost.
      do {
        handler = original;
        EventHandler<ComponentEventArgs> newhandler = (EventHandler<ComponentEventArgs>)Delegate.Combine(
          original, value);
        original = System.Threading.Interlocked.CompareExchange(
          ref _changed, newhandler, handler);
      } while (original != handler);
    }
    remove {
      EventHandler<ComponentEventArgs> handler;
      EventHandler<ComponentEventArgs> original = _changed;
      // This uses the same retry loop as add. Removing a handler that was never subscribed leaves
      // the list unchanged.
      do {
        handler = original;
        EventHandler<ComponentEventArgs> newhandler = (EventHandler<ComponentEventArgs>)Delegate.Remove(
          original, value);
        original = System.Threading.Interlocked.CompareExchange(
          ref _changed, newhandler, handler);
      } while (original != handler);
    }
  }

  [Browsable(false)]
  public string HelpText {
    get { return String.Empty; }
  }
  /// <summary>
  /// This property is not supported, it always returns false.
  /// </summary>
  [Browsable(false)]
  public bool Hidden {
    get { return false; }
    set { }
  }

  /// <summary>
  /// Gets or sets whether this component was modified; calls <see cref="Refresh"/>
  /// when the value changes.
  /// </summary>
  [DefaultValue(false)]
  public bool IsModified {
    get { return _isModified; }
    set {
      if (_isModified == value)
        return;
      _isModified = value;
      Refresh();
    }
  }

  // As a selectable item: selected while modified, locked while enabled, always visible.
  event EventHandler<ComponentEventArgs> ISelectable.SelectionChanged {
    add { DataChanged += value; }
    remove { DataChanged -= value; }
  }

  bool ISelectable.IsSelected {
    get { return IsModified; }
    set { IsModified = value; }
  }

  bool ISelectable.IsLocked {
    get { return Enabled; }
  }

  bool ISelectable.IsVisible {
    get { return !Hidden; }
    set { Hidden = !value; }
  }
}

/// <summary>
/// A group of <see cref="ISelectable"/> items that forwards their changes to its listeners.
/// </summary>
public class ComponentGroup {
  internal ComponentList items = new ComponentList();

  internal event EventHandler<ComponentEventArgs> Updated;

  /// <summary>
  /// Stops listening to all the items in this group and removes them.
  /// </summary>
  public void DetachAll() {
    foreach (ISelectable item in items)
      item.SelectionChanged -= new EventHandler<ComponentEventArgs>(ObservableAction);
    items.Clear();
  }

  /// <summary>
  /// Removes the component from this group and stops listening to it.
  /// </summary>
  public void Remove(ISelectable component) {
    items.Remove(component);
    // A new delegate still unsubscribes, because delegates compare equal by target and method.
    component.SelectionChanged -= new EventHandler<ComponentEventArgs>(ObservableAction);
    DoNotify(new ComponentEventArgs());
  }

  /// <summary>
  /// Adds the parameter component to this group unless it is already there and signs up as
  /// listening for <see cref="ISelectable.SelectionChanged"/>.
  /// </summary>
  /// <param name="component">
  /// The component that will get added.
  /// </param>
  public void Add(ISelectable component) {
    // This guard keeps one subscription per item; otherwise each change would raise Updated twice.
    // Adding raises no Updated, unlike Remove.
    if (items.Contains(component))
      return;
    items.Add(component);
    component.SelectionChanged += new EventHandler<ComponentEventArgs>(ObservableAction);
  }

  /// <summary>
  /// Adds the parameter components to this group.
  /// </summary>
  /// <param name="components">
  /// The components that will get added.
  /// </param>
  public void AddRange(params ISelectable[] components) {
    // The cast selects the IEnumerable overload; without it this call would resolve to itself and
    // recurse.
    this.AddRange(components as IEnumerable<ISelectable>);
  }

  private void ObservableAction(object sender, ComponentEventArgs args) {
    DoNotify(args);
  }

  /// <summary>
  /// Adds multiple components at a time instead of using a params array.
  /// </summary>
  public void AddRange(IEnumerable<ISelectable> components) {
    foreach(ISelectable component in components)
      Add(component);
  }

  private void DoNotify(ComponentEventArgs args) {
    EventHandler<ComponentEventArgs> handler = Updated;
    if (handler != null)
      handler(this, args);
  }

  /// <summary>
  /// Determines from the selected and locked flags of the items whether the list is valid.
  /// An empty list is always valid.
  /// </summary>
  internal static bool Evaluate(ComponentList list, bool unlocked) {
    if (list.Count == 0)
      return true;
    bool anySelected = list.Exists(i => i.IsSelected);
    // Unlocked case: with a selection, the list is valid only if no selected item is unlocked.
    // With nothing selected, every item must be locked. For example, one locked unselected item
    // plus one unlocked selected item gives false.
    if (unlocked) {
      return anySelected
        ? !list.Exists(i => !i.IsLocked && i.IsSelected)
        : !list.Exists(i => !i.IsLocked);
    }
    // Locked case: with a selection, at least one selected item must be locked. With nothing
    // selected, any locked item makes the list valid.
    return anySelected
      ? list.Exists(i => i.IsLocked && i.IsSelected)
      : list.Exists(i => i.IsLocked);
  }
}

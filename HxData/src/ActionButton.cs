using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The OK / Apply button of the input forms: it is active only while none of the input controls
/// it watches (AddValidatedControl, AddSelectable) holds an error, and it can be shown highlighted (bold).
/// </summary>
public class ActionButton : Button
{
    private readonly List<ApplyEventArgs> validated = new List<ApplyEventArgs>();
    private readonly List<ISelectable> selectables = new List<ISelectable>();
    private bool highlighted;

    [DefaultValue(false)]
    public bool Highlighted
    {
        get { return highlighted; }
        set
        {
            highlighted = value;
            Font = new Font(Font, value ? FontStyle.Bold : FontStyle.Regular);
        }
    }

    [DefaultValue(false)]
    public bool IsPrimary
    {
        get { return highlighted; }
        set { Highlighted = value; }
    }

    [DefaultValue(true)]
    public bool Selectable
    {
        get { return GetStyle(ControlStyles.Selectable); }
        set { SetStyle(ControlStyles.Selectable, value); }
    }

    /// <summary>When set, a click first validates the form's controls and is dropped if one fails.</summary>
    [DefaultValue(false)]
    public bool ValidateOnClick { get; set; }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsActive
    {
        get { return Enabled; }
        set { Enabled = value; }
    }

    public void AddValidatedControl(ApplyEventArgs input)
    {
        if (input == null || validated.Contains(input))
            return;
        validated.Add(input);
        Control control = input as Control;
        if (control != null)
        {
            control.TextChanged += OnValidatedChanged;
            control.Validated += OnValidatedChanged;
        }
        RefreshState();
    }

    public void AddValidationControl(ApplyEventArgs input)
    {
        AddValidatedControl(input);
    }

    /// <summary>Also watches this item: while it is selected it must be locked (valid).</summary>
    public void AddSelectable(ISelectable item)
    {
        if (item == null || selectables.Contains(item))
            return;
        selectables.Add(item);
        item.SelectionChanged += (sender, e) => RefreshState();
        RefreshState();
    }

    /// <summary>Active while no watched control holds an error and every selected item is locked.</summary>
    public void RefreshState()
    {
        IsActive = validated.TrueForAll(v => !v.HasError()) && selectables.TrueForAll(s => !s.IsSelected || s.IsLocked);
    }

    private void OnValidatedChanged(object sender, EventArgs e)
    {
        RefreshState();
    }

    protected override void OnClick(EventArgs e)
    {
        if (ValidateOnClick)
        {
            ContainerControl container = FindForm();
            if (container != null && !container.ValidateChildren())
                return;
        }
        base.OnClick(e);
    }
}

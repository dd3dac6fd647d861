/*
 * Declares metadata attributes: FieldInfoAttribute tags one property or field with a display name,
 * description and required flag, and TypeInfoAttribute tags a class with a category, summary and
 * enabled flag. Each can be applied at most once per target.
 */
using System;
using Measurements;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
	AllowMultiple = false)]
public class FieldInfoAttribute : System.Attribute
{
	public FieldInfoAttribute()
	{
	}

	private string _displayName;
	public string DisplayName
	{
		get { return _displayName; }
		set { _displayName = value; }
	}

	private string _description;
	public string Description
	{
		get { return _description; }
		set { _description = value; }
	}

	private bool _isRequired;
	public bool IsRequired
	{
		get { return _isRequired; }
		set { _isRequired = value; }
	}

}

/// <summary>
/// Inherited = false means reflection on a derived class does not find this attribute from its base
/// class.
/// </summary>
[AttributeUsage(AttributeTargets.Class,
	AllowMultiple = false, Inherited = false)]
public class TypeInfoAttribute : System.Attribute
{
	public TypeInfoAttribute()
	{
		// A new TypeInfoAttribute is disabled unless the attribute usage sets IsEnabled = true.
		IsEnabled = false;
	}

	private string _category;
	public string Category
	{
		get { return _category; }
		set { _category = value; }
	}

	private string _summary;
	public string Summary
	{
		get { return _summary; }
		set { _summary = value; }
	}

	private bool _isEnabled;
	public bool IsEnabled
	{
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}
}

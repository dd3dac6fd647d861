using System;

namespace HxData.Model
{
    /// <summary>
    /// Marks an entity class as stored in a table of the parts database. The table takes the class
    /// name; the named arguments, under whichever name a file uses, give the logical database
    /// (Part, PartPricing, SizingProgram, SizingConstant) the table belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TableAttribute : Attribute
    {
        public string Name { get; set; }
        public string name { get { return Name; } set { Name = value; } }
        public string Database { get { return Name; } set { Name = value; } }
        public string DatabaseName { get { return Name; } set { Name = value; } }
        public string TableName { get { return Name; } set { Name = value; } }
        public string QueryView { get { return Name; } set { Name = value; } }
        public string UseInXml { get { return Name; } set { Name = value; } }
        public string Category { get { return Name; } set { Name = value; } }
        public string ModelGroup { get { return Name; } set { Name = value; } }
    }

    /// <summary>The same table mark under the other name the entities use.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class DbTableAttribute : TableAttribute
    {
    }

    /// <summary>Marks a property as a column of its entity's table; isPrimaryKey marks the key.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ColumnAttribute : Attribute
    {
        public bool isPrimaryKey { get; set; }
    }

    /// <summary>The same column mark under the other name the entities use.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ForeignKeyAttribute : ColumnAttribute
    {
    }
}

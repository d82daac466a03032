using System;

/// <summary>
/// Marks a metadata class with the data store that holds its rows.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DataBaseClassAttribute : Attribute
{
    public Type dataStoreType;

    public DataBaseClassAttribute(Type pDataStoreType)
    {
        dataStoreType = pDataStoreType;
    }
}
